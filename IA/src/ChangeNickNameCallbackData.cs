using System;

/// <summary>
/// What the backend answers to a change of display name (ChangeNickName); only its success is read.
/// </summary>
[Serializable]
public class ChangeNickNameCallbackData : PlayFabCallbackData
{
}
