using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game runs in one player with static handles, as in Unity: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as host/ does, on a saved state of its own, and drives it with the
/// host's commands. A script that throws fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    protected readonly Commands Host;
    readonly string data = Path.Combine(Path.GetTempPath(), "archery-tests", Guid.NewGuid().ToString());

    protected GameTest()
    {
        UseData(data);
        Player.Quitting = false;
        Player.Sounds.Clear();
        Player.Errors.Clear();
        Player.Output = Output;
        Host = new Commands(Output);
        Commands.StartGame();
    }

    public void Dispose()
    {
        foreach (string folder in new[] { Player.DataFolder, data })
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        Assert.Empty(Player.Errors);
    }

    protected static void UseData(string folder) => Environment.SetEnvironmentVariable("UNITY_PLAYER_DATA", folder);

    protected static StorageData Saved => StorageData.MainStorageData;
    protected static GameControl Game => GameControl.MainGameControl;

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }

    /// <summary>Whether the last frame drew this text or texture.</summary>
    protected static bool Shows(string textOrTexture) => Player.Draws.Any(d => d.text == textOrTexture || d.texture == textOrTexture);

    protected static Button Btn(string name) => Player.FindAll<Button>().Last(b => b.gameObject.name == name);

    protected static bool Open<T>() where T : Menu => Player.FindAll<T>().Count > 0;

    protected static string Coins => Btn("CoinNums").Text;
    protected static string Gems => Btn("GemNums").Text;

    /// <summary>Opens a level of the first season as the level buttons do, past the loading
    /// screen.</summary>
    protected void PlayLevel(int level)
    {
        Saved.SeasonNum = 0;
        Saved.LevelNum = level;
        Saved.SaveGameData();
        Application.LoadLevel("Season1");
        Run("wait 0.2");
    }

    /// <summary>A full draw at the object, and the time for the arrow to land.</summary>
    protected void Shoot(string target) => Run("aim " + target, "hold 1", "wait 0.8");

    /// <summary>A shot into the sky, and the five seconds until the arrow is given up.</summary>
    protected void Miss() => Run("pointer 0.5 0.05", "hold 1", "wait 5.2");
}
