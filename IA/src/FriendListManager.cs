using System.Collections.Generic;
using PixelCustomMenuSystem;
using UnityEngine;

/// <summary>
/// Keeps the rows of one social list, beside its window: the friends of SaveData that carry
/// friendsTag (ACCEPTED for the friend list, RECEIVED for the requests). Rows are spawned from
/// friendPrefab under friendsContent. While the list lives, names the backend reports as newly
/// accepted or newly requesting get a row, and the row is announced through
/// GameAction.onNewAcceptedFriend or GameAction.onNewFriendRequest so an open window binds it.
/// </summary>
public class FriendListManager : MonoBehaviour
{
    [SerializeField] private SaveData.FriendTag friendsTag;
    [SerializeField] private GameObject friendPrefab;
    [SerializeField] private Transform friendsContent;

    [HideInInspector] public List<Friend> friends = new List<Friend>();

    private SaveDataServer server;

    /// <summary>
    /// Spawns a row per friend with friendsTag in the saved data and starts listening to the
    /// backend's friend-list syncs. Runs once, before the window first shows.
    /// </summary>
    public void PreloadFriendList()
    {
        foreach (FriendInfo friend in SaveDataManager.Data.GetFriends(friendsTag))
        {
            SpawnMissingFriend(friend.TitleDisplayName);
        }

        server = SaveDataManager.Server;
        server.OnNewFriendsAccepted += OnNewFriendsAccepted;
        server.OnNewFriendsRequest += OnNewFriendsRequest;
    }

    /// <summary>
    /// The server outlives the menu scene, so a destroyed list stops listening to it.
    /// </summary>
    private void OnDestroy()
    {
        if (server == null)
            return;

        server.OnNewFriendsAccepted -= OnNewFriendsAccepted;
        server.OnNewFriendsRequest -= OnNewFriendsRequest;
    }

    public Friend SpawnMissingFriend(string friendNameWithTag)
    {
        GameObject friendGO = Instantiate(friendPrefab, friendsContent);
        Friend friend = friendGO.GetComponent<Friend>();
        friend.Initialize(friendNameWithTag);
        friends.Add(friend);
        return friend;
    }

    /// <summary>
    /// Names outside the list are ignored.
    /// </summary>
    public void UpdateFriendStatus(string friendNameWithTag, Friend.State state)
    {
        Friend friend = friends.Find(listed => listed.FriendNameWithTag == friendNameWithTag);
        if (friend != null)
        {
            friend.ChangeState(state);
        }
    }

    /// <summary>
    /// Removes the row from the list and destroys it.
    /// </summary>
    public void DeleteRequest(Friend friend)
    {
        friends.Remove(friend);
        Destroy(friend.gameObject);
    }

    private void OnNewFriendsAccepted(string[] friendNames)
    {
        if (friendsTag == SaveData.FriendTag.ACCEPTED)
        {
            AddNewFriends(friendNames, GameAction.onNewAcceptedFriend);
        }
    }

    private void OnNewFriendsRequest(string[] friendNames)
    {
        if (friendsTag == SaveData.FriendTag.RECEIVED)
        {
            AddNewFriends(friendNames, GameAction.onNewFriendRequest);
        }
    }

    /// <summary>
    /// A name that already has a row (spawned when the window showed) gets no second one.
    /// </summary>
    private void AddNewFriends(string[] friendNames, UnityObjectEvent onNewFriend)
    {
        foreach (string friendName in friendNames)
        {
            if (friends.Exists(listed => listed.FriendNameWithTag == friendName))
                continue;

            onNewFriend.InvokeIfNotNull(SpawnMissingFriend(friendName));
        }
    }
}
