// Stand-in for Photon PUN's room and player types: PhotonPlayer, Room, RoomOptions, TypedLobby,
// FriendInfo. They hold what the game and PhotonNetwork put in them.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    public readonly bool IsLocal;

    // The actor number in the room; -1 outside a room.
    public int ID { get; internal set; }

    public string NickName { get; set; }

    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        IsLocal = isLocal;
        ID = actorID;
        NickName = name;
    }
}

public class Room
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int masterClientId;

    public string Name { get; private set; }
    public byte MaxPlayers { get; private set; }
    public bool IsOpen { get; private set; }
    public bool IsVisible { get; private set; }
    public Hashtable CustomProperties { get; private set; }

    internal Room(string name, RoomOptions options)
    {
        if (options == null)
            options = new RoomOptions();
        Name = name;
        MaxPlayers = options.MaxPlayers;
        IsOpen = options.IsOpen;
        IsVisible = options.IsVisible;
        CustomProperties = options.CustomRoomProperties ?? new Hashtable();
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
    public bool IsOpen = true;
    public bool PublishUserId;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby = new string[0];

    // The older lower-case names the game also uses.
    public int maxPlayers { get { return MaxPlayers; } set { MaxPlayers = (byte)value; } }
    public bool isVisible { get { return IsVisible; } set { IsVisible = value; } }
    public bool isOpen { get { return IsOpen; } set { IsOpen = value; } }
    public bool publishUserId { get { return PublishUserId; } set { PublishUserId = value; } }
    public Hashtable customRoomProperties { get { return CustomRoomProperties; } set { CustomRoomProperties = value; } }
    public string[] customRoomPropertiesForLobby { get { return CustomRoomPropertiesForLobby; } set { CustomRoomPropertiesForLobby = value; } }
}

public enum LobbyType : byte
{
    Default = 0,
    SqlLobby = 2,
}

public class TypedLobby
{
    public string Name;
    public LobbyType Type;

    public TypedLobby(string name, LobbyType type)
    {
        Name = name;
        Type = type;
    }
}

public enum MatchmakingMode : byte
{
    FillRoom = 0,
}

// Photon's answer to FindFriends. The game also names FriendInfo where it means PlayFab's friend
// entry (SaveData, a global-namespace class, where this global type wins over the using), so this
// one extends PlayFab's and carries both.
public class FriendInfo : PlayFab.ClientModels.FriendInfo
{
    public string UserId { get; internal set; }
    public bool IsOnline { get; internal set; }
    public string Room { get; internal set; }

    public string Name { get { return UserId; } }
    public bool IsInRoom { get { return IsOnline && !string.IsNullOrEmpty(Room); } }
}
