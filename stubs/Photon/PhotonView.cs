// Stand-in for Photon PUN's PhotonView, RPC targets, [PunRPC], PhotonMessageInfo and
// PhotonStream. With one local peer an RPC reaches only this client: targets that include it run
// the named [PunRPC] method on this view's components at once; Others reaches nobody.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered,
    AllViaServer,
    AllBufferedViaServer,
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public struct PhotonMessageInfo
{
    public readonly PhotonPlayer sender;
    public readonly PhotonView photonView;
    public readonly double timestamp;

    public PhotonMessageInfo(PhotonPlayer player, double timestamp, PhotonView view)
    {
        sender = player;
        this.timestamp = timestamp;
        photonView = view;
    }
}

// Carries the values written with SendNext, in order, to whoever reads it with ReceiveNext.
public class PhotonStream
{
    private readonly bool write;
    private readonly List<object> data;
    private int currentItem;

    public PhotonStream(bool write, object[] incomingData)
    {
        this.write = write;
        data = incomingData == null ? new List<object>() : new List<object>(incomingData);
    }

    public bool isWriting { get { return write; } }

    public void SendNext(object obj)
    {
        if (!write)
        {
            Debug.LogError("Error: you cannot write/send to this stream as it's not writing.");
            return;
        }
        data.Add(obj);
    }

    public object ReceiveNext()
    {
        if (write)
        {
            Debug.LogError("Error: you cannot read this stream that you are writing!");
            return null;
        }
        return data[currentItem++];
    }

    public object[] ToArray() { return data.ToArray(); }
}

public class PhotonView : Photon.MonoBehaviour
{
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
            return;
        }
        bool reachesLocal = target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered
            && (target != PhotonTargets.MasterClient || PhotonNetwork.isMasterClient);
        if (reachesLocal)
            ExecuteRpc(methodName, parameters ?? new object[0]);
    }

    // Runs every [PunRPC] method of that name on this GameObject's scripts whose parameters take
    // the arguments; a trailing PhotonMessageInfo parameter gets the message info.
    private void ExecuteRpc(string methodName, object[] args)
    {
        PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
        bool found = false;
        foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
        {
            for (Type type = script.GetType(); type != null && type != typeof(UnityEngine.MonoBehaviour); type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true))
                        continue;
                    object[] callArgs = MatchArguments(method.GetParameters(), args, info);
                    if (callArgs == null)
                        continue;
                    method.Invoke(script, callArgs);
                    found = true;
                }
            }
        }
        if (!found)
            Debug.LogError("PhotonView on " + gameObject.name + " has no method \"" + methodName + "\" marked with the [PunRPC] attribute that takes " + args.Length + " argument(s).");
    }

    private static object[] MatchArguments(ParameterInfo[] parameters, object[] args, PhotonMessageInfo info)
    {
        bool withInfo = parameters.Length == args.Length + 1 && parameters[args.Length].ParameterType == typeof(PhotonMessageInfo);
        if (parameters.Length != args.Length && !withInfo)
            return null;
        for (int i = 0; i < args.Length; i++)
        {
            Type parameterType = parameters[i].ParameterType;
            if (args[i] == null ? parameterType.IsValueType : !parameterType.IsInstanceOfType(args[i]))
                return null;
        }
        if (!withInfo)
            return args;
        object[] callArgs = new object[parameters.Length];
        Array.Copy(args, callArgs, args.Length);
        callArgs[args.Length] = info;
        return callArgs;
    }
}
