using UnityEngine;

/// <summary>
/// Yield instruction that holds a coroutine until Photon answers the FindFriends request just
/// sent. PhotonNetwork.Friends is cleared before asking, and the answer fills it with one entry
/// per name asked for, so the wait lasts while the list is there and still empty. Before any
/// answer (no list at all) it does not wait.
/// </summary>
public class WaitForFindFriends : CustomYieldInstruction
{
    public override bool keepWaiting
    {
        get { return PhotonNetwork.Friends != null && PhotonNetwork.Friends.Count == 0; }
    }
}
