// Stand-in for the Photon library's view, MonoBehaviour base and RPC attribute. An RPC runs here
// at once if meant for this client; one to other players is printed.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}

public class RPCAttribute : Attribute { }

public enum PhotonTargets { All, AllViaServer }

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    public PhotonPlayer owner;
    public int group;
    internal bool instantiated;

    // Scene objects (no owner) belong to the master client.
    public bool isMine { get { return owner == null ? PhotonNetwork.isMasterClient : owner.isLocal; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (PhotonNetwork.playerList.Length > 1) Print(methodName, "all others", parameters);
        Run(methodName, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer.isLocal) Run(methodName, parameters);
        else Print(methodName, targetPlayer.name, parameters);
    }

    static void Print(string method, string to, object[] args)
    {
        string[] shown = Array.ConvertAll(args, a => a is float[] f ? "float[" + f.Length + "]" : Convert.ToString(a, CultureInfo.InvariantCulture));
        Debug.Log("RPC " + method + " to " + to + (args.Length > 0 ? ": " + string.Join(", ", shown) : ""));
    }

    // Each MonoBehaviour's [RPC] method of that name, public or not.
    internal void Run(string method, object[] args)
    {
        foreach (Component c in gameObject.components.ToArray())
            if (c is UnityEngine.MonoBehaviour && IsRpc(c.GetType(), method)) Host.Call(c, method, args);
    }

    static bool IsRpc(Type t, string method)
    {
        for (; t != null; t = t.BaseType)
            foreach (MemberInfo m in t.GetMember(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.IsDefined(typeof(RPCAttribute))) return true;
        return false;
    }
}
