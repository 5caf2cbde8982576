using System;

/// <summary>
/// What a purchase (SaveDataServer.Buy) answers: whether the order was paid and its items granted.
/// </summary>
[Serializable]
public class BuyCallbackData : PlayFabCallbackData
{
    public bool IsBuyed;
}
