using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the player as a user would and keeps what it printed.</summary>
static class Play
{
    internal static StringWriter output;

    /// <summary>Loads a scene with fresh prefs and fixed random numbers.</summary>
    internal static void Start(string scene, int level = 1, int score = 0)
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt(Global._pf_current_level, level);
        PlayerPrefs.SetInt("score", score);
        PlayerPrefs.SetInt(Global._pf_sound, 1);
        UnityEngine.Random.seed = 3;
        output = new StringWriter();
        Console.SetOut(output);
        Engine.Load(scene);
    }

    internal static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    internal static string Printed()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    internal static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    /// <summary>Drags the crosshair from the middle of the screen to a point and lets go.</summary>
    internal static void Aim(Vector3 at)
    {
        Run("touch 0 0", string.Format(CultureInfo.InvariantCulture, "drag {0} {1}", at.x, at.y), "release");
    }
}
