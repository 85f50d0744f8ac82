using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenusSceneOpensOnTheMainMenuWithMenuMusicAndLoadsPrefs()
    {
        World.Fresh();
        PlayerPrefs.SetInt("totalCoins", 120);
        World.Open();
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
        Assert.Equal(120, UserPrefs.totalCoins);
        Assert.True(World.Get<Transform>("MainMenu").gameObject.activeSelf);
        Assert.False(World.Get<Transform>("VehicleSelection").gameObject.activeSelf);
        Assert.Equal("menu", Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>().clip.name);
        Assert.Contains("design GameLaunch:Splash", GameAnalyticsSDK.GameAnalytics.events);
    }
}
