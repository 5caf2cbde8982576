/*
 * Sets up the main menu when the manager initializes: it starts menu music, connects to Photon,
 * clears the match type, applies the client disconnect timeout, shows the common window and turns
 * on dynamic ping and friends sync every 5. Character selection is opened through a global event.
 * The event's payload is converted to a float time and passed to the selection window before that
 * window is pushed onto the window stack.
 */
using UnityEngine;


namespace PixelCustomMenuSystem
{
    public class MenuUIManager : GenericUIManager
    {
        [SerializeField] private bool menuDevModeEnabled;
        [SerializeField] private GameObject networkManager;
        [SerializeField] private WindowController commonWindow;
        [SerializeField] private PixelCustomMenuSystem.SpecificImplementation.PlayCharacterSelectionWindow characterSelectionWindow;

        protected override void Init()
        {
            base.Init();

            SoundManager.Instance.PlayMusic(SoundManager.SoundType.MusicMenu, string.Empty);

            GameNetworkManager.Instance.ConnectToPhoton();
            GameNetworkManager.Instance.GameSettings.MatchSettings.CurrentGameType = Match.Settings.GameType.None;

            PhotonNetwork.networkingPeer.DisconnectTimeout = GameNetworkManager.Instance.GameSettings.GameNetworkSettings.clientDisconnectTimeoutMS;

            GameAction.onStartCharacterSelection.AddListener(OnShowCharacterSelection);

            commonWindow.Show(this);

            SyncClock.Instance.SetDynamicPing(true);

            SaveDataManager.Server.AutoSyncFriendsTime = 5;
        }

        private void OnShowCharacterSelection(object time)
        {
            OnShowCharacterSelectionOnline(ObjectHelper.TransformToType<float>(time));
        }


        private void OnDestroy()
        {
            // Removes the listener added in Init so the static event stops calling a destroyed
            // manager, then releases every binding kept in subscribedEvents.
            GameAction.onStartCharacterSelection.RemoveListener(OnShowCharacterSelection);
            subscribedEvents.UnsuscribeAndClear();
        }

        private void OnShowCharacterSelectionOnline(float time)
        {
            characterSelectionWindow.InitializeCharacterSelectionTime(time);
            Show(characterSelectionWindow);
        }
    }
}
