/// <summary>
/// Refusal reasons sent back to a party inviter (NetworkingPeer.OpInviteRequestInvalid). The
/// codes follow MenuNetwork's: 0 lets the invite through, 1 turns it down because the player is
/// already in a party (or has just accepted another invite), 2 because the player is busy outside
/// the main menu or in matchmaking.
/// </summary>
public enum RequestInvitation
{
    Invalid = 1
}
