/*
 * Runs the shared menu HUD: player name, currency, experience bar and level, avatar and frame,
 * build version, connection status, the matchmaking search panel, the match-found panel and friend
 * alerts. Show fills every display once and then binds handlers to game, window and button events
 * through EventActionListHelper, so later changes arrive as events rather than polling. Three
 * server events are plain C# events, so Show adds them and Hide removes them by hand. Matchmaking
 * handlers switch between the search panel and the friend button, and OnMatchFoundLeave undoes the
 * match-found step and resets the matchmaking state to None.
 */
using System.Collections;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCustomMenuSystem 
{
    public class CommonElementsWindow : GenericWindowController 
    {
        [SerializeField, Range(1, 4)] private int Player = 1;

        [SerializeField] private UIManager     menuUIManager;
        [SerializeField] private GameObject[]  persisentElements;
        [SerializeField] private GameObject    searchGamePanelGameObject;
        [SerializeField] private GameObject    cancelMatchmakingButtonGameObject;
        [SerializeField] private GenericWindowController socialPanelWindow;

        [SerializeField] private GameObject[] connectionPanels;
        [SerializeField] private GameObject openFriendPanelButtonGo;
        [SerializeField] private VisualElementController openSocialPanelBtn;
        [SerializeField] private VisualElementController cancelMatchmakingBtn;
        [SerializeField] private GameObject friendInvitationGameObject;
        [SerializeField] private MatchFoundPanel matchFoundPanel;
        [SerializeField] private TMPro.TextMeshProUGUI userNameText;
        [SerializeField] private TMPro.TextMeshProUGUI goldCounter;
        [SerializeField] private TMPro.TextMeshProUGUI diamondCounter;

        /// <summary>
        /// Keys into SaveDataManager.Data.VirtualCurrency (or a synced SaveData). A missing key
        /// shows as 0 rather than throwing.
        /// </summary>
        private const string goldID = "GO";
        private const string diamondID = "DI";

        private Vector3 diamondsOrigin;
        private int     diamondsRealAmount;

        private Vector3 coinsOrigin;
        private int     coinsRealAmount;

        [SerializeField] private Image experienceBar;
        [SerializeField] private TMPro.TextMeshProUGUI experiencePercentage;
        [SerializeField] private TMPro.TextMeshProUGUI levelText;

        [SerializeField] private Image        avatar;
        [SerializeField] private Image        frame;
        [SerializeField] private ProfileInfoScriptable profileData;

        [SerializeField] TMPro.TextMeshProUGUI versionText;
        [SerializeField] ScriptableVersionInfo versionInfo;

        private UnityEngine.Events.UnityAction<object> updateUserMarksAction;
        private UnityEngine.Events.UnityAction<object> onPlayFabSync;
        private UnityEngine.Events.UnityAction<object> onStartCharacterSelection;

        /// <summary>
        /// base.Show runs first, then every subscription is added to subscribedEvents or
        /// subscribedEventsWithParameter.
        /// </summary>
        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            versionText.text = "/ " + versionInfo.GetVersion();

            EventActionListHelper.AddAndBindToAction(subscribedEvents, ShowFriendPanel, openSocialPanelBtn.onPressEvent);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, DisableConnectingPanel, GameAction.onConnectedToMaster);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, EnableConnectingPanel, GameAction.onNotConnectedToPhoton);

            EventActionListHelper.AddAndBindToAction(subscribedEvents, EnableMatchFoundPanel, GameAction.onMatchFoundOnMenu);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, MatchmakingStarted, GameAction.onMatchmakingStarted);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, MatchmakingCanceled, GameAction.onMatchmakingCanceled);
            // The cancel button calls MatchmakingManager.CancelMatchmaking directly. This window's
            // own panel reset is left to MatchmakingCanceled, bound to onMatchmakingCanceled
            // above.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, GameNetworkManager.Instance.MatchmakingManager.CancelMatchmaking, cancelMatchmakingBtn.onPressEvent);
            // Events with a parameter take UnityAction<object>, so each handler is wrapped once
            // and the wrapper kept in a field.
            updateUserMarksAction = new UnityEngine.Events.UnityAction<object>(UpdateUserMarks);
            EventActionListHelper.AddAndBindToAction(subscribedEventsWithParameter, new UnityEngine.Events.UnityAction<object>[1] { updateUserMarksAction }, new UnityEngine.Events.UnityEvent<object>[1] { GameAction.onUpdatePlayerMarks });
            onPlayFabSync = new UnityEngine.Events.UnityAction<object>(OnPlayfabSync);
            EventActionListHelper.AddAndBindToAction(subscribedEventsWithParameter, new UnityEngine.Events.UnityAction<object>[1] { onPlayFabSync }, new UnityEngine.Events.UnityEvent<object>[1] { GameAction.onPlayfabSync });
            onStartCharacterSelection = new UnityEngine.Events.UnityAction<object>(OnStartCharSelectOnline);
            EventActionListHelper.AddAndBindToAction(subscribedEventsWithParameter, new UnityEngine.Events.UnityAction<object>[1] { onStartCharacterSelection }, new UnityEngine.Events.UnityEvent<object>[1] { GameAction.onStartCharacterSelection });

            // The search panel and friend invitation start hidden on every Show, whatever state
            // the window was left in.
            searchGamePanelGameObject.SetActive(false);
            friendInvitationGameObject.SetActive(false);

            // Called once now so the images are correct immediately, then bound to
            // onChangeAvatarOrFrame for later changes.
            RefreshAvatarAndFrame();
            EventActionListHelper.AddAndBindToAction(subscribedEvents, RefreshAvatarAndFrame, WindowAction.onChangeAvatarOrFrame);

            InitializeUserPanel();

            EventActionListHelper.AddAndBindToAction(subscribedEvents, EnablePersistentElements, GameAction.onEnablePersistentElements);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, DisablePersistentElements, GameAction.onDisablePersistentElements);
            EventActionListHelper.AddAndBindToAction(subscribedEvents, OnMatchFoundLeave, GameAction.onMatchFoundLeave);

            // Hovering the social button reapplies the "MusicVolume" preference.
            // PlayerPrefs.GetFloat returns 0 when that key was never saved.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, RestoreMusic, openSocialPanelBtn.onHoverEvent);

            // These are plain C# events, not tracked in the subscribed lists, so Hide must remove
            // each one with -=.
            SaveDataManager.Server.OnSyncSuccessEvent += OnSync;
            SaveDataManager.Server.OnNewFriendsRequest += OnFriendRequest;
            SaveDataManager.Server.OnNewFriendsAccepted += OnFriendAccepted;

            // The connect and disconnect events may have fired before this window subscribed, so
            // the panel is set from PhotonNetwork.connected at show time.
            if (PhotonNetwork.connected)
            {
                DisableConnectingPanel();
            }
            else 
            {
                EnableConnectingPanel();
            }
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);

            // Mirrors the three += in Show. OnDestroy also calls Hide, so the handlers come off
            // when the object is destroyed.
            SaveDataManager.Server.OnSyncSuccessEvent -= OnSync; 
            SaveDataManager.Server.OnNewFriendsRequest -= OnFriendRequest;
            SaveDataManager.Server.OnNewFriendsAccepted -= OnFriendAccepted;
        }

        private void RestoreMusic()
        {
            SoundManager.Instance.ChangeMusicVolume(PlayerPrefs.GetFloat("MusicVolume"));
        }

        private void OnSync()
        {
            RefreshCurrency();
        }

        /// <summary>
        /// Shows one 3-second alert per name, replacing "[name]" in the localized text with the
        /// cleaned user name. An empty array shows nothing.
        /// </summary>
        private void OnFriendRequest(string[] friendsToRefresh) 
        {
            foreach (string friend in friendsToRefresh) 
            {
                UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.FriendRequest.Replace("[name]", SaveData.GetCleanUserName(friend)), 3.0f));
            }
        }

        private void OnFriendAccepted(string[] friendsToRefresh)
        {
            foreach (string friend in friendsToRefresh)
            {
                UnityEventHelper.InvokeIfNotNull(GameAction.onEnableAlertPopup, new PopupManager.AlertInfo(ScriptLocalization.Popups.FriendAccepted.Replace("[name]", SaveData.GetCleanUserName(friend)), 3.0f));
            }
        }

        /// <summary>
        /// Leaves the Photon room, closes the match-found panel and stops the character-select
        /// coroutine. Resetting the state to None makes EnablePersistentElements and
        /// ShowFriendPanel stop treating the player as searching. Finally it restores the friend
        /// button and asks the play window to refresh.
        /// </summary>
        private void OnMatchFoundLeave()
        {
            PhotonNetwork.LeaveRoom();
            HideMatchFoundPanel();
            MatchNetwork.Instance.StopStartCharSelectCoroutine();
            GameNetworkManager.Instance.MatchmakingManager.CurrentMatchmakingState = MatchmakingManager.PlayerMatchmakingState.None;
            searchGamePanelGameObject.SetActive(false);
            openFriendPanelButtonGo.SetActive(true);
            UnityEventHelper.InvokeIfNotNull(GameAction.onRefreshPlayWindow);
        }

        /// <summary>
        /// Fills name, currency and experience from SaveDataManager.Data. Only currency is
        /// refreshed again later, through OnSync.
        /// </summary>
        private void InitializeUserPanel()
        {
            RefreshUsername();
            RefreshCurrency();
            RefreshExperience();
        }

        private void OnDestroy() 
        {
            Hide(true);
        }

        #region Show/Hide persistent elements
        /// <summary>
        /// Needs at least three entries. The fourth, used only while the state is Searching, must
        /// exist whenever that is true, or indexing [3] throws.
        /// </summary>
        private void EnablePersistentElements()
        {
            persisentElements[0].SetActive(true);
            persisentElements[1].SetActive(true);
            persisentElements[2].SetActive(true);
            if (GameNetworkManager.Instance.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching)
            {
                persisentElements[3].SetActive(true);
            }
        }

        /// <summary>
        /// Unlike enabling, this hides every entry in the array, whatever its length.
        /// </summary>
        private void DisablePersistentElements()
        {
            foreach (GameObject element in persisentElements) 
            {
                element.SetActive(false);
            }
        }
        #endregion

        #region Refreshing
        private void RefreshUsername()
        {
            userNameText.text = SaveDataManager.Data.GetCleanUserName();
        }

        /// <summary>
        /// Reads gold and diamond amounts from the current save data and writes them as plain
        /// integers; for example, no "DI" key displays "0". The counters' local positions are
        /// stored alongside.
        /// </summary>
        private void RefreshCurrency()
        {
            coinsOrigin = goldCounter.transform.localPosition;
            coinsRealAmount = SaveDataManager.Data.VirtualCurrency.ContainsKey(goldID) ? SaveDataManager.Data.VirtualCurrency[goldID] : 0;
            diamondsOrigin = diamondCounter.transform.localPosition;
            diamondsRealAmount = SaveDataManager.Data.VirtualCurrency.ContainsKey(diamondID) ? SaveDataManager.Data.VirtualCurrency[diamondID] : 0;

            goldCounter.text = (coinsRealAmount).ToString();
            diamondCounter.text = (diamondsRealAmount).ToString();
        }
        #endregion

        #region Button/Canvaselements callbacks
        /// <summary>
        /// Converts the event payload with ObjectHelper.TransformToType and calls the SaveData
        /// overload.
        /// </summary>
        private void OnPlayfabSync(object data)
        {
            OnPlayfabSync(ObjectHelper.TransformToType<SaveData>(data));
        }

        private void OnPlayfabSync(SaveData data)
        {
            int newCoins = data.VirtualCurrency.ContainsKey(goldID) ? data.VirtualCurrency[goldID] : 0;
            int newDiamonds = data.VirtualCurrency.ContainsKey(diamondID) ? data.VirtualCurrency[diamondID] : 0;
        }

        private void DestroyCoinsText(TMPro.TextMeshProUGUI _coins)
        {
            Destroy(_coins.gameObject);
        }

        /// <summary>
        /// Level, experience to the next level and the fraction within the current level all come
        /// from SaveDataManager helpers given the player's total experience.
        /// </summary>
        private void RefreshExperience()
        {
            SaveData data = SaveDataManager.Data;

            int[] _experiencePerLevel = SaveDataManager.Data.AcumulativeExperience;

            int level = 0;
            int toNextLevel = 0;

            int myExperience = data.PlayerExperience;
            level = SaveDataManager.GetLevel(myExperience);
            toNextLevel = SaveDataManager.GetExperienceToNextLevel(myExperience);
            float percentage = SaveDataManager.GetPercentageCurrentLevel(myExperience, toNextLevel);

            // The bar is reset to 0 and then tweened with DOTween to the fraction over 2 seconds
            // after a 0.5-second delay, so it animates on every refresh.
            if (experienceBar != null)
            {
                experienceBar.fillAmount = 0;
                experienceBar.DOFillAmount(percentage, 2f).SetDelay(0.5f);
            }

            // The percentage is truncated, not rounded: 0.876 becomes 87%.
            if (experiencePercentage != null)
            {
                string valueText = ((int)(percentage * 100)).ToString() + '%';
                experiencePercentage.text = valueText;
            }

            // Each display is null-checked, so any of the three may be left unassigned in the
            // inspector.
            if (levelText != null)
            {
                levelText.text = level.ToString();
            }
        }


        private void RefreshAvatarAndFrame()
        {
            // The saved avatar and frame indices index the sprite arrays directly and must be
            // within their lengths.
            avatar.sprite = profileData.AvatarSprites[SaveDataManager.Data.ProfileInfo.AvatarSelected];
            frame.sprite = profileData.FrameSprites[SaveDataManager.Data.ProfileInfo.FrameSelected];
        }
        private void ShowFriendPanel()
        {
            // Opens the social panel only once the tutorial has reached PlayMessages, with no
            // search running, in the MainMenu flow state, and only if it is not already open. The
            // tutorial check reads PlayerPrefs, which gives 0 when the key is absent.
            if (PlayerPrefs.GetInt("TutorialPhase") < (int)TutorialController.Phases.PlayMessages) return;
            if (GameNetworkManager.Instance.MatchmakingManager.CurrentMatchmakingState == MatchmakingManager.PlayerMatchmakingState.Searching) return;
            if (GameNetworkManager.Instance.FlowManager.currentFlowState != FlowManager.FlowState.MainMenu) return;
            if (socialPanelWindow.isActiveAndEnabled) return;
            menuUIManager.Show(socialPanelWindow);
        }
        #endregion

        #region Matchmaking
        private void EnableMatchFoundPanel()
        {
            // The search panel is hidden before the match-found panel opens with this window's
            // uiManager.
            searchGamePanelGameObject.SetActive(false);
            matchFoundPanel.Show(uiManager);
        }

        /// <summary>
        /// The payload is ignored; the start of character selection just closes the match-found
        /// panel.
        /// </summary>
        private void OnStartCharSelectOnline(object data)
        {
            HideMatchFoundPanel();
        }

        private void HideMatchFoundPanel()
        {
            matchFoundPanel.Hide(false);
        }

        private void UpdateUserMarks(object playerNumber)
        {
            // The payload is converted to an int player number and passed to the match-found
            // panel.
            UpdateUserMarks(ObjectHelper.TransformToType<int>(playerNumber));
        }

        private void UpdateUserMarks(int playerNumber)
        {
            matchFoundPanel.UpdateUserMark(playerNumber);
        }

        private void MatchmakingStarted()
        {
            searchGamePanelGameObject.SetActive(true);
            openFriendPanelButtonGo.SetActive(false);

            // The cancel button stays hidden while searching starts and appears 2.5 seconds later
            // through EnableCancelButtonWithDelay.
            cancelMatchmakingButtonGameObject.SetActive(false);
            StartCoroutine(EnableCancelButtonWithDelay());
        }

        private void MatchmakingCanceled() 
        {
            searchGamePanelGameObject.SetActive(false);
            openFriendPanelButtonGo.SetActive(true);
        }

        IEnumerator EnableCancelButtonWithDelay()
        {
            yield return new WaitForSeconds(2.5f);
            cancelMatchmakingButtonGameObject.SetActive(true);
        }
        #endregion

        #region Caching Connexion
        /// <summary>
        /// connectionPanels[0] is shown while connected and [1] while not, so the array needs at
        /// least two entries.
        /// </summary>
        private void DisableConnectingPanel()
        {
            connectionPanels[0].SetActive(true);
            connectionPanels[1].SetActive(false);
        }

        private void EnableConnectingPanel()
        {
            connectionPanels[1].SetActive(true);
            connectionPanels[0].SetActive(false);
        }
        #endregion
    }
}
