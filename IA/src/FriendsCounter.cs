using TMPro;
using UnityEngine;

/// <summary>
/// Shows how many friends of a FriendListManager are online (Connected or InGame), as their rows
/// last reported it.
/// </summary>
public class FriendsCounter : MonoBehaviour
{
    [SerializeField] private FriendListManager friendList;
    [SerializeField] private TextMeshProUGUI counterText;

    public void RefreshFriendCounter()
    {
        int onlineFriends = friendList.friends.FindAll(friend => friend != null && friend.CurrentState != Friend.State.Disconnected).Count;
        counterText.text = onlineFriends.ToString();
    }
}
