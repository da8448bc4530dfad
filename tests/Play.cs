using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the start's scenes through typed commands, as a player does, and reads what they left.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        EngineHost.output = output;
        Host.Begin(null);
    }

    public void Dispose()
    {
        GameConfig.ENABLE_DEBUG = GameConfig.ENABLE_CHEATS = GameConfig.CHEAT_ALWAYS_QUALIFY = GameConfig.CHEAT_ALL_LEVELS_UNLOCKED = false;
        EngineHost.output = Console.Out;
    }

    /// <summary>Runs the commands and fails on any exception a script threw.</summary>
    protected string Run(params string[] lines)
    {
        int from = output.ToString().Length;
        foreach (string line in lines)
        {
            Host.Run(line);
        }
        Assert.Empty(EngineHost.errors);
        return output.ToString().Substring(from);
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    protected static bool Shown(string name) => Find(name) != null && Get<Renderer>(name).enabled;

    protected static int Scene => EngineHost.sceneIndex;

    protected static GameState State => GameObject.FindWithTag("GameState").GetComponent<GameState>();

    protected static float X(string name) => Find(name).transform.position.x;

    protected static string Material(string name) => Get<Renderer>(name).material.name;

    protected static int Saved(int level) => PlayerPrefs.GetInt("Level" + level);

    /// <summary>From the welcome screen to level selection, the tutorial declined.</summary>
    protected void ToChooseLevel() => Run("tap PlayButton", "wait 2", "tap TutorialQuestionNo");

    /// <summary>Into level n from level selection.</summary>
    protected void ToLevel(int n) => Run("tap Level" + n, "wait 2");
}
