using System;

/// <summary>
/// What the backend answers to the ranked eligibility check (CanParticipateInRanked); only its success is read.
/// </summary>
[Serializable]
public class CanParticipateInRankedCallbackData : PlayFabCallbackData
{
}
