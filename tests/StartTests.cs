/*
 * Checks game startup in two ways: an in-process fresh start of the menus scene, and a game saved
 * by one example-host process being read back by a second. The second test runs two processes that
 * share only one prefs file, so whatever the second shows must have come from that file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenusSceneOpensOnTheMainMenuWithMenuMusicAndLoadsPrefs()
    {
        World.Fresh();
        // Stored after Fresh clears prefs and before Open loads the scene, so the asserted coin
        // count can only come from the load reading it.
        PlayerPrefs.SetInt("totalCoins", 120);
        World.Open();
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
        Assert.Equal(120, UserPrefs.totalCoins);
        Assert.True(World.Get<Transform>("MainMenu").gameObject.activeSelf);
        Assert.False(World.Get<Transform>("VehicleSelection").gameObject.activeSelf);
        Assert.Equal("menu", Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>().clip.name);
        Assert.Contains("design GameLaunch:Splash", GameAnalyticsSDK.GameAnalytics.events);
    }

    [Fact]
    public void AGameSavedInOneRunIsOnTheFirstScreenOfTheNext()
    {
        // A new file per run keeps earlier saves out, and finally removes it.
        string file = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");
        try
        {
            string first = World.RunExample(file, "state FREECOINS", "video", "press AdsManager.ShowRewardedVideo", "wait 0.1",
                "state EPISODELOCKED", "video", "press AdsManager.ShowRewardedVideo", "wait 0.1",
                "press MainMenuEventListner.ShowSettings", "press LevelSettingsMenuEventListner.ToggleMusic");
            Assert.Contains("design GameLaunch:Splash", first);
            string second = World.RunExample(file, "show Menus MainMenuEventListner.coinsLabel.text MainMenuEventListner.FreelockSprite.activeSelf");
            // The second run's status line must already show the main menu, 500 coins and muted
            // menu music, all carried over through the shared file.
            Assert.Equal("= MenusScene | MAINMENU | coins 500 | popup - | music menu muted", second.Split('\n').First(l => l.StartsWith("= ")));
            Assert.Contains("MainMenuEventListner.coinsLabel.text=500, MainMenuEventListner.FreelockSprite.activeSelf=False", second);
            // The splash event is expected from the first run only.
            Assert.DoesNotContain("GameLaunch:Splash", second);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
