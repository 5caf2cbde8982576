using System;

/// <summary>
/// A player who left a match before its end, as SaveDataServer.AbandoneMatch reports them: the
/// hero they played and their backend id.
/// </summary>
[Serializable]
public class PlayerAbandoneMatch
{
    public string Character;
    public string PlayFabId;
}
