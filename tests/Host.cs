// Plays the host for the tests: a fresh data folder with its BGM WAVs, a clean scene, and the
// screens built as the start builds them.
using System;
using System.IO;
using System.Reflection;
using BayatGames.SaveGameFree;
using NAudio.Wave;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    static string folder;

    public static void NewData(params string[] tracks)
    {
        Engine.Clear();
        if (folder != null) Directory.Delete(folder, true);
        folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Screens.UseDataFolder(folder);
        Directory.CreateDirectory(Screens.BgmFolder);
        foreach (string track in tracks)
        {
            using (var writer = new WaveFileWriter(Path.Combine(Screens.BgmFolder, track + ".wav"), new WaveFormat(44100, 16, 1)))
            {
                writer.WriteSamples(new short[] { 0, 100, -100, 0 }, 0, 4);
            }
        }
        // Each test starts as the game's first title screen of a run.
        typeof(Selected_BGM).GetField("OnlyAwakeLoadBGM", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
    }

    public static TitleScreen Title()
    {
        TitleScreen title = Screens.BuildTitleScreen();
        Engine.Step(20);
        return title;
    }

    /// <summary>Leaves the title screen for the game screen and runs its first frame.</summary>
    public static GameScreen Game()
    {
        Engine.Clear();
        GameScreen game = Screens.BuildGameScreen();
        Engine.Step(1);
        return game;
    }

    public static T Saved<T>(string key) => SaveGame.Load<T>(key, default(T));

    public static string Shown(GameObject label) => label.GetComponent<UnityEngine.UI.Text>().text;
}
