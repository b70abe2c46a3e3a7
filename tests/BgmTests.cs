/*
 * Checks the background-music options against a fresh data folder of WAV tracks: the title
 * screen's dropdown for each scene, how a saved choice is restored or replaced, the preview of a
 * chosen track, and playback in the game scene. Choices are kept in SaveGame under bgm_name_data
 * plus the scene name.
 */
using System.Linq;
using BayatGames.SaveGameFree;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BgmTests
{
    /// <summary>
    /// Each child of BgmList is one scene's row, 0 for TitleScene and 1 for GameScene, and its
    /// dropdown sits somewhere beneath that row.
    /// </summary>
    static TMP_Dropdown Dropdown(TitleScreen title, int scene) =>
        title.BgmList.GetChild(scene).gameObject.GetComponentInChildren<TMP_Dropdown>();

    [Fact]
    public void The_first_title_screen_lists_the_tracks_per_scene_and_restores_each_choice()
    {
        Host.NewData("B_Night", "A_Morning");
        SaveGame.Save<string>("bgm_name_dataGameScene", "B_Night");
        // A title screen left before its tracks are loaded leaves the loading to the next one.
        Screens.BuildTitleScreen();
        Engine.Clear();

        TitleScreen title = Host.Title();

        Assert.Equal(2, title.BgmList.childCount);
        Assert.Equal(" TitleScene", title.BgmList.GetChild(0).gameObject.GetComponentInChildren<TextMeshProUGUI>().text);
        Assert.Equal(" GameScene", title.BgmList.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().text);
        // The default entry comes first, then A_Morning and B_Night, though the files were written
        // in the other order.
        Assert.Equal(new[] { "Defalt_BGM", "A_Morning", "B_Night" }, Dropdown(title, 1).options.ToArray());
        Assert.Equal("Defalt_BGM", Dropdown(title, 0).captionText.text);
        Assert.Equal("B_Night", Dropdown(title, 1).captionText.text);
        // SetAudioClip takes the scene index and returns the clip chosen for that scene.
        Assert.Equal("B_Night", Selected_BGM.SetAudioClip(1).name);
        Assert.True(title.TitleSource.isPlaying);
        // The title scene's choice is the default, so its own Title_Default clip plays rather than
        // a track.
        Assert.Equal("Title_Default", title.TitleSource.clip.name);

        // A later title screen rebuilds the dropdowns from the lists kept by the first.
        Engine.Clear();
        // NewData is not called again, so the static state left by the first screen carries over.
        TitleScreen again = Host.Title();
        Assert.Equal(new[] { "Defalt_BGM", "A_Morning", "B_Night" }, Dropdown(again, 0).options.ToArray());
        Assert.Equal("B_Night", Dropdown(again, 1).captionText.text);
        Assert.Equal("Title_Default", again.TitleSource.clip.name);
    }

    [Fact]
    public void A_saved_track_that_is_gone_falls_back_to_the_default_and_is_saved()
    {
        Host.NewData("A_Morning");
        // The saved name matches no WAV in the data folder.
        SaveGame.Save<string>("bgm_name_dataTitleScene", "Removed_Track");

        TitleScreen title = Host.Title();

        Assert.Equal("Defalt_BGM", Dropdown(title, 0).captionText.text);
        Assert.Equal("Defalt_BGM", Host.Saved<string>("bgm_name_dataTitleScene"));
    }

    [Fact]
    public void Choosing_a_track_saves_its_name_and_previews_it()
    {
        Host.NewData("A_Morning", "B_Night");
        TitleScreen title = Host.Title();

        // Index 2 is B_Night, because index 0 is the default entry.
        Dropdown(title, 1).value = 2;
        Engine.Step(1);
        Assert.Equal("B_Night", Host.Saved<string>("bgm_name_dataGameScene"));
        // The preview stops the title music and plays the chosen track on a separate source.
        Assert.False(title.TitleSource.isPlaying);
        Assert.True(title.PreviewSource.isPlaying);
        Assert.Equal("B_Night", title.PreviewSource.clip.name);

        // The default entry previews the scene's own default clip.
        Dropdown(title, 1).value = 0;
        Engine.Step(1);
        Assert.Equal("Defalt_BGM", Host.Saved<string>("bgm_name_dataGameScene"));
        Assert.Equal("Game_Default", title.PreviewSource.clip.name);
    }

    [Fact]
    public void A_scene_plays_the_track_chosen_for_it_and_stops_and_plays_it_again()
    {
        Host.NewData("A_Morning", "B_Night");
        // Index 1 picks A_Morning for GameScene; this title screen is left when Host.Game clears
        // the engine.
        Dropdown(Host.Title(), 1).value = 1;

        GameScreen game = Host.Game();
        Assert.Equal("A_Morning", game.MusicSource.clip.name);
        Assert.True(game.MusicSource.isPlaying);

        game.Music.AudioStop();
        Assert.False(game.MusicSource.isPlaying);
        game.Music.AudioPlay();
        Assert.True(game.MusicSource.isPlaying);
    }

    [Fact]
    public void The_back_button_loads_the_title_scene()
    {
        Host.NewData();
        // The stub SceneManager changes the active scene name at once, so it can be read on the
        // next line.
        Host.Title().Back.Backbtn_Clicked();
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
    }
}
