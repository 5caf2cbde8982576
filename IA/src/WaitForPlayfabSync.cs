using UnityEngine;

/// <summary>
/// Yield instruction that holds a coroutine while the backend layer (SaveDataManager.Server) is
/// loading, that is until the sync under way ends.
/// </summary>
public class WaitForPlayfabSync : CustomYieldInstruction
{
    public override bool keepWaiting
    {
        get { return SaveDataManager.Server.IsLoading; }
    }
}
