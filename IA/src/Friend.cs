using PixelCustomMenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of a social list (accepted friends or received requests), spawned by FriendListManager.
/// It keeps the friend's full name (platform tag included, as PlayFab and Photon know it), shows
/// the name without the tag, and shows the friend's online state in its state icon. The row's
/// VisualElementController is what the windows bind their press handlers to.
/// </summary>
public class Friend : MonoBehaviour
{
    /// <summary>
    /// Online state from Photon's FindFriends: offline, online outside a room, online in a room.
    /// </summary>
    public enum State
    {
        Disconnected,
        Connected,
        InGame
    }

    [SerializeField] private TextMeshProUGUI friendName;
    [SerializeField] private Image stateIcon;
    /// <summary>
    /// Icon color per State, in the enum's order.
    /// </summary>
    [SerializeField] private Color[] stateColors = new Color[3];

    [HideInInspector] public VisualElementController visualElementController;

    public string FriendNameWithTag { get; private set; }
    public State CurrentState { get; private set; }

    /// <summary>
    /// A new row starts Disconnected until the next FindFriends answer says otherwise.
    /// </summary>
    public void Initialize(string nameWithTag)
    {
        visualElementController = GetComponent<VisualElementController>();
        FriendNameWithTag = nameWithTag;
        friendName.text = SaveData.GetCleanUserName(nameWithTag);
        ChangeState(State.Disconnected);
    }

    public void ChangeState(State newState)
    {
        CurrentState = newState;
        stateIcon.color = stateColors[(int)newState];
    }
}
