/*
 * Runs the multiplayer race lobby. Start connects at once with a saved name, or waits for
 * SetPlayerName. The Photon callbacks then join a random room or create a two-player one. Once in
 * a room, Update counts time down. When time reaches 1 it hides the room, spawns the local car
 * through CarRacePhotonDemo, counts the cars and shows the tutorial, then freezes every Player car
 * under animCam for 3.5 seconds. The master fills free seats with AI cars after the countdown and
 * picks the track. Disconnects lower the static car count, and GameOver ends the race at one car.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarRacePhotonManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the disconnect handler and GameOver share one count. It stays zero until the
    /// countdown ends, unless the serialized stream sets it.
    /// </summary>
    public static int numberOfCarsInRoom;

    public List<GameObject> enemiesAiCars = new List<GameObject>();

    /// <summary>
    /// Countdown in seconds before cars spawn, and also the delay before AICars adds AI cars.
    /// Readers take the writer's value each serialize.
    /// </summary>
    public float time = 10F;
    public GameObject[] tracks;
    public GameObject backBtn;
    public GameObject tutorialImage;
    public GameObject dummyCam;
    public GameObject animCam;
    public InputField playerName;
    public CarRacePhotonDemo game;
    public Text timerText;
    public Text connectingText;

    public AICarMove[] aiCars;
    public Transform[] enemySpawnPoints;
    [HideInInspector]
    public string nameOfPlayer;
    /// <summary>
    /// Set in OnJoinedRoom and cleared when the countdown ends, so the spawn block in Update runs
    /// once.
    /// </summary>
    private bool joinnedGame;
    private bool startRoundTime;
    private PhotonView pV;
    private int randomNumber;
    public GameObject[] players;

    void Start()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAY);

        // Each client picks its own track index here; only the master's is used, sent with
        // TrackSpawn, and reading clients also get it in OnPhotonSerializeView.
        randomNumber = UnityEngine.Random.Range(0, tracks.Length);
        pV = GetComponent<PhotonView>();
        // Shown at first, and hidden again below when a saved name lets the client connect at
        // once.
        playerName.gameObject.SetActive(true);
        numberOfCarsInRoom = 0;
        nameOfPlayer = PlayerPrefs.GetString("Name");

        if (string.IsNullOrEmpty(nameOfPlayer))
        {
            playerName.gameObject.SetActive(true);
        }
        else
        {
            connectingText.gameObject.SetActive(true);
            playerName.gameObject.SetActive(false);
            ConnectToServer();
        }
    }

    void Update()
    {
      
        #region if player found
        if (joinnedGame == true)
        {
            connectingText.gameObject.SetActive(false);
            timerText.gameObject.SetActive(true);
            // "f0" rounds, so 9.6 shows as 10. The countdown ends once time reaches 1, about 9
            // seconds after starting from 10.
            timerText.text = time.ToString("f0");
            time -= Time.deltaTime * 1;
            if (time <= 1)
            {
                Destroy(dummyCam);
                backBtn.SetActive(true);
                
                // A hidden room no longer matches JoinRandomRoom, so no one joins once cars are
                // spawned.
                PhotonNetwork.room.IsVisible = false;

                CarSpawn();
                timerText.gameObject.SetActive(false);

                joinnedGame = false;
                startRoundTime = true;
                // Counts players only; AICars later adds the AI cars to this.
                numberOfCarsInRoom = PhotonNetwork.playerList.Length;
            
                StartCoroutine(TutorialWait());
            }
        }
        #endregion
        #region If cars are spawned
        // Runs in the same frame CarSpawn set the flag, so the local car is among those found.
        if(startRoundTime == true)
        {
            players = GameObject.FindGameObjectsWithTag("Player");
            animCam.SetActive(true);
            startRoundTime = false;
            StartCoroutine(AnimCamOff());



        }
        #endregion


    }

    IEnumerator AnimCamOff()
    {
        foreach(GameObject player in players)
        {
            player.GetComponent<CarMoveMulti>().canControl = false;
        }

       
        // Every car found stays frozen for the 3.5 second camera shot.
        yield return new WaitForSeconds(3.5f);

        animCam.SetActive(false);

        foreach (GameObject player in players)
        {
            player.GetComponent<CarMoveMulti>().canControl = true;
        }

    }

    IEnumerator TutorialWait()
    {
        
        tutorialImage.SetActive(true);

        yield return new WaitForSeconds(2);

        tutorialImage.SetActive(false);
    
    }

    #region Server Connection

    void ConnectToServer()
    {
        print("Connecting To Photon Server");

        // Drops any existing connection first. "CarRace" is the game version, and only clients
        // with the same one are matched.
        if (PhotonNetwork.connectionState == ConnectionState.Connected)
        {
            PhotonNetwork.Disconnect();
        }
        PhotonNetwork.ConnectUsingSettings("CarRace");
    }

    void OnJoinedLobby()
    {
        // Lets other clients follow the master's level loads.
        PhotonNetwork.automaticallySyncScene = true;
        print("Joined Lobby");
        PhotonNetwork.JoinRandomRoom();
    }

    void OnPhotonRandomJoinFailed()
    {
        print("Joining to random room has failed!, Creating new room...");
        RoomOptions roomOptions = new RoomOptions();
        // Two players at most. The name is null, so the server names the room.
        roomOptions.MaxPlayers = (byte)2;
        PhotonNetwork.CreateRoom(null, roomOptions, null);
    }

    void OnJoinedRoom()
    {
        // The master sends these right after joining. AIcarsSpawn is not buffered, so clients that
        // join later do not run it; TrackSpawn is, so they activate the master's track too.
        if (PhotonNetwork.player.IsMasterClient)
        {
            pV.RPC("AIcarsSpawn", PhotonTargets.All);
            pV.RPC("TrackSpawn", PhotonTargets.AllBuffered, randomNumber);
        }



        joinnedGame = true;
        PhotonNetwork.playerName = nameOfPlayer;
        print("Joined Room");
    }

    [PunRPC]
    void TrackSpawn(int index)
    {
        tracks[index].gameObject.SetActive(true);
    }

    [PunRPC]
    void AIcarsSpawn()
    {
        StartCoroutine(AICars());
    }

    IEnumerator AICars()
    {

        // Waits out the countdown, so the AI cars appear about when CarSpawn runs.
        yield return new WaitForSeconds(time);

        int spawnIncrement = 0;

        // Fills each free seat. MaxPlayers 2 with one player gives one AI car at
        // enemySpawnPoints[0], and two players give none.
        for (int i =PhotonNetwork.playerList.Length; i < PhotonNetwork.room.MaxPlayers; i++)
        {
            enemiesAiCars.Add(PhotonNetwork.Instantiate(aiCars[UnityEngine.Random.Range(0, aiCars.Length)].gameObject.name, enemySpawnPoints[spawnIncrement].position + Vector3.up, enemySpawnPoints[spawnIncrement].rotation, 0));

            spawnIncrement++;
        }


        // One player and one AI car give 2, so one later disconnect brings it to 1 and ends the
        // race.
        numberOfCarsInRoom = PhotonNetwork.playerList.Length + enemiesAiCars.Count;

    }
    #endregion

    public void SetPlayerName(string name)
    {
        PhotonNetwork.playerName = name;
        nameOfPlayer = name;
        // Saved so the next Start connects without asking.
        PlayerPrefs.SetString("Name", PhotonNetwork.playerName);
        playerName.gameObject.SetActive(false);

        connectingText.gameObject.SetActive(true);
        ConnectToServer();
    }

    public void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        Debug.Log("Player Connected " + player.NickName);
    }

    /// <summary>
    /// When the player disconnects from game it removes one number of cars
    /// in the room and checks for game over.
    /// </summary>
    /// <param name="player"></param>
    public void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        Debug.Log("Player Disconnected " + player.NickName);
        // Before the countdown end no car is counted yet, and the count is taken from the players
        // left then. With two cars, one disconnect leaves 1, and GameOver ends the race.
        if (numberOfCarsInRoom == 0) return;
        numberOfCarsInRoom--;

        GameOver();

    }

    [PunRPC]
    public void GameOver()
    {
        // With one car or none left, the race is over for this client.
        if(numberOfCarsInRoom <= 1)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELCOMPLETE);
           
            
                    SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.LEVELCOMPLETE);
            StartCoroutine(BackToModeSelection());
        }
    }

    IEnumerator BackToModeSelection()
    {
        // Disconnects a frame later, after the level complete state is set.
        yield return new WaitForSeconds(0);
        PhotonNetwork.Disconnect();
    }

    void CarSpawn()
    {
        // Spawn picks the spawn point by this ID's place among the players in the room.
        game.SelectVehicle(UserPrefs.currentVehicle);
        game.Spawn(PhotonNetwork.player.ID);

    }

    public void OnConnectionFail(DisconnectCause cause)
    {
        Debug.Log("------------------------asdasdsdsdsdasdadaa--------------");
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            // On pause, the master hands the role to another player and flushes outgoing commands
            // so the handover is sent before the app is suspended.
            if (PhotonNetwork.connectionState == ConnectionState.Connected && PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
            {
                ChangeMasterClientifAvailble();

                PhotonNetwork.SendOutgoingCommands();

            }

        }
        else
        {
            if (PhotonNetwork.connectionState == ConnectionState.Connected && PhotonNetwork.inRoom && PhotonNetwork.isMasterClient)
            {
            }
        }
    }

    public void ChangeMasterClientifAvailble()
    {
        if (PhotonNetwork.isMasterClient)
        {
            // A master alone in the room has no one to take the role.
            if (PhotonNetwork.room.PlayerCount > 1)
            {
                PhotonNetwork.SetMasterClient(PhotonNetwork.masterClient.GetNext());

            }
        }

    }

    public virtual void OnMasterClientSwitched(PhotonPlayer newMasterClient)
    {
        Debug.Log(newMasterClient.NickName);
    }

    public void Dissconnect()
    {
        PhotonNetwork.Disconnect();
      
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);

            // Unused assets are released and preferences saved before the menu states follow.
            Resources.UnloadUnusedAssets();
            UserPrefs.Save();

        SingeltonBase<GAManager>.Instance.LogDesignEvent("MyltiplayerMode:LeaveRoomClicked");

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);


        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);





    }

    /// <summary>
    /// Write and read order must match: time, track index, then car count, each cast back to the
    /// type it was sent as. The PhotonView's owner writes, and the other clients overwrite their
    /// values with it.
    /// </summary>
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(time);
            stream.SendNext(randomNumber);


            stream.SendNext(numberOfCarsInRoom);

        }
        else
        {
            
            time = (float)stream.ReceiveNext();
            randomNumber = (int)stream.ReceiveNext();
            numberOfCarsInRoom = (int)stream.ReceiveNext();

        }
    }

}
