// Stand-in for the Photon library's client, with the game server in this process. What the server
// answers is queued and delivered at the next frame's start, where views are serialized too.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PhotonNetwork
{
    static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
    static readonly HashSet<int> sending = new HashSet<int>(), receiving = new HashSet<int>();
    static List<Action> queue = new List<Action>();
    static float nextSerialize;
    // The server keeps each game version's rooms apart.
    static string gameVersion;

    public static int sendRate, sendRateOnSerialize;
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

    static PhotonNetwork()
    {
        Host.FrameStart += Deliver;
        Host.Resetting += Reset;
        Reset();
    }

    static void Reset()
    {
        rooms.Clear();
        queue.Clear();
        sending.Clear();
        receiving.Clear();
        nextSerialize = 0f;
        connectionStateDetailed = PeerState.PeerCreated;
        room = null;
        player = new PhotonPlayer { name = "", isLocal = true };
        sendRate = 20;
        sendRateOnSerialize = 10;
    }

    public static PeerState connectionStateDetailed { get; private set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; }
    public static bool connected { get { return connectionStateDetailed == PeerState.JoinedLobby || room != null; } }
    public static string playerName { get { return player.name; } set { player.name = value; } }
    public static bool isMasterClient { get { return room != null && room.players[0] == player; } }
    public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.players.ToArray(); } }

    internal static void Later(Action action) { queue.Add(action); }

    // A callback reaches every MonoBehaviour of every active object.
    internal static void Send(string callback, params object[] args)
    {
        foreach (GameObject go in Host.objects.ToArray())
            if (go.activeInHierarchy) Host.CallAll(go, callback, args);
    }

    static void Deliver()
    {
        List<Action> due = queue;
        queue = new List<Action>();
        foreach (Action a in due) a();
        if (room == null || Time.time + 0.0001f < nextSerialize) return;
        nextSerialize = Time.time + 1f / sendRateOnSerialize;
        foreach (PhotonView v in Views())
            if (v.isMine && v.gameObject.activeInHierarchy) Host.CallAll(v.gameObject, "OnPhotonSerializeView", new PhotonStream(true, null), new PhotonMessageInfo { sender = player });
    }

    internal static List<PhotonView> Views()
    {
        return Host.objects.ConvertAll(go => go.GetComponent<PhotonView>()).FindAll(v => v != null);
    }

    internal static PhotonView View(int id) { return Views().Find(v => v.viewID == id); }

    public static void ConnectUsingSettings(string gameVersion)
    {
        if (connected || connectionStateDetailed == PeerState.Connecting) return;
        connectionStateDetailed = PeerState.Connecting;
        PhotonNetwork.gameVersion = gameVersion;
        Later(() =>
        {
            connectionStateDetailed = PeerState.JoinedLobby;
            Send("OnJoinedLobby");
            Send("OnReceivedRoomListUpdate");
        });
    }

    // An empty room is gone.
    public static void Disconnect()
    {
        if (room != null && room.players.Remove(player) && room.playerCount == 0) rooms.Remove(room.name);
        room = null;
        foreach (PhotonView v in Views())
            if (v.instantiated) Destroy(v.gameObject);
        connectionStateDetailed = PeerState.Disconnected;
        queue.Clear();
        Later(() => Send("OnDisconnectedFromPhoton"));
    }

    /// <summary>
    /// The room table is read live on each call. PUN instead returns the room list the lobby last
    /// sent.
    /// </summary>
    public static RoomInfo[] GetRoomList() { return new List<RoomInfo>(rooms.Values).FindAll(r => r.version == gameVersion).ToArray(); }

    public static void CreateRoom(string roomName)
    {
        Later(() =>
        {
            if (rooms.ContainsKey(roomName)) Send("OnPhotonCreateRoomFailed");
            else Enter(rooms[roomName] = new Room { name = roomName, version = gameVersion }, "OnCreatedRoom", "OnJoinedRoom");
        });
    }

    public static void JoinRoom(string roomName)
    {
        Later(() =>
        {
            if (rooms.ContainsKey(roomName) && rooms[roomName].version == gameVersion) Enter(rooms[roomName], "OnJoinedRoom");
            else Send("OnPhotonJoinRoomFailed");
        });
    }

    static void Enter(Room r, params string[] callbacks)
    {
        player.ID = ++r.lastId;
        r.players.Add(player);
        room = r;
        connectionStateDetailed = PeerState.Joined;
        foreach (string callback in callbacks) Send(callback);
    }

    /// <summary>
    /// The group sets are only recorded and nothing here reads them. In PUN, a disabled group stops
    /// those messages from being sent or received.
    /// </summary>
    public static void SetSendingEnabled(int group, bool enabled) { Switch(sending, group, enabled); }
    public static void SetReceivingEnabled(int group, bool enabled) { Switch(receiving, group, enabled); }

    static void Switch(HashSet<int> groups, int group, bool enabled)
    {
        if (enabled) groups.Add(group);
        else groups.Remove(group);
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        return Spawn(prefabName, position, rotation, group, player);
    }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        // The data argument is ignored. PUN hands it to the new object as its instantiation data.
        return isMasterClient ? Spawn(prefabName, position, rotation, group, null) : null;
    }

    // viewID: owner's ID (scene: 0) * 1000 + the first number free.
    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int group, PhotonPlayer owner)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Host.Prefab(prefabName), position, rotation);
        PhotonView view = go.GetComponent<PhotonView>();
        int id = (owner == null ? 0 : owner.ID) * 1000 + 1;
        while (View(id) != null) id++;
        view.viewID = id;
        view.owner = owner;
        view.group = group;
        view.instantiated = true;
        return go;
    }

    /// <summary>
    /// The object is destroyed only on this client. PUN's Destroy also removes it on the other
    /// clients, and only its owner or the master client may call it.
    /// </summary>
    public static void Destroy(GameObject go) { UnityEngine.Object.Destroy(go); }
}
