using UnityEngine;
using Xunit;

/// <summary>Job 17: the online race over Photon, and the rules it rests on.</summary>
public class OnlineTests
{
    /// <summary>From the menus into the online scene in the free mode, with the name and vehicle stored.</summary>
    static CarRacePhotonManager Online(string name = "Alice", int vehicle = 1, params string[] before)
    {
        World.Fresh();
        if (name != null) PlayerPrefs.SetString("Name", name);
        PlayerPrefs.SetInt("currentVehicle", vehicle);
        UserPrefs.modesUnlockArray[1] = true;
        World.Open();
        World.Play(before);
        World.IntoRace("FreeModeClicked");
        return World.Get<CarRacePhotonManager>("PhotonManager");
    }

    [Fact]
    public void FirstOnlineRaceStoresTheNameCreatesARoomHoldsTheCarForTheIntroAndIsWonAtTheFinish()
    {
        CarRacePhotonManager manager = Online(null);
        Assert.Equal("Classic Runner Photon MultiPlayer", Engine.currentScene);
        Assert.True(manager.playerName.gameObject.activeSelf);
        Assert.False(PhotonNetwork.inRoom);

        World.Play("press CarRacePhotonManager.SetPlayerName Alice", "wait 0.1");
        Assert.Equal("Alice", PlayerPrefs.GetString("Name"));
        Assert.Equal("Alice", PhotonNetwork.playerName);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.Equal(2, PhotonNetwork.room.MaxPlayers);
        Assert.Single(manager.tracks, t => t.activeSelf);

        World.Play("wait 9");
        CarMoveMulti car = World.Get<CarMoveMulti>("Car1");
        Assert.Equal(car.transform, World.Get<ZCameraFollow>("Main Camera").Target);
        Assert.True(manager.animCam.activeSelf);
        World.Play("wait 3");
        Assert.False(car.canControl);
        Assert.Equal(0f, car.transform.position.z);
        World.Play("wait 1");
        Assert.True(car.canControl);
        Assert.True(car.transform.position.z > 0);
        Assert.Single(Object.FindObjectsOfType<AICarMove>());

        World.Play("trigger Car1 FinishLine", "press TapdaqListener.ClickCategoryNotNow");
        Assert.True(car.isWinner);
        Assert.Equal(GameManager.GameState.LEVELCOMPLETE, World.State);
        Assert.True(World.Get<LevelCompleteMenuLocalize>("LevelComplete").YouWonImage.activeSelf);
        Assert.False(PhotonNetwork.inRoom);
    }

    [Theory]
    [InlineData(false, "AIRacer")]
    [InlineData(true, "Car4")]
    public void AnAIFillerOrAnotherPlayersCarReachingTheFinishFirstLosesTheRaceAndDisconnects(bool gusWaits, string first)
    {
        Online("Alice", 1, gusWaits ? new[] { "room Gus" } : new string[0]);
        World.Play("wait 10");
        if (gusWaits) World.Play("spawn Gus PhotonVehicles/Car4", "update Car4 20 0 2 1 310 20");
        World.Play("trigger " + first + " FinishLine", "wait 0.1");
        Assert.Equal(GameManager.GameState.CRASHED, World.State);
        Assert.Equal(0, UserPrefs.totalCoins);
        Assert.True(World.Get<LevelCrashMenuLocalize>("LevelCrashMenuNew").youLooseImage.activeSelf);
        Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
    }

    // Seat filling: one countdown after the master joins, every seat no human holds gets an AI car.

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void EmptySeatsGetAIFillersOneCountdownAfterJoining(bool bobJoins, int fillers)
    {
        Online();
        if (bobJoins) World.Play("join Bob");
        World.Play("wait 10");
        Assert.Equal(fillers, Object.FindObjectsOfType<AICarMove>().Length);
        Assert.Equal(2, CarRacePhotonManager.numberOfCarsInRoom);
    }

    // Countdown end: the stored vehicle is spawned at the spawn point of this player's place by number
    // in the room (player 3 after player 2 left is second), and the room is hidden from random joins.

    [Theory]
    [InlineData("", -2f)]
    [InlineData("room Carol", 2f)]
    [InlineData("room Carol,join Hal,leave Hal", 2f)]
    public void CountdownEndSpawnsTheStoredCarAtThePlayersSpawnPointAndHidesTheRoom(string before, float x)
    {
        CarRacePhotonManager manager = Online("Alice", 3, before.Split(',', System.StringSplitOptions.RemoveEmptyEntries));
        Assert.True(PhotonNetwork.room.IsVisible);
        Assert.Equal(before == "", PhotonNetwork.isMasterClient);
        World.Play("wait 6");
        Assert.Equal(x, World.Get<CarMoveMulti>("Car3").transform.position.x);
        Assert.False(PhotonNetwork.room.IsVisible);
        Assert.False(manager.timerText.gameObject.activeSelf);
        Assert.True(manager.backBtn.activeSelf);

        World.Play("press CarRacePhotonManager.Dissconnect");
        Assert.Equal("MenusScene", Engine.currentScene);
        Assert.Equal(GameManager.GameState.MAINMENU, World.State);
        Assert.False(PhotonNetwork.inRoom);
    }

    [Fact]
    public void AJoiningClientActivatesTheTrackTheMasterSentBufferedNotItsOwn()
    {
        CarRacePhotonManager manager = Online("Alice", 1, "room Gus", "rpc Gus 1 TrackSpawn 1");
        Assert.False(PhotonNetwork.isMasterClient);
        Assert.Same(manager.tracks[1], Assert.Single(manager.tracks, t => t.activeSelf));
    }

    // Game-over count: each player who leaves takes one car off; at one car or none the race is over.
    // Before the countdown end no car is counted, so a leave then ends nothing.

    [Fact]
    public void APlayerLeavingDuringTheCountdownLeavesTheRaceToStartWithAnAIFiller()
    {
        Online();
        World.Play("join Bob", "wait 2", "leave Bob");
        Assert.Equal(0, CarRacePhotonManager.numberOfCarsInRoom);
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
        Assert.True(PhotonNetwork.inRoom);
        World.Play("wait 8");
        Assert.Equal(2, CarRacePhotonManager.numberOfCarsInRoom);
        Assert.Single(Object.FindObjectsOfType<AICarMove>());
        Assert.Equal(GameManager.GameState.GAMEPLAY, World.State);
    }

    [Theory]
    [InlineData(2, GameManager.GameState.LEVELCOMPLETE, false)]
    [InlineData(3, GameManager.GameState.GAMEPLAY, true)]
    public void APlayerLeavingEndsTheRaceWhenOneCarIsLeft(int cars, GameManager.GameState state, bool inRoom)
    {
        Online();
        World.Play("join Bob", "wait 10");
        CarRacePhotonManager.numberOfCarsInRoom = cars;
        World.Play("leave Bob");
        Assert.Equal(cars - 1, CarRacePhotonManager.numberOfCarsInRoom);
        Assert.Equal(state, World.State);
        Assert.Equal(inRoom, PhotonNetwork.inRoom);
    }

    [Fact]
    public void APausingMasterHandsTheMasterRoleToTheNextPlayer()
    {
        Online();
        World.Play("join Bob", "pause");
        Assert.Equal("Bob", PhotonNetwork.masterClient.NickName);
        Assert.Contains("  log: Bob", World.Log);
    }

    // Network sync: a remote car is eased a step toward its extrapolated pose while within 15 units of the
    // received one, and snapped to the received pose beyond that.

    [Fact]
    public void ARemoteCarIsEasedTowardItsExtrapolatedPoseWithin15UnitsAndSnappedBeyond()
    {
        Online();
        World.Play("join Bob", "spawn Bob PhotonVehicles/Car2", "update Car2 20 0.5 2 1 10 20");
        Transform car = World.Get<Transform>("Car2");
        // One step of 0.1 (deltaTime * 5) toward 10 + 20 * 0.02.
        Assert.Equal(1.04f, car.position.z, 3);
        Assert.Equal(0.5f, car.GetComponent<CarMoveMulti>().horizontalMovement);

        World.Play("update Car2 20 0 2 1 60 20");
        Assert.Equal(new Vector3(2, 1, 60), car.position);
    }
}
