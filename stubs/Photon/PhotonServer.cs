// Stand-in for other players' clients, as the Photon server relays them; each call takes effect
// next frame. For the example and tests.
using System;
using UnityEngine;

public static class PhotonServer
{
    static void Later(Action action)
    {
        PhotonNetwork.Later(() =>
        {
            if (PhotonNetwork.room == null) Debug.Log("PhotonServer: not in a room");
            else action();
        });
    }

    public static void Join(string name, int score) { Later(() => Enter(name, score)); }

    // With a cell, sized by an update next frame.
    public static void Join(string name, int score, Vector2 position, int size)
    {
        Later(() =>
        {
            PhotonNetwork.Spawn("PlayerJelly", position, Quaternion.identity, 0, Enter(name, score));
            Move(name, position, size);
        });
    }

    static PhotonPlayer Enter(string name, int score)
    {
        PhotonPlayer p = new PhotonPlayer { name = name, ID = ++PhotonNetwork.room.lastId, score = score };
        PhotonNetwork.room.players.Add(p);
        PhotonNetwork.Send("OnPhotonPlayerConnected", p);
        return p;
    }

    static PhotonPlayer Find(string name)
    {
        PhotonPlayer p = PhotonNetwork.room.players.Find(x => x.name == name && !x.isLocal);
        if (p == null) Debug.Log("PhotonServer: no player " + name);
        return p;
    }

    // An update of its first cell: size, then position.
    public static void Move(string name, Vector2 position, int size) { Later(() => Update(name, position, size)); }

    static void Update(string name, Vector2 position, int size)
    {
        PhotonPlayer p = Find(name);
        PhotonView cell = PhotonNetwork.Views().Find(v => v.owner == p && p != null);
        if (cell != null) Host.CallAll(cell.gameObject, "OnPhotonSerializeView", new PhotonStream(false, new object[] { size, position }), new PhotonMessageInfo { sender = p });
    }

    public static void Rpc(int viewID, string method)
    {
        Later(() =>
        {
            PhotonView v = PhotonNetwork.View(viewID);
            // A relayed RPC carries no arguments, so only an [RPC] method with no required
            // parameter runs; any other method is skipped without a message. PUN would pass the
            // sender's arguments and, to a final PhotonMessageInfo parameter, the sender.
            if (v == null) Debug.Log("PhotonServer: no view " + viewID);
            else v.Run(method, new object[0]);
        });
    }

    // Its objects go; the next player is master if it was.
    public static void Leave(string name)
    {
        Later(() =>
        {
            PhotonPlayer p = Find(name);
            if (p == null) return;
            bool wasMaster = PhotonNetwork.room.players[0] == p;
            PhotonNetwork.room.players.Remove(p);
            foreach (PhotonView v in PhotonNetwork.Views())
                if (v.owner == p) PhotonNetwork.Destroy(v.gameObject);
            PhotonNetwork.Send("OnPhotonPlayerDisconnected", p);
            if (wasMaster) PhotonNetwork.Send("OnMasterClientSwitched", PhotonNetwork.room.players[0]);
        });
    }
}
