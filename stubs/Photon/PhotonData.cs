// Stand-in for the Photon library's data: player, stream, message info, rooms, state, peer.
using System.Collections.Generic;

public class PhotonPlayer
{
    public string name;
    public int ID;
    public bool isLocal;
    internal int score;

    /// <summary>
    /// This only sets a local field. PUN's SetScore stores the score in the player's custom
    /// properties, which reach the other clients.
    /// </summary>
    public void SetScore(int score) { this.score = score; }
    public int GetScore() { return score; }
    public override string ToString() { return "#" + ID + " '" + name + "'"; }
}

public class PhotonStream
{
    public readonly bool isWriting;
    readonly List<object> values;
    int next;

    public PhotonStream(bool write, object[] incoming)
    {
        isWriting = write;
        values = new List<object>(incoming ?? new object[0]);
    }

    public bool isReading { get { return !isWriting; } }
    public void SendNext(object value) { values.Add(value); }
    public object ReceiveNext() { return values[next++]; }
    public object[] ToArray() { return values.ToArray(); }
}

public class PhotonMessageInfo
{
    public PhotonPlayer sender;
}

// The first player in is the master client.
public class RoomInfo
{
    public string name;
    internal string version;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int lastId;
    public int playerCount { get { return players.Count; } }
}

public class Room : RoomInfo { }

public enum PeerState { PeerCreated, Connecting, JoinedLobby, Joined, Disconnected }

public class NetworkingPeer
{
    public string ServerAddress = "in-process";
}
