// The project's generated term class for I2 Localization: one property per term the game reads
// ("Category/Term"), each asking LocalizationManager for its translation. Phrase holds every
// chat phrase of ScriptablePhrases.Phrase (SettingsChatWindow looks phrases up through its
// properties).
namespace I2.Loc
{
    /// <summary>
    /// Nothing here is cached: every property read calls Get again, so the text comes from
    /// LocalizationManager at the moment of the read. Keep a returned string only as long as the
    /// language cannot change under it.
    /// </summary>
    public static class ScriptLocalization
    {
        /// <summary>
        /// Every property below goes through this one method. It also reads any term in
        /// "Category/Term" form that has no property here, such as a term built at runtime from a
        /// category and a name.
        /// </summary>
        public static string Get(string Term) { return LocalizationManager.GetTranslation(Term); }

        /// <summary>
        /// Each nested class is one category. Its properties pass the full term, category prefix
        /// included, as a literal. The literal, not the property name, is what LocalizationManager
        /// looks up. Renaming a property leaves its term unchanged, while editing the literal reads
        /// a different term.
        /// </summary>
        public static class Chest
        {
            /// <summary>
            /// Buy sits beside the numbered chest names. Chest1Name to Chest4Name give four
            /// separate terms, one per chest.
            /// </summary>
            public static string Buy { get { return Get("Chest/Buy"); } }
            public static string Chest1Name { get { return Get("Chest/Chest1Name"); } }
            public static string Chest2Name { get { return Get("Chest/Chest2Name"); } }
            public static string Chest3Name { get { return Get("Chest/Chest3Name"); } }
            public static string Chest4Name { get { return Get("Chest/Chest4Name"); } }
        }

        /// <summary>
        /// Chat limits, reward lines and round titles shown during a match share this category. Its
        /// properties follow one pattern: a term name that starts with its topic, such as Chat,
        /// Rewards or Rounds.
        /// </summary>
        public static class Gameplay
        {
            public static string ChatPleaseWait { get { return Get("Gameplay/ChatPleaseWait"); } }
            public static string ChatTooManyMessages { get { return Get("Gameplay/ChatTooManyMessages"); } }
            public static string RewardsDefeat { get { return Get("Gameplay/RewardsDefeat"); } }
            public static string RewardsGold { get { return Get("Gameplay/RewardsGold"); } }
            public static string RewardsLucky { get { return Get("Gameplay/RewardsLucky"); } }
            public static string RewardsMode { get { return Get("Gameplay/RewardsMode"); } }
            public static string RewardsPerformance { get { return Get("Gameplay/RewardsPerformance"); } }
            public static string RewardsVictory { get { return Get("Gameplay/RewardsVictory"); } }
            public static string RewardsWin { get { return Get("Gameplay/RewardsWin"); } }
            /// <summary>
            /// The three round terms are separate properties, one per round. A fourth round needs
            /// its own term and property, or a call to Get with the built term.
            /// </summary>
            public static string RoundsRound1 { get { return Get("Gameplay/RoundsRound1"); } }
            public static string RoundsRound2 { get { return Get("Gameplay/RoundsRound2"); } }
            public static string RoundsRound3 { get { return Get("Gameplay/RoundsRound3"); } }
        }

        /// <summary>
        /// The only Important term is Servers, read like the rest through Get.
        /// </summary>
        public static class Important
        {
            public static string Servers { get { return Get("Important/Servers"); } }
        }

        /// <summary>
        /// These terms cover the start-up steps: signing in (Logging), the first sync (Syncing) and
        /// two answers about the user.
        /// </summary>
        public static class Init
        {
            public static string Logging { get { return Get("Init/Logging"); } }
            public static string Syncing { get { return Get("Init/Syncing"); } }
            public static string UserInvalidParams { get { return Get("Init/UserInvalidParams"); } }
            public static string UserNotAvailable { get { return Get("Init/UserNotAvailable"); } }
        }

        /// <summary>
        /// Phrase numbers are three digits wide and zero-padded, so the term for phrase 7 is
        /// "Phrase/Phrase007". Only the numbers listed have properties. A phrase term outside this
        /// list can still be read with Get("Phrase/PhraseNNN") built the same way.
        /// </summary>
        public static class Phrase
        {
            /// <summary>
            /// As with every property here, the property name and the term's last part are the same
            /// text. A lookup that builds the name from a number, such as 12 giving "Phrase012",
            /// therefore finds the property and the term alike.
            /// </summary>
            public static string Phrase001 { get { return Get("Phrase/Phrase001"); } }
            public static string Phrase002 { get { return Get("Phrase/Phrase002"); } }
            public static string Phrase003 { get { return Get("Phrase/Phrase003"); } }
            public static string Phrase004 { get { return Get("Phrase/Phrase004"); } }
            public static string Phrase005 { get { return Get("Phrase/Phrase005"); } }
            public static string Phrase006 { get { return Get("Phrase/Phrase006"); } }
            public static string Phrase007 { get { return Get("Phrase/Phrase007"); } }
            public static string Phrase008 { get { return Get("Phrase/Phrase008"); } }
            public static string Phrase009 { get { return Get("Phrase/Phrase009"); } }
            public static string Phrase010 { get { return Get("Phrase/Phrase010"); } }
            public static string Phrase011 { get { return Get("Phrase/Phrase011"); } }
            public static string Phrase012 { get { return Get("Phrase/Phrase012"); } }
            public static string Phrase013 { get { return Get("Phrase/Phrase013"); } }
            public static string Phrase014 { get { return Get("Phrase/Phrase014"); } }
            public static string Phrase015 { get { return Get("Phrase/Phrase015"); } }
            public static string Phrase016 { get { return Get("Phrase/Phrase016"); } }
            public static string Phrase017 { get { return Get("Phrase/Phrase017"); } }
            public static string Phrase018 { get { return Get("Phrase/Phrase018"); } }
            public static string Phrase019 { get { return Get("Phrase/Phrase019"); } }
            public static string Phrase020 { get { return Get("Phrase/Phrase020"); } }
            public static string Phrase021 { get { return Get("Phrase/Phrase021"); } }
            public static string Phrase022 { get { return Get("Phrase/Phrase022"); } }
            public static string Phrase023 { get { return Get("Phrase/Phrase023"); } }
            public static string Phrase024 { get { return Get("Phrase/Phrase024"); } }
            public static string Phrase025 { get { return Get("Phrase/Phrase025"); } }
            public static string Phrase026 { get { return Get("Phrase/Phrase026"); } }
            public static string Phrase027 { get { return Get("Phrase/Phrase027"); } }
            public static string Phrase028 { get { return Get("Phrase/Phrase028"); } }
            public static string Phrase029 { get { return Get("Phrase/Phrase029"); } }
            public static string Phrase030 { get { return Get("Phrase/Phrase030"); } }
            public static string Phrase031 { get { return Get("Phrase/Phrase031"); } }
            public static string Phrase032 { get { return Get("Phrase/Phrase032"); } }
            public static string Phrase033 { get { return Get("Phrase/Phrase033"); } }
            public static string Phrase034 { get { return Get("Phrase/Phrase034"); } }
            public static string Phrase035 { get { return Get("Phrase/Phrase035"); } }
            public static string Phrase036 { get { return Get("Phrase/Phrase036"); } }
            public static string Phrase037 { get { return Get("Phrase/Phrase037"); } }
            public static string Phrase038 { get { return Get("Phrase/Phrase038"); } }
            public static string Phrase039 { get { return Get("Phrase/Phrase039"); } }
            public static string Phrase040 { get { return Get("Phrase/Phrase040"); } }
            public static string Phrase041 { get { return Get("Phrase/Phrase041"); } }
            public static string Phrase042 { get { return Get("Phrase/Phrase042"); } }
            public static string Phrase043 { get { return Get("Phrase/Phrase043"); } }
            public static string Phrase044 { get { return Get("Phrase/Phrase044"); } }
            public static string Phrase045 { get { return Get("Phrase/Phrase045"); } }
            public static string Phrase046 { get { return Get("Phrase/Phrase046"); } }
            public static string Phrase047 { get { return Get("Phrase/Phrase047"); } }
            public static string Phrase048 { get { return Get("Phrase/Phrase048"); } }
            public static string Phrase049 { get { return Get("Phrase/Phrase049"); } }
            public static string Phrase050 { get { return Get("Phrase/Phrase050"); } }
            public static string Phrase051 { get { return Get("Phrase/Phrase051"); } }
            public static string Phrase052 { get { return Get("Phrase/Phrase052"); } }
            public static string Phrase053 { get { return Get("Phrase/Phrase053"); } }
            public static string Phrase054 { get { return Get("Phrase/Phrase054"); } }
            public static string Phrase055 { get { return Get("Phrase/Phrase055"); } }
            public static string Phrase056 { get { return Get("Phrase/Phrase056"); } }
            public static string Phrase057 { get { return Get("Phrase/Phrase057"); } }
            public static string Phrase058 { get { return Get("Phrase/Phrase058"); } }
            public static string Phrase059 { get { return Get("Phrase/Phrase059"); } }
            public static string Phrase060 { get { return Get("Phrase/Phrase060"); } }
            public static string Phrase061 { get { return Get("Phrase/Phrase061"); } }
            /// <summary>
            /// The list goes from Phrase061 to Phrase063 and, further on, jumps by more than one
            /// several times. Code that steps through phrase numbers one by one can land on a
            /// number with no property here.
            /// </summary>
            public static string Phrase063 { get { return Get("Phrase/Phrase063"); } }
            public static string Phrase064 { get { return Get("Phrase/Phrase064"); } }
            public static string Phrase065 { get { return Get("Phrase/Phrase065"); } }
            public static string Phrase066 { get { return Get("Phrase/Phrase066"); } }
            public static string Phrase067 { get { return Get("Phrase/Phrase067"); } }
            public static string Phrase068 { get { return Get("Phrase/Phrase068"); } }
            public static string Phrase069 { get { return Get("Phrase/Phrase069"); } }
            public static string Phrase070 { get { return Get("Phrase/Phrase070"); } }
            public static string Phrase071 { get { return Get("Phrase/Phrase071"); } }
            public static string Phrase072 { get { return Get("Phrase/Phrase072"); } }
            public static string Phrase073 { get { return Get("Phrase/Phrase073"); } }
            public static string Phrase074 { get { return Get("Phrase/Phrase074"); } }
            public static string Phrase075 { get { return Get("Phrase/Phrase075"); } }
            public static string Phrase076 { get { return Get("Phrase/Phrase076"); } }
            public static string Phrase077 { get { return Get("Phrase/Phrase077"); } }
            public static string Phrase078 { get { return Get("Phrase/Phrase078"); } }
            /// <summary>
            /// From this point on the numbers are sparse, up to Phrase151, the highest one listed.
            /// </summary>
            public static string Phrase081 { get { return Get("Phrase/Phrase081"); } }
            public static string Phrase082 { get { return Get("Phrase/Phrase082"); } }
            public static string Phrase083 { get { return Get("Phrase/Phrase083"); } }
            public static string Phrase086 { get { return Get("Phrase/Phrase086"); } }
            public static string Phrase091 { get { return Get("Phrase/Phrase091"); } }
            public static string Phrase092 { get { return Get("Phrase/Phrase092"); } }
            public static string Phrase095 { get { return Get("Phrase/Phrase095"); } }
            public static string Phrase096 { get { return Get("Phrase/Phrase096"); } }
            public static string Phrase097 { get { return Get("Phrase/Phrase097"); } }
            public static string Phrase101 { get { return Get("Phrase/Phrase101"); } }
            public static string Phrase107 { get { return Get("Phrase/Phrase107"); } }
            public static string Phrase112 { get { return Get("Phrase/Phrase112"); } }
            public static string Phrase115 { get { return Get("Phrase/Phrase115"); } }
            public static string Phrase118 { get { return Get("Phrase/Phrase118"); } }
            public static string Phrase119 { get { return Get("Phrase/Phrase119"); } }
            public static string Phrase120 { get { return Get("Phrase/Phrase120"); } }
            public static string Phrase122 { get { return Get("Phrase/Phrase122"); } }
            public static string Phrase124 { get { return Get("Phrase/Phrase124"); } }
            public static string Phrase125 { get { return Get("Phrase/Phrase125"); } }
            public static string Phrase128 { get { return Get("Phrase/Phrase128"); } }
            public static string Phrase129 { get { return Get("Phrase/Phrase129"); } }
            public static string Phrase133 { get { return Get("Phrase/Phrase133"); } }
            public static string Phrase138 { get { return Get("Phrase/Phrase138"); } }
            public static string Phrase139 { get { return Get("Phrase/Phrase139"); } }
            public static string Phrase141 { get { return Get("Phrase/Phrase141"); } }
            public static string Phrase143 { get { return Get("Phrase/Phrase143"); } }
            public static string Phrase146 { get { return Get("Phrase/Phrase146"); } }
            public static string Phrase147 { get { return Get("Phrase/Phrase147"); } }
            public static string Phrase150 { get { return Get("Phrase/Phrase150"); } }
            public static string Phrase151 { get { return Get("Phrase/Phrase151"); } }
        }

        /// <summary>
        /// Play holds labels for the play menu: modes (IA, Local, Online), team sizes (OneVsOne,
        /// TwoVsTwo), names such as Divine and Volcano, and the notice SelectionEnded.
        /// </summary>
        public static class Play
        {
            public static string Divine { get { return Get("Play/Divine"); } }
            public static string IA { get { return Get("Play/IA"); } }
            public static string Local { get { return Get("Play/Local"); } }
            public static string OneVsOne { get { return Get("Play/OneVsOne"); } }
            public static string Online { get { return Get("Play/Online"); } }
            public static string SelectionEnded { get { return Get("Play/SelectionEnded"); } }
            public static string TwoVsTwo { get { return Get("Play/TwoVsTwo"); } }
            public static string Volcano { get { return Get("Play/Volcano"); } }
        }

        /// <summary>
        /// Popups is the largest category after Phrase. It holds texts for purchases, friends,
        /// party invites, matchmaking and disconnections. Several are sentences on one event, as
        /// the names show, so each distinct event reads its own term.
        /// </summary>
        public static class Popups
        {
            public static string BuyChest { get { return Get("Popups/BuyChest"); } }
            public static string BuyError { get { return Get("Popups/BuyError"); } }
            public static string BuyMessage { get { return Get("Popups/BuyMessage"); } }
            public static string CantOpenChestMatchmaking { get { return Get("Popups/CantOpenChestMatchmaking"); } }
            public static string CharacterAlreadySelected { get { return Get("Popups/CharacterAlreadySelected"); } }
            public static string DefaultAccount { get { return Get("Popups/DefaultAccount"); } }
            public static string FriendAccepted { get { return Get("Popups/FriendAccepted"); } }
            public static string FriendAdded { get { return Get("Popups/FriendAdded"); } }
            public static string FriendAlready { get { return Get("Popups/FriendAlready"); } }
            public static string FriendDeclined { get { return Get("Popups/FriendDeclined"); } }
            public static string FriendLeftLobby { get { return Get("Popups/FriendLeftLobby"); } }
            public static string FriendRequest { get { return Get("Popups/FriendRequest"); } }
            public static string FriendRequestQuestion { get { return Get("Popups/FriendRequestQuestion"); } }
            public static string FriendReturnedToMenu { get { return Get("Popups/FriendReturnedToMenu"); } }
            public static string GameFound { get { return Get("Popups/GameFound"); } }
            public static string GameLeft { get { return Get("Popups/GameLeft"); } }
            public static string GameplayLatencyKick { get { return Get("Popups/GameplayLatencyKick"); } }
            public static string GameplayRevengeAccepted { get { return Get("Popups/GameplayRevengeAccepted"); } }
            public static string LeaveCharacterSelection { get { return Get("Popups/LeaveCharacterSelection"); } }
            public static string LeftGameLoading { get { return Get("Popups/LeftGameLoading"); } }
            public static string MatchmakingFriendHighLatency { get { return Get("Popups/MatchmakingFriendHighLatency"); } }
            /// <summary>
            /// The Party terms go together in alphabetical order, as the whole list does. A new
            /// term placed by name lands next to its siblings.
            /// </summary>
            public static string PartyAccepted { get { return Get("Popups/PartyAccepted"); } }
            public static string PartyAlreadyParty { get { return Get("Popups/PartyAlreadyParty"); } }
            public static string PartyCantInviteMatchmaking { get { return Get("Popups/PartyCantInviteMatchmaking"); } }
            public static string PartyDisbanded { get { return Get("Popups/PartyDisbanded"); } }
            public static string PartyEnteringFriend { get { return Get("Popups/PartyEnteringFriend"); } }
            public static string PartyFriendAlreadyParty { get { return Get("Popups/PartyFriendAlreadyParty"); } }
            public static string PartyFriendOffline { get { return Get("Popups/PartyFriendOffline"); } }
            public static string PartyFull { get { return Get("Popups/PartyFull"); } }
            public static string PartyInvite { get { return Get("Popups/PartyInvite"); } }
            public static string PartyInviteSent { get { return Get("Popups/PartyInviteSent"); } }
            public static string PartyLeaderInvite { get { return Get("Popups/PartyLeaderInvite"); } }
            public static string PartyLeft { get { return Get("Popups/PartyLeft"); } }
            public static string PartyLeftYou { get { return Get("Popups/PartyLeftYou"); } }
            public static string PartyRejected { get { return Get("Popups/PartyRejected"); } }
            public static string StartingMatchmaking { get { return Get("Popups/StartingMatchmaking"); } }
            /// <summary>
            /// TryReconect and UnknowError are spelled the same way in the property name and in the
            /// term. Changing the spelling of one alone leaves the other as it is. Editing only the
            /// literal reads a different term.
            /// </summary>
            public static string TryReconect { get { return Get("Popups/TryReconect"); } }
            public static string UnknowError { get { return Get("Popups/UnknowError"); } }
            public static string YouHaveDisconnected { get { return Get("Popups/YouHaveDisconnected"); } }
        }

        /// <summary>
        /// UIButtons holds button and loading labels. GeneralAccept and GeneralCancel are the
        /// generic confirm and cancel captions.
        /// </summary>
        public static class UIButtons
        {
            public static string GeneralAccept { get { return Get("UIButtons/GeneralAccept"); } }
            public static string GeneralCancel { get { return Get("UIButtons/GeneralCancel"); } }
            public static string GeneralTeamRevenge { get { return Get("UIButtons/GeneralTeamRevenge"); } }
            public static string GeneralTeamSalvation { get { return Get("UIButtons/GeneralTeamSalvation"); } }
            /// <summary>
            /// Loading and LoadingResources are two separate terms, so the two loading captions can
            /// differ in each language.
            /// </summary>
            public static string Loading { get { return Get("UIButtons/Loading"); } }
            public static string LoadingResources { get { return Get("UIButtons/LoadingResources"); } }
        }
    }
}
