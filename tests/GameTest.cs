// Shared by the test classes: the engine's state is static, so tests run one at a time, each on a
// fresh scene and PlayerPrefs file, driven through Scene as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    protected GameTest()
    {
        PlayerPrefs.FilePath = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".json");
        AudioSource.Played.Clear();
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(dir))
        {
            Directory.Delete(dir, true);
        }
    }

    // A returning player (opening and tutorial seen) launches the game.
    protected static void Launch()
    {
        PlayerPrefs.SetInt("GamePlayFlag", 1);
        PlayerPrefs.SetInt("Tutorial", 1);
        Scene.Build();
        // The random scare panel has a test of its own; elsewhere it would cover what a test taps.
        Singleton<GUIGroup>.Instance.TerrifyingRate = 0;
    }

    // The program starts again on the saved file: PlayerPrefs are read back from disk.
    protected static void Restart()
    {
        string next = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".json");
        File.Copy(PlayerPrefs.FilePath, next);
        PlayerPrefs.FilePath = next;
        Scene.Build();
    }

    protected static void Play()
    {
        Tap("GameStart");
        Scene.Wait(3f);
    }

    protected static void Tap(string name)
    {
        Assert.True(Scene.Tap(name), name + " is not on screen");
    }

    // The Describe line of a panel (or "Chapter"), null when it is not shown.
    protected static string Line(string panel)
    {
        return Scene.Describe().Split('\n').FirstOrDefault(l => l.StartsWith(panel + ":") || l.StartsWith(panel + " "));
    }
}
