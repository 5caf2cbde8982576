/*
 * Declares concrete, non-generic subclasses of UnityEvent for the argument types used across the
 * game, so that events can be declared and created under a named type. It also adds extension
 * methods that invoke an event only when the reference is not null.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;
#region GaltezaEvents
public class UnityGameObjectEvent : UnityEvent<GameObject>
{
}

public class UnityObjectEvent : UnityEvent<System.Object>
{
}
public class UnityEventObjectObject :UnityEvent<System.Object,System.Object>
{
}
public class UnityEventPhotonPlayer :UnityEvent<PhotonPlayer>
{
}
public class UnityEventInt : UnityEvent<int>
{
}
public class UnityEventIntInt : UnityEvent<int,int>
{
}
public class UnityEventBool : UnityEvent<bool>
{
}

public class UnityEventStringInt : UnityEvent<string, int>
{
}

	public class UnityEventString : UnityEvent<string>
	{
	}

public class UnityEventPopupAlert : UnityEvent<PopupManager.AlertInfo>
{
}

public class UnityEventPopupDisplay : UnityEvent<PopupManager.DisplayInfo>
{
}
public class UnityEventFriendWithTag:UnityEvent<Friend,SaveData.FriendTag>
{
}
public class UnityEventAction : UnityEvent<UnityAction>
{
}
public class UnityEventSaveData : UnityEvent<SaveData>
{
}
public class UnityEventHeroSkinning : UnityEvent<HeroSkinning>
{
}

/// <summary>
/// Carries a whole PlayFab chest-opening callback, so listeners can read its success flag and its
/// error or result.
/// </summary>
public class UnityEventChestCallback : UnityEvent<PlayFabCallback<OpenChestCallbackData>>
{
}

public class UnityEventFloat : UnityEvent<float>
{
}

public class UnityEventIntIntBool : UnityEvent<int, int, bool>
{

}
#endregion



public static class UnityEventHelper
{
    /// <summary>
    /// As an extension method it can be called on a null reference without throwing; a null event
    /// is skipped silently and no listener runs.
    /// </summary>
    public static void InvokeIfNotNull(this UnityEvent myEvent)
    {
        if (myEvent != null)
            myEvent.Invoke();
    }
    //1
    public static void InvokeIfNotNull<T>(this UnityEvent<T> myEvent, T arg0)
    {

        // The type arguments are inferred from the event's type, so on a UnityEventInt this
        // overload accepts only an int.
        if (myEvent != null)
            myEvent.Invoke(arg0);
    }
    //2
    public static void InvokeIfNotNull<T1, T2>(this UnityEvent<T1,T2> myEvent, T1 arg0, T2 arg1)
    {

        if (myEvent != null)
            myEvent.Invoke(arg0, arg1);
    }
    //3
    public static void InvokeIfNotNull<T1, T2, T3>(this UnityEvent<T1, T2, T3> myEvent, T1 arg0, T2 arg1,T3 arg2)
    {
        if (myEvent != null)
            myEvent.Invoke(arg0,arg1,arg2);
    }
    //4
    public static void InvokeIfNotNull<T1, T2, T3, T4>(this UnityEvent<T1, T2, T3, T4> myEvent, T1 arg0, T2 arg1, T3 arg2,T4 arg3)
    {
        // The overloads cover zero to four arguments, the same arities UnityEvent offers.
        if (myEvent != null)
            myEvent.Invoke(arg0, arg1, arg2,arg3);
    }


}
