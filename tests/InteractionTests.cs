/*
 * Checks how options chosen on the title screen drive the game screen's effects: which targets
 * carry an attention effect, the dwell effect and sound on a hit, and the end effect and sound.
 * Play sets each option through its widget, then opens the game screen at the Easy level. Tests
 * spawn targets, run frames, then look for effect copies among each target's children.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InteractionTests
{
    /// <summary>Makes the choices on the options screen as a user would, then opens the game screen.</summary>
    static GameScreen Play(string attention = "StarLight", int count = 0, bool dwell = false, string dwellState = "StarLight", string endMode = null)
    {
        Host.NewData();
        Option_Manager om = Host.Title().Options;
        // A label missing from the list gives IndexOf -1, which the dropdown clamps to its first
        // option.
        om.AttentionState_DropDown.value = om.AttentionState_DropDown.options.ToList().IndexOf(attention);
        om.AttentionStateNum_Slider.value = count;
        om.DwellAttentionSlider.value = dwell ? 1 : 0;
        // The handler is called by hand after the slider moves.
        om.DwellAttentionSliderEventChange();
        om.DwellAttentionState_DropDown.value = om.DwellAttentionState_DropDown.options.ToList().IndexOf(dwellState);
        // With no endMode the end mode stays as loaded.
        if (endMode != null) om.AttentionToIntraction_DropDown.value = om.AttentionToIntraction_DropDown.options.ToList().IndexOf(endMode);
        // Game_level is static and is set just before the game screen starts.
        Manager.Game_level = "Easy";
        return Host.Game();
    }

    /// <summary>
    /// A carrier is a target with a direct child named after the effect plus (Clone), the name a
    /// copy from Instantiate gets.
    /// </summary>
    static GameObject[] Carriers(GameScreen game, string effect) =>
        game.Targets.Where(t => Enumerable.Range(0, t.transform.childCount).Any(i => t.transform.GetChild(i).name == effect + "(Clone)")).ToArray();

    [Fact]
    public void Start_reads_the_choices_and_sets_up_the_dwell_and_end_sounds()
    {
        GameScreen game = Play(dwell: true, dwellState: "Fire+Sound", endMode: "WavePattern");
        Assert.True(game.DwellSource.enabled);
        // A dwell state with +Sound enables the dwell source with the third clip; WavePattern as
        // the end mode gives the end source the fourth.
        Assert.Same(game.Sounds[2], game.DwellSource.clip);
        Assert.Same(game.Sounds[3], game.EndSource.clip);

        game = Play(dwell: true, dwellState: "FireWorks");
        // A dwell state without +Sound leaves the dwell source off.
        Assert.False(game.DwellSource.enabled);
    }

    [Fact]
    public void Particle_effects_go_on_distinct_targets_once_the_levels_target_number_is_reached()
    {
        GameScreen game = Play("FireWorks", 2);
        // Four targets are too few on Easy, so no effect appears; the fifth brings the two
        // carriers asked for.
        for (int i = 0; i < 4; i++) game.SpawnTarget();
        Engine.Step(1);
        Assert.Empty(Carriers(game, "FireWorks"));

        game.SpawnTarget();
        Engine.Step(1);
        GameObject[] carriers = Carriers(game, "FireWorks");
        Assert.Equal(2, carriers.Length);
        Assert.All(carriers, t => Assert.True(t.GetComponentInChildren<ParticleSystem>().loop));
        Assert.All(carriers, t => Assert.Equal(t.transform.position, t.transform.GetChild(1).position));
        // The copies are set to loop, while the effect in game.Effects[1] keeps loop off.
        Assert.False(game.Effects[1].GetComponent<ParticleSystem>().loop);
    }

    [Fact]
    public void The_game_level_picks_its_own_target_number()
    {
        GameScreen game = Play("Fire", 1);
        // On Hard the target number is CreateTargetNum_Invader, so two targets are enough for the
        // one carrier.
        Option_Manager.CreateTargetNum_Invader = 2;
        Manager.Game_level = "Hard";
        game.SpawnTarget();
        game.SpawnTarget();
        Engine.Step(1);
        Assert.Single(Carriers(game, "Fire"));
    }

    [Fact]
    public void Rainbow_cycles_the_carriers_own_material_colour()
    {
        GameScreen game = Play("Rainbow", 1);
        for (int i = 0; i < 5; i++) game.SpawnTarget();
        Engine.Step(10);
        // Exactly one target's first material has a green other than 1: the single carrier.
        GameObject[] changed = game.Targets.Where(t => t.GetComponent<MeshRenderer>().materials[0].color.g != 1f).ToArray();
        Color first = changed.Single().GetComponent<MeshRenderer>().materials[0].color;
        Engine.Step(10);
        Assert.NotEqual(first, changed[0].GetComponent<MeshRenderer>().materials[0].color);
        Assert.Empty(Carriers(game, "StarLight"));
    }

    [Fact]
    public void Swing_moves_the_carrier_to_and_fro_on_x()
    {
        GameScreen game = Play("Swing", 1);
        for (int i = 0; i < 5; i++) game.SpawnTarget();
        float[] xs = Enumerable.Range(0, 8).Select(_ =>
        {
            Engine.Step(1);
            // Summing x over all targets shows the swinging one's offset without knowing which
            // target it is.
            return game.Targets.Sum(t => t.transform.position.x);
        }).ToArray();

        // The targets stand at x 0..4; one of them moves within 0.25 of its place.
        Assert.True(xs.Max() - xs.Min() > 0.2f);
        Assert.All(xs, x => Assert.InRange(x, 10f - 0.25f, 10f + 0.25f));
        Assert.All(game.Targets, t => Assert.Equal(1f, t.transform.position.y));
    }

    [Fact]
    public void A_removed_carrier_is_replaced_on_the_next_registered_target()
    {
        GameScreen game = Play("StarLight", 3);
        for (int i = 0; i < 5; i++) game.SpawnTarget();
        GameObject gone = Carriers(game, "StarLight")[0];
        // The carrier is destroyed and unregistered, a frame runs, and then it is dropped from
        // game.Targets so Carriers no longer reads it.
        Object.Destroy(gone);
        IntractionManager.RemoveTargetObject(gone);
        Engine.Step(1);
        game.Targets.Remove(gone);
        Assert.Equal(2, Carriers(game, "StarLight").Length);

        game.SpawnTarget();
        // Once the new target is registered, the third carrier is back within 30 frames.
        Engine.Step(30);
        Assert.Equal(3, Carriers(game, "StarLight").Length);
    }

    [Fact]
    public void A_dwell_hit_with_dwell_on_shows_its_effect_and_plays_its_sound()
    {
        GameScreen game = Play(dwell: true, dwellState: "WavePattern+Sound");
        GameObject target = game.SpawnTarget();
        Transform margin = target.transform.GetChild(0);

        // The hit is passed the target's first child and acts at once, with no frame run.
        IntractionManager.CreateIntractionObject(margin.gameObject);

        // The effect copy becomes that child's first child, at its position.
        Assert.Equal("WavePattern(Clone)", margin.GetChild(0).name);
        Assert.Equal(margin.position, margin.GetChild(0).position);
        Assert.True(game.DwellSource.isPlaying);
    }

    [Fact]
    public void A_dwell_swing_makes_six_sweeps_then_stops()
    {
        GameScreen game = Play(dwell: true, dwellState: "Swing");
        GameObject target = game.SpawnTarget();
        IntractionManager.CreateIntractionObject(target.transform.GetChild(0).gameObject);

        float[] xs = Enumerable.Range(0, 80).Select(_ =>
        {
            Engine.Step(1);
            return target.transform.position.x;
        }).ToArray();
        // Over the first 60 frames x swings about a quarter unit each way; after frame 65 it no
        // longer changes.
        Assert.InRange(xs.Take(60).Min(), -0.26f, -0.2f);
        Assert.InRange(xs.Take(60).Max(), 0.2f, 0.26f);
        Assert.Single(xs.Skip(65).Distinct());
    }

    [Fact]
    public void A_dwell_hit_with_dwell_off_does_nothing()
    {
        GameScreen game = Play(dwell: false, dwellState: "StarLight+Sound");
        GameObject target = game.SpawnTarget();
        Transform margin = target.transform.GetChild(0);

        IntractionManager.CreateIntractionObject(margin.gameObject);
        // Five frames give any delayed effect time to appear.
        Engine.Step(5);

        Assert.Equal(0, margin.childCount);
        Assert.Equal(0f, target.transform.position.x);
        Assert.False(game.DwellSource.isPlaying);
    }

    [Fact]
    public void The_end_of_game_effect_appears_at_the_position_with_its_sound()
    {
        GameScreen game = Play(endMode: "Fire");

        GameObject effect = IntractionManager.CreateIntractionObject_AtTheEnd(new Vector3(1, 2, 3));

        Assert.Equal("Fire(Clone)", effect.name);
        // The copy is parented under an object named empty_obj and placed at the given point.
        Assert.Equal("empty_obj", effect.transform.parent.name);
        Assert.Equal(new Vector3(1, 2, 3), effect.transform.position);
        Assert.True(game.EndSource.isPlaying);
    }
}
