// Stand-in for Photon Unity Networking (PUN classic) and its game server: a plain in-process server with
// rooms, players and a master client. Connecting, joining and creating rooms answer one frame later with
// PUN's callbacks, sent to every MonoBehaviour; RPCs reach the [PunRPC] methods of the view's object;
// PhotonNetwork.Instantiate loads from Resources and gives the view an id and an owner; every frame the
// views this client owns write OnPhotonSerializeView. The other players are played by the host through
// PhotonServer (join, leave, their cars, their updates, their buffered RPCs), as the server would tell the client.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting, InitializingApplication }

public enum DisconnectCause { DisconnectByClientTimeout, DisconnectByServerTimeout, DisconnectByServerLogic, Exception }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public string NickName { get; set; }
    public bool IsMasterClient { get { return PhotonNetwork.masterClient == this; } }

    /// <summary>The player with the next higher id in the room, or the lowest one after the last.</summary>
    public PhotonPlayer GetNext()
    {
        PhotonPlayer[] players = PhotonNetwork.playerList.OrderBy(p => p.ID).ToArray();
        return players.FirstOrDefault(p => p.ID > ID) ?? players.FirstOrDefault();
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
}

public class TypedLobby { }

public class Room
{
    public string Name;
    public bool IsVisible = true;
    public byte MaxPlayers;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    /// <summary>The server numbers the players of each room from 1 in the order they enter it.</summary>
    internal int lastActor;
    /// <summary>The buffered RPCs the server replays to each client that enters.</summary>
    internal readonly List<Action> buffered = new List<Action>();
    public int PlayerCount { get { return players.Count; } }
}

public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
    public double timestamp;
}

public class PhotonStream
{
    readonly List<object> values;
    int next;

    public PhotonStream(bool write, object[] incoming)
    {
        isWriting = write;
        values = incoming == null ? new List<object>() : incoming.ToList();
    }

    public bool isWriting { get; private set; }
    public object[] ToArray() { return values.ToArray(); }
    public void SendNext(object value) { values.Add(value); }
    public object ReceiveNext() { return values[next++]; }
}

public class PhotonView : MonoBehaviour
{
    public int viewID;
    /// <summary>The owning player; none for a view placed in the scene, which the master client runs.</summary>
    public PhotonPlayer owner;
    /// <summary>What this client last wrote in OnPhotonSerializeView.</summary>
    public object[] lastSent;

    public bool isMine { get { return owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool here = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || (target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient);
        Debug.Log("photon: RPC " + methodName + " to " + target);
        if (here) Engine.SendTo(gameObject, methodName, parameters);
    }

    internal void Serialize(PhotonStream stream)
    {
        Engine.SendTo(gameObject, "OnPhotonSerializeView", stream, new PhotonMessageInfo { sender = owner ?? PhotonNetwork.masterClient, timestamp = Time.time });
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

public static class PhotonNetwork
{
    public static ConnectionState connectionState = ConnectionState.Disconnected;
    public static bool automaticallySyncScene;
    public static Room room;
    public static PhotonPlayer player = new PhotonPlayer { ID = -1 };
    public static PhotonPlayer masterClient;
    static int nextView;

    public static string playerName { get { return player.NickName; } set { player.NickName = value; } }
    public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); } }
    public static bool inRoom { get { return room != null; } }
    public static bool isMasterClient { get { return inRoom && masterClient == player; } }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        connectionState = ConnectionState.Connecting;
        PhotonServer.Later(() =>
        {
            connectionState = ConnectionState.Connected;
            Debug.Log("photon: connected, version " + gameVersion);
            Engine.SendToAll("OnConnectedToMaster");
            Engine.SendToAll("OnJoinedLobby");
        });
        return true;
    }

    public static bool JoinRandomRoom()
    {
        PhotonServer.Later(() =>
        {
            Room open = PhotonServer.rooms.FirstOrDefault(r => r.IsVisible && r.PlayerCount < r.MaxPlayers);
            if (open == null) Engine.SendToAll("OnPhotonRandomJoinFailed", new object[] { (short)32760, "No match found" });
            else PhotonServer.Enter(open);
        });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        PhotonServer.Later(() =>
        {
            Room created = new Room { Name = roomName ?? Guid.NewGuid().ToString(), MaxPlayers = options.MaxPlayers, IsVisible = options.IsVisible };
            PhotonServer.rooms.Add(created);
            Engine.SendToAll("OnCreatedRoom");
            PhotonServer.Enter(created);
        });
        return true;
    }

    /// <summary>Loads the prefab from Resources and gives it a view owned by this client.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        return PhotonServer.Spawn(player, prefabName, position, rotation);
    }

    public static void Destroy(GameObject target) { UnityEngine.Object.Destroy(target); }

    public static void Disconnect()
    {
        if (room != null)
        {
            room.players.Remove(player);
            if (room.PlayerCount == 0) PhotonServer.rooms.Remove(room);
            room = null;
            masterClient = null;
            Engine.SendToAll("OnLeftRoom");
        }
        connectionState = ConnectionState.Disconnected;
        Debug.Log("photon: disconnected");
        Engine.SendToAll("OnDisconnectedFromPhoton");
    }

    public static bool SetMasterClient(PhotonPlayer next)
    {
        masterClient = next;
        Debug.Log("photon: master client is now " + next.NickName);
        Engine.SendToAll("OnMasterClientSwitched", next);
        return true;
    }

    public static void SendOutgoingCommands() { }

    internal static int NextViewId(PhotonPlayer owner) { return Math.Max(owner.ID, 0) * 1000 + ++nextView; }
}

/// <summary>The host's side of the in-process server: other players, their rooms, cars and updates.</summary>
public static class PhotonServer
{
    internal static readonly List<Room> rooms = new List<Room>();
    static readonly List<Action> pending = new List<Action>();
    static Pump pump;

    class Pump : MonoBehaviour
    {
        void Update() { Tick(); }
    }

    internal static void Later(Action action)
    {
        if (!pump)
        {
            pump = new GameObject("PhotonServer").AddComponent<Pump>();
            UnityEngine.Object.DontDestroyOnLoad(pump.gameObject);
        }
        pending.Add(action);
    }

    /// <summary>Answers what the client asked last frame, then sends the updates of the views it owns.</summary>
    static void Tick()
    {
        List<Action> now = pending.ToList();
        pending.Clear();
        foreach (Action a in now) a();
        if (!PhotonNetwork.inRoom) return;
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.isMine))
        {
            PhotonStream stream = new PhotonStream(true, null);
            view.Serialize(stream);
            view.lastSent = stream.ToArray();
        }
    }

    internal static void Enter(Room joined)
    {
        PhotonNetwork.player.ID = ++joined.lastActor;
        joined.players.Add(PhotonNetwork.player);
        PhotonNetwork.room = joined;
        PhotonNetwork.masterClient = joined.players[0];
        Debug.Log("photon: joined room with " + joined.PlayerCount + " of " + joined.MaxPlayers + " players");
        Engine.SendToAll("OnJoinedRoom");
        foreach (Action rpc in joined.buffered.ToList()) rpc();
    }

    /// <summary>The server starts over: no rooms, this client disconnected.</summary>
    public static void Reset()
    {
        rooms.Clear();
        pending.Clear();
        PhotonNetwork.room = null;
        PhotonNetwork.masterClient = null;
        PhotonNetwork.connectionState = ConnectionState.Disconnected;
        PhotonNetwork.player = new PhotonPlayer { ID = -1 };
    }

    /// <summary>Another player opens a room and waits in it for a random join.</summary>
    public static PhotonPlayer OpenRoom(string nickName, byte maxPlayers)
    {
        Room waiting = new Room { Name = nickName + "'s room", MaxPlayers = maxPlayers };
        PhotonPlayer other = new PhotonPlayer { ID = ++waiting.lastActor, NickName = nickName };
        waiting.players.Add(other);
        rooms.Add(waiting);
        return other;
    }

    /// <summary>Another player's buffered RPC on a scene view: this client runs it in that room, now or on entering.</summary>
    public static void BufferedRpc(PhotonPlayer sender, int viewID, string methodName, params object[] parameters)
    {
        Room room = rooms.First(r => r.players.Contains(sender));
        Action rpc = () => Engine.SendTo(UnityEngine.Object.FindObjectsOfType<PhotonView>().First(v => v.viewID == viewID).gameObject, methodName, parameters);
        room.buffered.Add(rpc);
        if (room == PhotonNetwork.room) rpc();
    }

    /// <summary>Another player joins this client's room, or while it is in none, the room opened last.</summary>
    public static PhotonPlayer Join(string nickName)
    {
        Room room = PhotonNetwork.room ?? rooms.Last();
        PhotonPlayer other = new PhotonPlayer { ID = ++room.lastActor, NickName = nickName };
        room.players.Add(other);
        if (room == PhotonNetwork.room) Engine.SendToAll("OnPhotonPlayerConnected", other);
        return other;
    }

    /// <summary>Another player leaves; the master role passes on if it was theirs.</summary>
    public static void Leave(PhotonPlayer other)
    {
        Room room = rooms.First(r => r.players.Contains(other));
        room.players.Remove(other);
        if (room != PhotonNetwork.room) return;
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.owner == other)) UnityEngine.Object.Destroy(view.gameObject);
        if (PhotonNetwork.masterClient == other) PhotonNetwork.SetMasterClient(PhotonNetwork.room.players.OrderBy(p => p.ID).First());
        Engine.SendToAll("OnPhotonPlayerDisconnected", other);
    }

    /// <summary>An object instantiated over the network by its owner (this client or another player).</summary>
    public static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null) throw new ArgumentException("PhotonNetwork.Instantiate can't load '" + prefabName + "' from Resources.");
        // The view gets its id and owner before Awake runs, as PUN does.
        prefab.activeSelfFlag = false;
        GameObject spawned = UnityEngine.Object.Instantiate(prefab, position, rotation);
        prefab.activeSelfFlag = true;
        PhotonView view = spawned.GetComponent<PhotonView>();
        view.owner = owner;
        view.viewID = PhotonNetwork.NextViewId(owner);
        spawned.SetActive(true);
        return spawned;
    }

    /// <summary>An update from the view's owner, read by this client's OnPhotonSerializeView.</summary>
    public static void Receive(PhotonView view, params object[] values) { view.Serialize(new PhotonStream(false, values)); }
}
