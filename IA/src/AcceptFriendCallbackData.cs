using System;

/// <summary>
/// What the backend answers to a friend request accepted (AcceptFriend): the tagged name of the friend concerned, empty when
/// the backend found none.
/// </summary>
[Serializable]
public class AcceptFriendCallbackData : PlayFabCallbackData
{
    public string FriendName;
}
