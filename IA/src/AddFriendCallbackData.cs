using System;

/// <summary>
/// What the backend answers to a friend request sent (AddFriend): the tagged name of the friend concerned, empty when
/// the backend found none.
/// </summary>
[Serializable]
public class AddFriendCallbackData : PlayFabCallbackData
{
    public string FriendName;
}
