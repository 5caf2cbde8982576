namespace Settings
{
    /// <summary>
    /// The fixed values of an online game: how many players a mode seats, the search mode of a room
    /// and how many heroes a player's skin payload carries.
    /// </summary>
    public static class GameNetwork
    {
        /// <summary>
        /// Player counts of the two modes. They are byte constants because they size Photon rooms
        /// (MaxPlayers) and are compared with CurrentGlobalSelection.numberOfPlayers.
        /// </summary>
        public static class PlayerNumber
        {
            public const byte OneVsOne = 2;
            public const byte TwoVsTwo = 4;
        }

        /// <summary>
        /// Published as the room property C2, so rooms of one value are only found by searches of
        /// the same value.
        /// </summary>
        public enum GameModeType
        {
            Normal
        }

        /// <summary>
        /// One skin entry per hero index 0..6 of HeroNames.GetHeroByIndex.
        /// </summary>
        public const int NumHeroes = 7;
    }
}
