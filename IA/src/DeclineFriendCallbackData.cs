using System;

/// <summary>
/// What the backend answers to a friend request declined (DeclineFriend): the tagged name of the friend concerned, empty when
/// the backend found none.
/// </summary>
[Serializable]
public class DeclineFriendCallbackData : PlayFabCallbackData
{
    public string FriendName;
}
