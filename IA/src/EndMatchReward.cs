using System;

/// <summary>
/// A level-up reward of a finished match (EndMatchCallbackData), in gold and diamonds.
/// </summary>
[Serializable]
public class EndMatchReward
{
    public int Diamonds;
    public int Gold;
}
