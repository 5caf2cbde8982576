using System;

/// <summary>
/// What the backend answers to abandoning a match (AbandoneMatch); only its success is read.
/// </summary>
[Serializable]
public class AbandoneCallbackData : PlayFabCallbackData
{
}
