using System;

/// <summary>
/// What the backend answers to removing a friend (RemoveFriend); only its success is read.
/// </summary>
[Serializable]
public class RemoveFriendCallbackData : PlayFabCallbackData
{
}
