using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game over in the example's scenes for each test, as a new install would, and plays
/// the example's input lines.
/// </summary>
public static class World
{
    static bool registered;

    public static void Start(string scene = "MenusScene")
    {
        Fresh();
        Open(scene);
    }

    /// <summary>A new install: nothing stored, nothing in the scene.</summary>
    public static void Fresh()
    {
        if (!registered)
        {
            Layout.RegisterAll();
            registered = true;
        }
        Engine.Reset();
        PhotonServer.Reset();
        typeof(UserPrefs).TypeInitializer.Invoke(null, null);
        Constants.GameMode = Constants.GAME_MODE.NORMAL;
        GameAnalytics.events.Clear();
        UnityEngine.Random.generator = new System.Random(1);
        Engine.ThrowExceptions = true;
        PlayerPrefs.DeleteAll();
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
