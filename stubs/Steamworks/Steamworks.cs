// Stand-in for Steamworks.NET, the parts the game names outside its `#if STEAM` blocks (that
// symbol is not defined: the game does not run under Steam here). They only hold values.
namespace Steamworks
{
    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, System.Text.StringBuilder pchDebugText);

    public struct CGameID
    {
        public ulong m_GameID;

        public CGameID(ulong gameID) { m_GameID = gameID; }

        public static explicit operator ulong(CGameID gameID) { return gameID.m_GameID; }
    }

    public struct UserAchievementStored_t
    {
        public ulong m_nGameID;
        public string m_rgchAchievementName;
        public uint m_nCurProgress;
        public uint m_nMaxProgress;
    }

    // Steam's callback registration for a result type T; nothing arrives without Steam.
    public sealed class Callback<T>
    {
    }
}
