/*
 * Gives the scene tests a common start and a few helpers. The constructor deletes config.json,
 * renews Game.Stats, restores full screen and registers the scenes; tests then drive the game with
 * Host.Run command lines and read back the live objects and GUI.drawn. Test parallelization is off
 * for the assembly because all of this is shared static state.
 */
using System;
using System.IO;
using System.Linq;

using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh game state, no config.json and a fresh scene of example/, and
/// plays it with example/'s commands.
/// </summary>
public abstract class GameTest
{
    protected const string TurnRight = "mouse 1 0 15";

    protected GameTest()
    {
        File.Delete("config.json");
        Game.Stats.Renew();
        Screen.fullScreen = true;
        Scenes.Register();
    }

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Play("wait 1");
    }

    protected static void Level(int level)
    {
        Game.JumpToLevel(level);
        Load(string.Format("SceneLevel{0:00}", level));
    }

    protected static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(Host.Run(line), line);
        }
    }

    protected static string Hud
    {
        get { return string.Join("|", GUI.drawn.Select(d => d.text)); }
    }

    protected static T Find<T>()
    {
        return Engine.Live<T>().First();
    }

    protected static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so an action that throws doesn't leave later output captured.
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
