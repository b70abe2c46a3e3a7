/*
 * Checks the options screen's settings: how each is loaded per player under the setting's key
 * followed by the player name (Guest when none is chosen), shown as text, changed by step buttons,
 * sliders and dropdowns, saved, and reset. Option_Manager keeps the values in force and a set of
 * ValueChanged_for flags in static fields, which the tests read directly. Saved values are read
 * back through Host.Saved, which gives the type's default where nothing was saved.
 */
using BayatGames.SaveGameFree;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests
{
    [Fact]
    public void Opens_with_the_players_saved_settings()
    {
        Host.NewData();
        SaveGame.Save<int>("Balloon_SizeGuest", 4);
        SaveGame.Save<float>("collision_SizeGuest", 3f);
        SaveGame.Save<float>("Dwell_Time_SkyGuest", 1.5f);
        SaveGame.Save<float>("GameTime_PopGuest", 60f);
        SaveGame.Save<int>("CreateTargetNum_SkyGuest", 8);
        SaveGame.Save<string>("AttentionStateGuest", "Fire");
        SaveGame.Save<int>("AttentionState_NumGuest", 2);
        SaveGame.Save<bool>("DwellAttentionGuest", true);
        SaveGame.Save<string>("DwellAttentionStateGuest", "Fire+Sound");
        SaveGame.Save<string>("Balloon_ModeGuest", "WavePattern");
        SaveGame.Save<bool>("TextEnabledGuest", false);
        // Set before the title screen is built, which shows the flag on RecordingToggle.
        AudioCreateAndMakeMovie.use_recording_flag = true;

        TitleScreen title = Host.Title();
        Option_Manager om = title.Options;

        Assert.Equal("4", Host.Shown(om.balloon_Size_num_text));
        Assert.Equal(3f, om.collision_size_slider.value);
        // Times are shown with an s: dwell times with one decimal, game times with none.
        Assert.Equal("1.5s", Host.Shown(om.dwell_Time_Sky_num_text));
        Assert.Equal("60s", Host.Shown(om.game_time_Pop_num_text));
        Assert.Equal("8", om.CreateTargetNum_Sky_txt.text);
        Assert.Equal(8f, om.CreateNum_Sky_slider.value);
        Assert.Equal("Fire", om.AttentionState_DropDown.captionText.text);
        Assert.Equal("2", om.AttentionStateNum_Text.text);
        // The dwell switch is a slider whose child text reads On or Off.
        Assert.Equal("On", om.DwellAttentionSlider.GetComponentInChildren<Text>().text);
        Assert.Equal("Fire+Sound", om.DwellAttentionState_DropDown.captionText.text);
        Assert.Equal("WavePattern", om.AttentionToIntraction_DropDown.captionText.text);
        Assert.Equal("Off", om.TextState_txt.text);
        Assert.True(title.RecordingToggle.isOn);
    }

    [Fact]
    public void An_unknown_end_of_game_mode_falls_back_to_Explosion_and_Expansion_stays()
    {
        Host.NewData();
        // Bubbles is not an end mode in the dropdown.
        SaveGame.Save<string>("Balloon_ModeGuest", "Bubbles");
        Option_Manager om = Host.Title().Options;
        // Beta_Mode, the saved value and the caption all take Explosion when the screen loads.
        Assert.Equal("Explosion", Option_Manager.Beta_Mode);
        Assert.Equal("Explosion", Host.Saved<string>("Balloon_ModeGuest"));
        Assert.Equal("Explosion", om.AttentionToIntraction_DropDown.captionText.text);
        // Option 0 of the end-mode list is StarLight, and picking it sets Beta_Mode directly.
        om.AttentionToIntraction_DropDown.value = 0;
        Assert.Equal("StarLight", Option_Manager.Beta_Mode);

        // Expansion is accepted as saved, with no fallback.
        SaveGame.Save<string>("Balloon_ModeGuest", "Expansion");
        om = Host.Title().Options;
        Assert.Equal("Expansion", Option_Manager.Beta_Mode);
        Assert.Equal("Expansion", om.AttentionToIntraction_DropDown.captionText.text);

        // A player switch and a reset show the mode that is then in force.
        SaveGame.Save<string>("Balloon_ModeAlice", "Fire");
        // The name and the number are both set; the reload waits for the next frame.
        Option_Manager.PlayerName = "Alice";
        Option_Manager.PlayerNumber = 1;
        Engine.Step(1);
        Assert.Equal("Fire", om.AttentionToIntraction_DropDown.captionText.text);
        om.Reset_of_Number();
        Assert.Equal("Explosion", om.AttentionToIntraction_DropDown.captionText.text);
    }

    [Fact]
    public void Step_buttons_change_show_and_save_a_setting_and_play_the_SE()
    {
        Host.NewData();
        TitleScreen title = Host.Title();
        Option_Manager om = title.Options;

        // Each step adds to the current value: size 1+2=3, dino game time 40+10=50s, invader
        // target number 5-1=4; the sky dwell time reads 1.0 after +0.5.
        om.Update_Balloon_Size_txt(2);
        om.Update_Dwell_Time_Sky_txt(0.5f);
        om.Update_Game_Time_Dino_txt(10f);
        om.Update_CreateTargetNum_Invader(-1);

        Assert.Equal("3", Host.Shown(om.balloon_Size_num_text));
        Assert.Equal(3f, om.balloon_size_slider.value);
        Assert.Equal("1.0s", Host.Shown(om.dwell_Time_Sky_num_text));
        Assert.Equal("50s", Host.Shown(om.game_time_Dino_num_text));
        Assert.Equal("4", om.CreateTargetNum_Invader_txt.text);
        Assert.Equal(3, Host.Saved<int>("Balloon_SizeGuest"));
        Assert.Equal(1f, Host.Saved<float>("Dwell_Time_SkyGuest"));
        Assert.Equal(4, Host.Saved<int>("CreateTargetNum_InvaderGuest"));
        Assert.True(title.SE.isPlaying);
    }

    [Fact]
    public void A_step_past_a_sliders_limit_changes_nothing()
    {
        Host.NewData();
        TitleScreen title = Host.Title();
        Option_Manager om = title.Options;

        // From their starting values of 1, 1, 40 and 5, each step would pass a limit, so nothing
        // moves.
        om.Update_Balloon_Size_txt(-1);
        om.Update_Collision_Size_txt(10);
        om.Update_Game_Time_Sky_txt(81f);
        om.Update_CreateTargetNum_Pop(16);

        Assert.Equal(1, Option_Manager.Balloon_Size_num);
        Assert.Equal("1", Host.Shown(om.collision_Size_num_text));
        Assert.Equal("40s", Host.Shown(om.game_time_Sky_num_text));
        Assert.Equal(5, Option_Manager.CreateTargetNum_Pop);
        // Nothing is saved, so Host.Saved gives int's default of 0.
        Assert.Equal(0, Host.Saved<int>("Balloon_SizeGuest"));
        Assert.Equal(0, Host.Saved<int>("CreateTargetNum_PopGuest"));
        Assert.False(title.SE.isPlaying);
    }

    [Fact]
    public void Sliders_set_a_setting_cut_to_one_decimal_show_and_save_it()
    {
        Host.NewData();
        Option_Manager om = Host.Title().Options;

        // Slider values are cut, not rounded: 37.86 becomes 37.8 and 1.27 becomes 1.2, and 7.9
        // gives the whole number 7.
        om.Update_Game_Time_Sky_txt_for_Slider(37.86f);
        om.Update_Dwell_Time_Pop_txt_for_Slider(1.27f);
        om.Update_CreateTargetNum_Dino_for_Slider(7.9f);
        om.Update_Collision_Size_txt_for_Slider(4);

        Assert.Equal(37.8f, Option_Manager.GameTime_Sky_num);
        // The game time is held as 37.8 but shown in whole seconds, rounded to 38s.
        Assert.Equal("38s", Host.Shown(om.game_time_Sky_num_text));
        Assert.Equal("1.2s", Host.Shown(om.dwell_Time_Pop_num_text));
        Assert.Equal("7", om.CreateTargetNum_Dino_txt.text);
        Assert.Equal(37.8f, Host.Saved<float>("GameTime_SkyGuest"));
        Assert.Equal(7, Host.Saved<int>("CreateTargetNum_DinoGuest"));

        // Collision size is saved as a float and read back as a whole number.
        Option_Manager reopened = Host.Title().Options;
        Assert.Equal("4", Host.Shown(reopened.collision_Size_num_text));
        // The reopened screen's dwell slider starts at the 1.2 that its handler saved.
        Assert.Equal(1.2f, reopened.dwell_time_Pop_slider.value);
    }

    [Fact]
    public void Attention_choices_are_shown_and_saved()
    {
        Host.NewData();
        Option_Manager om = Host.Title().Options;

        // The text follows through the slider's change event, with no frame run.
        om.AttentionStateNum_Slider.value = 2;
        Assert.Equal("2", om.AttentionStateNum_Text.text);
        om.AttentionSliderValueChange_Button(1);
        // Two steps of one from 2 end at 3, not 4, and 3 is saved.
        om.AttentionSliderValueChange_Button(1);
        Assert.Equal("3", om.AttentionStateNum_Text.text);
        Assert.Equal(3, Host.Saved<int>("AttentionState_NumGuest"));

        // Indices pick options by position: attention 4 is Rainbow, dwell state 5 is Fire+Sound
        // and end mode 2 is Fire.
        om.AttentionState_DropDown.value = 4;
        om.DwellAttentionSlider.value = 1;
        om.DwellAttentionSliderEventChange();
        om.DwellAttentionState_DropDown.value = 5;
        om.AttentionToIntraction_DropDown.value = 2;

        Assert.Equal("Rainbow", Option_Manager.AttensionState_str);
        Assert.Equal("On", om.DwellAttentionSlider.GetComponentInChildren<Text>().text);
        Assert.Equal("Fire+Sound", Option_Manager.DwellAttensionState_str);
        Assert.Equal("Fire", Option_Manager.Beta_Mode);
        Assert.Equal("Rainbow", Host.Saved<string>("AttentionStateGuest"));
        Assert.True(Host.Saved<bool>("DwellAttentionGuest"));
        Assert.Equal("Fire+Sound", Host.Saved<string>("DwellAttentionStateGuest"));
        Assert.Equal("Fire", Host.Saved<string>("Balloon_ModeGuest"));

        om.DwellAttentionSlider.value = 0;
        om.DwellAttentionSliderEventChange();
        Assert.Equal("Off", om.DwellAttentionSlider.GetComponentInChildren<Text>().text);
        Assert.False(Host.Saved<bool>("DwellAttentionGuest"));
    }

    [Fact]
    public void Reset_puts_every_setting_back_and_raises_the_change_flags()
    {
        Host.NewData();
        TitleScreen title = Host.Title();
        Option_Manager om = title.Options;
        om.Update_Balloon_Size_txt(3);
        om.Update_Game_Time_Pop_txt(20f);
        om.Update_CreateTargetNum_Sky(2);
        om.AttentionStateNum_Slider.value = 2;
        om.AttentionState_DropDown.value = 5;
        om.AttentionToIntraction_DropDown.value = 1;
        // As in Play, the dwell handler is called by hand after the slider moves.
        om.DwellAttentionSlider.value = 1;
        om.DwellAttentionSliderEventChange();
        // The flag is cleared first so that the assertion below shows Reset raising it again.
        Option_Manager.ValueChanged_for_BalloonMode = false;

        om.Reset_of_Number();

        Assert.Equal("1", Host.Shown(om.balloon_Size_num_text));
        Assert.Equal("1.0s", Host.Shown(om.dwell_Time_Sky_num_text));
        Assert.Equal("40s", Host.Shown(om.game_time_Pop_num_text));
        Assert.Equal("5", om.CreateTargetNum_Sky_txt.text);
        Assert.Equal("0", om.AttentionStateNum_Text.text);
        Assert.Equal("StarLight", om.AttentionState_DropDown.captionText.text);
        Assert.Equal("Off", om.DwellAttentionSlider.GetComponentInChildren<Text>().text);
        Assert.Equal("On", om.BackGroundState_txt.text);
        Assert.Equal("Explosion", Option_Manager.Beta_Mode);
        Assert.Equal(1, Host.Saved<int>("Balloon_SizeGuest"));
        Assert.Equal(40f, Host.Saved<float>("GameTime_PopGuest"));
        Assert.Equal(5, Host.Saved<int>("CreateTargetNum_SkyGuest"));
        Assert.Equal(0, Host.Saved<int>("AttentionState_NumGuest"));
        Assert.Equal("Explosion", Host.Saved<string>("Balloon_ModeGuest"));
        Assert.False(Host.Saved<bool>("DwellAttentionGuest"));
        Assert.True(Option_Manager.ValueChanged_for_BalloonMode && Option_Manager.ValueChanged_for_Appearance
            && Option_Manager.ValueChanged_for_TargetType && Option_Manager.ValueChanged_for_TextEnabled
            && Option_Manager.ValueChanged_for_ShooterEnabled);
        Assert.True(title.SE.isPlaying);
    }

    [Fact]
    public void Switching_player_reloads_that_players_settings_on_the_next_frame()
    {
        Host.NewData();
        SaveGame.Save<int>("Balloon_SizeAlice", 7);
        SaveGame.Save<string>("AttentionStateAlice", "Swing");
        SaveGame.Save<bool>("DwellAttentionAlice", true);
        Option_Manager om = Host.Title().Options;
        // Before any player switch the BGM change flag is down.
        Assert.False(Option_Manager.ValueChanged_for_BGM);

        Option_Manager.PlayerName = "Alice";
        Option_Manager.PlayerNumber = 1;
        // Until a frame runs, the old player's size is still shown.
        Assert.Equal("1", Host.Shown(om.balloon_Size_num_text));
        Engine.Step(1);

        Assert.Equal("7", Host.Shown(om.balloon_Size_num_text));
        Assert.Equal("Swing", om.AttentionState_DropDown.captionText.text);
        Assert.Equal("On", om.DwellAttentionSlider.GetComponentInChildren<Text>().text);
        // The keys that other managers use follow the player name too.
        Assert.Equal("Balloon_ModeAlice", Balloon_Mode_Btn.balloon_Mode_Key);
        Assert.Equal("BackGroundAlice", BackGroundSlider_Manager.background_Key);
        Assert.Equal("BackMoveAlice", BackGroundSlider_Manager.backmove_Key);
        Assert.True(Option_Manager.ValueChanged_for_BGM && Option_Manager.ValueChanged_for_LockOnSE);

        // A later options screen opens with the last player.
        Option_Manager reopened = Host.Title().Options;
        Assert.Equal("Alice", Option_Manager.PlayerName);
        Assert.Equal(1, Option_Manager.PlayerNumber);
        Assert.Equal("7", Host.Shown(reopened.balloon_Size_num_text));
    }

    [Fact]
    public void The_recording_toggle_sets_the_recording_flag()
    {
        Host.NewData();
        AudioCreateAndMakeMovie.use_recording_flag = false;
        TitleScreen title = Host.Title();

        // The stub Toggle has no change event, so Change_GameRecording is called by hand after
        // isOn is set.
        title.RecordingToggle.isOn = true;
        title.Options.Change_GameRecording();
        Assert.True(AudioCreateAndMakeMovie.use_recording_flag);
    }
}
