using System;

/// <summary>
/// What the backend answers to a finished match (SaveDataServer.EndMatch): the experience and gold
/// won, split into base, performance and win parts, the level-up rewards, the Elo change and the
/// chest the match dropped, if any. The reward screen shows it.
/// </summary>
[Serializable]
public class EndMatchCallbackData : PlayFabCallbackData
{
    public int BaseExperience;
    public int PonderagedExperience;
    public int WinExperience;
    public int BaseMoney;
    public int PonderagedMoney;
    public int WinMoney;
    public bool PlayerLevelup;
    public EndMatchReward PlayerLevelUpRewards;
    public EndMatchReward CharacterLevelUpRewards;
    public int ELODelta;
    public string RandomChest;
}
