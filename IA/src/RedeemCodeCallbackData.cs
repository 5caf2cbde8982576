using System;
using PlayFab.ClientModels;

/// <summary>
/// What the backend answers to a redeemed code (SaveDataServer.RedeemCode): the items it granted
/// and the ones it took back.
/// </summary>
[Serializable]
public class RedeemCodeCallbackData : PlayFabCallbackData
{
    public ItemInstance[] GrantedItems;
    public ItemInstance[] RevokedItems;
}
