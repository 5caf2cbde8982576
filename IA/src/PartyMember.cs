/*
 * Holds the UI references for one party member's name, avatar, frame and platform.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class PartyMember : MonoBehaviour
{
    public TextMeshProUGUI FriendName;

    public Image FriendAvatar, FriendFrame;

    public Image Platform;
    
}
