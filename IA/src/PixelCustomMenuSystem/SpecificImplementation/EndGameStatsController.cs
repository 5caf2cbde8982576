/*
 * Fills the end-of-match stats window with the win or loss heading for each team, the visible
 * player panels and buttons, each player's profile, score figures and chosen talents, and the
 * rematch list. AssignValues is the entry point and fixes the order: InitScreen stores the game
 * settings and sizes the score array that the profile and stats steps then rely on. Profile and
 * rematch entries are placed by player number from the hero selections, while stats and talent
 * rows are placed by position in the match's player list. ChangeRematchStatus updates one rematch
 * entry after the window is filled.
 */
using PixelCustomMenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class EndGameStatsController : GenericWindowController
    {
        [SerializeField] private TalentData _talentData;
        [SerializeField] private ProfileInfoScriptable profileInfoContainer;
        [SerializeField] private PlatformInfoScriptable platformInfo;

        /// <summary>
        /// In a one-versus-one match panels 1 and 3 are hidden, so only panels 0 and 2 are shown.
        /// </summary>
        [SerializeField] private GameObject[] playerPanels;

        /// <summary>
        /// The profile arrays are indexed by player number minus one plus the team offset computed
        /// in SetPlayerProfileInfo.
        /// </summary>
        [SerializeField] private TextMeshProUGUI[] _playerUserName;
        [SerializeField] private Image[] _playerAvatars;
        [SerializeField] private Image[] _playerFrames;
        [SerializeField] private Image[] playerPlatforms;
        [SerializeField] private TextMeshProUGUI[] _playerExp;

        /// <summary>
        /// Each stats row needs six text fields, filled in the order SetStats writes them.
        /// </summary>
        [SerializeField] private TextMeshProUGUI[] player1Stats;
        [SerializeField] private TextMeshProUGUI[] player2Stats;
        [SerializeField] private TextMeshProUGUI[] player3Stats;
        [SerializeField] private TextMeshProUGUI[] player4Stats;



        [SerializeField] private Image[] player1Talents;
        [SerializeField] private Image[] player2Talents;
        [SerializeField] private Image[] player3Talents;
        [SerializeField] private Image[] player4Talents;
        [SerializeField] private Sprite _missingTalentSprite;


        /// <summary>
        /// Exactly one of these two button groups is active, depending on whether the game type is
        /// Offline.
        /// </summary>
        [SerializeField] private GameObject[] offlineBtns;
        [SerializeField] private GameObject[] onlineBtns;

        /// <summary>
        /// Headings for the top team (team 1) and the bottom team (team 2).
        /// </summary>
        [SerializeField] private TextMeshProUGUI _topTeamText;
        [SerializeField] private TextMeshProUGUI _botTeamText;

        /// <summary>
        /// Sized to the player count by InitScreen and filled by SetStats at the index it is given.
        /// </summary>
        private ScoreManager.ScorePlayer[] playersData;

        /// <summary>
        /// The rematch entries, names and status images are parallel arrays that share the same
        /// 0-based slot per player.
        /// </summary>
        [SerializeField] private GameObject[] _playerRematchReferences;

        [SerializeField] private TextMeshProUGUI[] _playerRematchNames;

        [SerializeField] private Image[] _playerRematchStatus;
        [SerializeField] private Sprite _playerWantRematch;
        [SerializeField] private Sprite _playerNotAnswered;
        [SerializeField] private Sprite _playerLeft;

        private GameSettings _gameSettings;
        private HeroCharacter[] heroCharacters;


        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);
        }

        /// <summary>
        /// heroCharacters ends up as the match's player list, whose order decides which hero fills
        /// which stats and talent row. InitScreen runs first because the later steps read
        /// _gameSettings and write into playersData, both of which it sets up.
        /// </summary>
        public void AssignValues(GameSettings gameSettings, GameNetworkManager GameNetworkManager, int teamWinner)
        {
            heroCharacters = new HeroCharacter[GameNetworkManager.CurrentGlobalSelection.numberOfPlayers];
            heroCharacters = Match.Instance.GetAllPlayers();
            InitScreen(gameSettings, GameNetworkManager, teamWinner);

            SetPlayerProfileInfo(GameNetworkManager);
            SetAllPlayerStats(GameNetworkManager);
            SetAllPlayerTalents();
        }

        void InitScreen(GameSettings gameSettings, GameNetworkManager GameNetworkManager, int teamWinner)
        {
            _gameSettings = gameSettings;

            // A heading reads victory only when teamWinner names its team, 1 for the top and 2 for
            // the bottom; any other value shows defeat on both.
            _topTeamText.text = (teamWinner == 1) ? I2.Loc.ScriptLocalization.Gameplay.RewardsVictory : I2.Loc.ScriptLocalization.Gameplay.RewardsDefeat;
            _botTeamText.text = (teamWinner == 2) ? I2.Loc.ScriptLocalization.Gameplay.RewardsVictory : I2.Loc.ScriptLocalization.Gameplay.RewardsDefeat;


            for (int i = 0; i < playerPanels.Length; i++)
            {
                // When the player count equals OneVsOne, panels 1 and 3 are turned off and the
                // loop skips to the next panel.
                if (GameNetworkManager.CurrentGlobalSelection.numberOfPlayers == global::Settings.GameNetwork.PlayerNumber.OneVsOne && (i == 1 || i == 3))
                {
                    playerPanels[i].SetActive(false);
                    continue;
                }
                playerPanels[i].SetActive(true);
            }

            playersData = new ScoreManager.ScorePlayer[GameNetworkManager.CurrentGlobalSelection.numberOfPlayers];

            // Offline games show only the offline buttons; every other game type shows the online
            // ones.
            if (_gameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Offline)
            {
                foreach (var btn in onlineBtns)
                {
                    btn.SetActive(false);
                }
                foreach (var btn in offlineBtns)
                {
                    btn.SetActive(true);
                }
            }
            else
            {
                foreach (var btn in onlineBtns)
                {
                    btn.SetActive(true);
                }
                foreach (var btn in offlineBtns)
                {
                    btn.SetActive(false);
                }
                // Opciones de rematch
                if (gameSettings.MatchSettings.CurrentGameType != Match.Settings.GameType.OnlineRanked)
                {
                    // Only online games that are not OnlineRanked get the rematch list; in ranked
                    // games its entries are not touched here.
                    InitRematchPanel(GameNetworkManager);
                }
            }
        }

        void SetAllPlayerStats(GameNetworkManager GameNetworkManager)
        {
            // In single mode only the first two heroes are read, into the player1 and player3
            // rows; otherwise four heroes are read, so the player list must hold at least four
            // entries.
            if (_gameSettings.GameNetworkSettings.singleMode)
            {
                SetStats(0, heroCharacters[0], player1Stats);
                SetStats(1, heroCharacters[1], player3Stats);
            }
            else
            {
                SetStats(0, heroCharacters[0], player1Stats);
                SetStats(1, heroCharacters[1], player2Stats);
                SetStats(2, heroCharacters[2], player3Stats);
                SetStats(3, heroCharacters[3], player4Stats);
            }
        }

        void SetStats(int playerIndex, HeroCharacter currentHero, TextMeshProUGUI[] playerStats)
        {

            // The score is looked up by the hero's own player number, not by playerIndex, and
            // cached in playersData at playerIndex.
            playersData[playerIndex] = ScoreManager.Instance.GetPlayerScore(currentHero.GetPlayerNumber());

            playerStats[0].text = playersData[playerIndex].totalScore.ToString();
            playerStats[1].text = playersData[playerIndex].damage.ToString();
            playerStats[2].text = playersData[playerIndex].assist.ToString();
            // Normal and epic stop balls are summed into one figure; for example, 3 normal and 2
            // epic show as 5.
            float allyStopBall = playersData[playerIndex].stopBall + playersData[playerIndex].epicStopBall;

            playerStats[3].text = allyStopBall.ToString();
            // The combo uses the custom format "0", so it shows no decimal places.
            playerStats[4].text = playersData[playerIndex].combo.ToString("0");
            playerStats[5].text = playersData[playerIndex].objetivoArena.ToString();
        }

        /// <summary>
        /// The talent rows follow the stats rows: in single mode the two heroes fill the player1
        /// and player3 rows.
        /// </summary>
        void SetAllPlayerTalents()
        {
            if (_gameSettings.GameNetworkSettings.singleMode)
            {
                SetTalents(heroCharacters[0], player1Talents);
                SetTalents(heroCharacters[1], player3Talents);
            }
            else
            {
                SetTalents(heroCharacters[0], player1Talents);
                SetTalents(heroCharacters[1], player2Talents);
                SetTalents(heroCharacters[2], player3Talents);
                SetTalents(heroCharacters[3], player4Talents);
            }
        }

        /// <summary>
        /// Slots: 0 basic offensive, 1 basic defensive, 2 ultimate offensive, 3 ultimate defensive,
        /// 4 special, so currentPlayer needs five images. Build 1 picks the build-1 talent and build
        /// 2 the build-2 one. If both are set, build 1 wins. If neither is set, the missing-talent
        /// sprite is used.
        /// </summary>
        void SetTalents(HeroCharacter currentHero, Image[] currentPlayer)
        {
            // OFF 1
            Sprite currentSprite = null;
            // currentSprite is reused for all five slots; every branch assigns it before its
            // SetTalentSprite call, so no slot keeps the previous slot's sprite.
            if(currentHero.talentManager.build1BasicOffensive || currentHero.talentManager.build2BasicOffensive)
            {
                TalentData.TalentName talentName = (currentHero.talentManager.build1BasicOffensive) ? TalentData.TalentName.OffensiveBasic1 : TalentData.TalentName.OffensiveBasic2;
                // Sprites are looked up by the hero's character name plus the talent name, so each
                // hero has its own set of talent icons.
                currentSprite = _talentData.GetTalentSprite(currentHero.GetCharacterName(), talentName);
            }
            else
            {
                currentSprite = _missingTalentSprite;
            }
            SetTalentSprite(currentPlayer[0], currentSprite);


            // DEF 1
            if(currentHero.talentManager.build1BasicDefensive || currentHero.talentManager.build2BasicDefensive)
            {
                TalentData.TalentName talentName = (currentHero.talentManager.build1BasicDefensive) ? TalentData.TalentName.DefensiveBasic1 : TalentData.TalentName.DefensiveBasic2;
                currentSprite = _talentData.GetTalentSprite(currentHero.GetCharacterName(), talentName);
            }
            else
            {
                currentSprite = _missingTalentSprite;
            }
            SetTalentSprite(currentPlayer[1], currentSprite);

            // OFF 2
            if (currentHero.talentManager.build1UltimateOffensive || currentHero.talentManager.build2UltimateOffensive)
            {
                TalentData.TalentName talentName = (currentHero.talentManager.build1UltimateOffensive) ? TalentData.TalentName.OffensiveUltimate1 : TalentData.TalentName.OffensiveUltimate2;
                currentSprite = _talentData.GetTalentSprite(currentHero.GetCharacterName(), talentName);
            }
            else
            {
                currentSprite = _missingTalentSprite;
            }
            SetTalentSprite(currentPlayer[2], currentSprite);

            // DEF 2
            if(currentHero.talentManager.build1UltimateDefensive || currentHero.talentManager.build2UltimateDefensive)
            {
                TalentData.TalentName talentName = (currentHero.talentManager.build1UltimateDefensive) ? TalentData.TalentName.DefensiveUltimate1 : TalentData.TalentName.DefensiveUltimate2;
                currentSprite = _talentData.GetTalentSprite(currentHero.GetCharacterName(), talentName);
            }
            else
            {
                currentSprite = _missingTalentSprite;
            }
            SetTalentSprite(currentPlayer[3], currentSprite);

            // GEN
            if(currentHero.talentManager.build1Special || currentHero.talentManager.build2Special)
            {
                TalentData.TalentName talentName = (currentHero.talentManager.build1Special) ? TalentData.TalentName.Special1 : TalentData.TalentName.Special2;
                currentSprite = _talentData.GetTalentSprite(currentHero.GetCharacterName(), talentName);
            }
            else
            {
                currentSprite = _missingTalentSprite;
            }
            SetTalentSprite(currentPlayer[4], currentSprite);

        }

        void SetTalentSprite(Image talentImageRef, Sprite talentSprite)
        {
            talentImageRef.sprite = talentSprite;
        }
        void SetPlayerProfileInfo(GameNetworkManager gameNetworkManager)
        {
            // Outside one-versus-one every profile slot is shifted by two. With four players,
            // player number 1 lands in slot 2 and player number 4 in slot 5, so these arrays need
            // at least six entries. In one-versus-one, player numbers 1 and 2 land in slots 0 and
            // 1.
            int teamOffset = (gameNetworkManager.CurrentGlobalSelection.numberOfPlayers != global::Settings.GameNetwork.PlayerNumber.OneVsOne) ? 2 : 0;

            for (int i = 0; i < gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
            {
                int playerNumber = gameNetworkManager.CurrentHeroSelections[i].playerNumber - 1;
                _playerUserName[playerNumber + teamOffset].text = SaveData.GetCleanUserName(gameNetworkManager.CurrentHeroSelections[i].playerName);
                _playerExp[playerNumber + teamOffset].text = gameNetworkManager.CurrentHeroSelections[i].playerExp;
                // The avatar and frame indices from the player's profile data are used directly as
                // indices into the shared sprite lists.
                _playerAvatars[playerNumber + teamOffset].sprite = profileInfoContainer.AvatarSprites[gameNetworkManager.CurrentHeroSelections[i].profileData.AvatarSelected];
                _playerFrames[playerNumber + teamOffset].sprite = profileInfoContainer.FrameSprites[gameNetworkManager.CurrentHeroSelections[i].profileData.FrameSelected];

                if (_gameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Offline)
                {
                    // Offline games hide the platform icon's parent object; the sprite below is
                    // still assigned.
                    playerPlatforms[playerNumber + teamOffset].transform.parent.gameObject.SetActive(false);
                }

                playerPlatforms[playerNumber + teamOffset].sprite = platformInfo.platformSprites[gameNetworkManager.CurrentHeroSelections[i].platform];
            }
        }

        /// <summary>
        /// player is the 0-based slot (player number - 1); a player who left shows the left sprite.
        /// </summary>
        public void ChangeRematchStatus(int player, int statusType)
        {
            _playerRematchStatus[player].sprite = _playerLeft;
        }

        /// <summary>
        /// One rematch entry per player of the match, by player number, with its name and no answer
        /// yet; the entries of absent players are hidden.
        /// </summary>
        void InitRematchPanel(GameNetworkManager GameNetworkManager)
        {
            for (int i = 0; i < _playerRematchReferences.Length; i++)
            {
                _playerRematchReferences[i].SetActive(i < GameNetworkManager.CurrentGlobalSelection.numberOfPlayers);
            }

            for (int i = 0; i < GameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
            {
                int playerNumber = GameNetworkManager.CurrentHeroSelections[i].playerNumber - 1;
                // Visibility above goes by loop position while names and status go by player
                // number minus one, so with two players only player numbers 1 and 2 land in
                // visible entries.
                _playerRematchNames[playerNumber].text = SaveData.GetCleanUserName(GameNetworkManager.CurrentHeroSelections[i].playerName);
                _playerRematchStatus[playerNumber].sprite = _playerNotAnswered;
            }
        }
    }
}
