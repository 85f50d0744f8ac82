using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using GameAnalyticsSDK;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game over in the example's scenes for each test, as a new install would, and plays
/// the example's input lines.
/// </summary>
public static class World
{
    static bool registered;

    /// <summary>What the game logged since the start.</summary>
    public static readonly List<string> Log = new List<string>();

    public static void Start(string scene = "MenusScene")
    {
        Fresh();
        Open(scene);
    }

    /// <summary>A new install: nothing stored, nothing in the scene.</summary>
    public static void Fresh()
    {
        PlayerPrefs.path = null;
        if (!registered)
        {
            Layout.RegisterAll();
            registered = true;
        }
        Engine.Reset();
        PhotonServer.Reset();
        ResetUserPrefs();
        Constants.GameMode = Constants.GAME_MODE.NORMAL;
        GameAnalytics.events.Clear();
        UnityEngine.Random.generator = new System.Random(1);
        Engine.ThrowExceptions = true;
        PlayerPrefs.DeleteAll();
        Log.Clear();
        Debug.output = Log.Add;
    }

    static Dictionary<FieldInfo, object> defaults;

    /// <summary>UserPrefs as a new install has them; an array held under two names stays one array.</summary>
    static void ResetUserPrefs()
    {
        FieldInfo[] fields = typeof(UserPrefs).GetFields(BindingFlags.Public | BindingFlags.Static);
        if (defaults == null) defaults = Copy(fields.ToDictionary(f => f, f => f.GetValue(null)));
        foreach (KeyValuePair<FieldInfo, object> field in Copy(defaults)) field.Key.SetValue(null, field.Value);
    }

    static Dictionary<FieldInfo, object> Copy(Dictionary<FieldInfo, object> values)
    {
        Dictionary<object, object> copies = new Dictionary<object, object>();
        return values.ToDictionary(v => v.Key, v => v.Value is Array a ? (copies.TryGetValue(a, out object c) ? c : copies[a] = a.Clone()) : v.Value);
    }

    /// <summary>Starts the example host as a new process with its saved game in prefsFile, plays the input lines and returns what it printed.</summary>
    public static string RunExample(string prefsFile, params string[] lines)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        start.Environment["PLAYERPREFS_FILE"] = prefsFile;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(string.Join("\n", lines) + "\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    public static void Open(string scene = "MenusScene")
    {
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>Plays example input lines, e.g. "press MainMenuEventListner.Play".</summary>
    public static void Play(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line.Split(' '));
    }

    public static GameManager.GameState State { get { return SingeltonBase<GameManager>.Instance.GetCurrentGameState(); } }

    public static T Get<T>(string objectName) where T : Component { return Program.Find(objectName).GetComponent<T>(); }

    /// <summary>From the menus into a career race (or the online scene for another mode), racing.</summary>
    public static void IntoRace(string mode = "NormalModeClicked")
    {
        Play("press MainMenuEventListner.Play", "press MainMenuEventListner." + mode, "press MainMenuEventListner.Play", "wait 3.5");
    }
}
