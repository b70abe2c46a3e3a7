// The start: plays Unity's part for the title screen, then the game screen, and prints a few
// lines of what each shows. What the user chose comes from the saved settings in the data folder.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        // Exactly one argument, the data folder, is accepted; anything else prints the usage to
        // standard error and exits with 2, while a full run returns 0.
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: dotnet run --project example -- <data folder>");
            return 2;
        }
        // Application's folders are static, so they must be set before any script that reads them
        // is built or run.
        Screens.UseDataFolder(args[0]);

        TitleScreen title = Screens.BuildTitleScreen();
        // Runs 30 frames of the stub's fixed 0.02 s, which is 0.6 s of game time, so Start, Update
        // and any coroutines already started have had their turns before the labels are read.
        Engine.Step(30);
        Option_Manager om = title.Options;
        Console.WriteLine("== Title screen: player " + Option_Manager.PlayerName + " (" + Option_Manager.PlayerNumber + ")");
        Console.WriteLine("balloon size " + Shown(om.balloon_Size_num_text) + ", collision size " + Shown(om.collision_Size_num_text)
            + ", dwell time (Sky) " + Shown(om.dwell_Time_Sky_num_text) + ", game time (Sky) " + Shown(om.game_time_Sky_num_text)
            + ", targets (Sky) " + om.CreateTargetNum_Sky_txt.text);
        Console.WriteLine("attention " + om.AttentionState_DropDown.captionText.text + " on " + om.AttentionStateNum_Text.text
            + " targets, dwell " + om.DwellAttentionSlider.GetComponentInChildren<Text>().text + " (" + om.DwellAttentionState_DropDown.captionText.text
            + "), end of game " + Option_Manager.Beta_Mode + ", recording " + (title.RecordingToggle.isOn ? "On" : "Off"));
        // Each child of BgmList is read as having the template's shape from Screens: a
        // TextMeshProUGUI on the entry and a TMP_Dropdown below it.
        for (int i = 0; i < title.BgmList.childCount; i++)
        {
            GameObject entry = title.BgmList.GetChild(i).gameObject;
            TMP_Dropdown dropdown = entry.GetComponentInChildren<TMP_Dropdown>();
            Console.WriteLine("BGM" + entry.GetComponent<TextMeshProUGUI>().text + ": " + dropdown.captionText.text
                + " of [" + string.Join(", ", dropdown.options) + "]");
        }
        Console.WriteLine("title BGM playing: " + (title.TitleSource.isPlaying ? title.TitleSource.clip.name : "none"));

        // Destroys every object and drops coroutines and pending destructions, as a scene change
        // would; the frame count is not reset, so Time.time keeps rising.
        Engine.Clear();
        GameScreen game = Screens.BuildGameScreen();
        // Set before the next frame, so any script reading these axes in Start or Update sees
        // them.
        Input.SetAxis("Mouse X", 0.2f);
        Input.SetAxis("Mouse Y", 0.5f);
        Engine.Step(1);
        Manager.Game_level = "Easy";
        // Takes the game spawner's part; the hit below uses the first target, so this relies on a
        // Sky target count of at least one.
        for (int i = 0; i < Option_Manager.CreateTargetNum_Sky; i++) game.SpawnTarget();
        Engine.Step(2);
        // SendMessage calls OnCollisionEnter on each script of the bullet that has one; the 20
        // frames after it give 0.4 s for timed destructions and coroutines.
        game.Bullet.gameObject.SendMessage("OnCollisionEnter", new Collision(game.Targets[0]));
        Engine.Step(20);

        Console.WriteLine("== Game screen: BGM playing: " + (game.MusicSource.isPlaying ? game.MusicSource.clip.name : "none"));
        foreach (GameObject target in game.Targets)
        {
            // Margin is the child SpawnTarget adds to every target, so only children added during
            // play are listed.
            var effects = Enumerable.Range(0, target.transform.childCount).Select(i => target.transform.GetChild(i).name).Where(n => n != "Margin");
            Console.WriteLine(target.name + " at " + target.transform.position + ", colour " + target.GetComponent<MeshRenderer>().materials[0].color
                + ", effects [" + string.Join(", ", effects) + "]");
        }
        // Uses Object's bool conversion, which is false once the bullet has been destroyed.
        Console.WriteLine("bullet hit " + game.Targets[0].name + ": bullet " + (game.Bullet ? "still there" : "gone"));
        Console.WriteLine("flash " + (game.Flash ? "still there" : "gone") + ", beam colour " + game.Beam.BeamColor
            + ", line mesh " + game.Line.sharedMesh.name + " with " + game.Line.sharedMesh.vertices.Length + " vertices");
        Console.WriteLine("camera angles " + game.Camera.transform.localEulerAngles);
        return 0;
    }

    static string Shown(GameObject label) => label.GetComponent<Text>().text;
}
