using System;

/// <summary>
/// Base of the data a backend request answers with (see PlayFabCallback). A request that answers
/// nothing beyond its success, such as a report, gives this class itself.
/// </summary>
[Serializable]
public class PlayFabCallbackData
{
}
