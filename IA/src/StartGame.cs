/*
 * Runs the startup scene. When online, it updates localization from its Google source, then logs
 * in to the save server. After a successful sync, it checks the stored version against this build
 * before asking for a user name and a server address. No connection, any login or sync error, or a
 * failed version check all end in LoadMenu, which sets a default name and loads MainMenu a second
 * later. Steps are chained through the server's events and through Invoke calls keyed by method
 * name, and the server handlers added in Start are removed in OnDestroy.
 */
using System;
using I2.Loc;
using Photon;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using PlayFab.Json;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;

public class StartGame : GenericUIManager
{
    [BoxGroup("Class Parameters", true, true), SerializeField, Space(10)]private TextMeshProUGUI messages;
    private GameObject messagesGameObject;
    [BoxGroup("Class Parameters", true, true), SerializeField, Space(10)]private WindowController usernamePanel;

    [BoxGroup("Class Parameters", true, true), SerializeField, Space(10)]private ServerPanelWindow serversWindow;
    [BoxGroup("Class Parameters", true, true), SerializeField, Space(10)]private ServerSettings serverSettings;
    
    private SaveDataServer server;

    protected override void Init()
    {
        GameSettings gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));

        PhotonNetwork.networkingPeer.DisconnectTimeout = gameSettings.GameNetworkSettings.clientDisconnectTimeoutMS;
        
        SoundManager.Instance.PlayMusic(SoundManager.SoundType.MusicMenu, string.Empty);

        // The name starts empty on each run. LoadMenu later falls back to "Player" if it is still
        // empty.
        SaveDataManager.Data.UserName = string.Empty;

        messagesGameObject = messages.gameObject;
        messagesGameObject.SetActive(false);

        server = SaveDataManager.Server;
    }

    private void Start()
    {
        ShowMessage(ScriptLocalization.Init.Syncing);

        GameNetworkManager.Instance.FlowManager.currentFlowState = FlowManager.FlowState.Init;
              
        server.OnSyncSuccessEvent += OnSync;
        server.OnSyncErrorEvent += Error;
        server.OnLoginErrorEvent += Error;

        // Without a connection, login is skipped and the menu loads after one second.
        if (WoRTools.CheckForInternetConnection())
        {
            LocalizationManager.UpdateSources();

            // With a localization source, login waits for that source's Google import to finish;
            // with none, login starts at once.
            if (LocalizationManager.Sources.Count > 0)
            {
                DownloadLocalization();
            }
            else
            {
                Login();
            }
        }
        else
        {
            Invoke(nameof(LoadMenu), 1f);
        }
    }

    private void OnDestroy()
    {
        server.OnSyncSuccessEvent -= OnSync;
        server.OnSyncErrorEvent -= Error;
        server.OnLoginErrorEvent -= Error;

        if (LocalizationManager.Sources.Count > 0)
        {
            LocalizationManager.Sources[0].Event_OnSourceUpdateFromGoogle -= DownloadLocalizationSuccess;
        }
    }

    private void ShowMessage(string text)
    {
        messages.text = text;
        messagesGameObject.SetActive(true);
    }

    private void HideMessage()
    {
        messages.text = string.Empty;
        messagesGameObject.SetActive(false);
    }

    private void DownloadLocalization()
    {
        ShowMessage(ScriptLocalization.UIButtons.LoadingResources);

        LocalizationManager.Sources[0].Event_OnSourceUpdateFromGoogle += DownloadLocalizationSuccess;
        LocalizationManager.Sources[0].Import_Google(true);
    }

    /// <summary>
    /// Login starts whatever the import result, even when errorMessage reports a failure.
    /// </summary>
    private void DownloadLocalizationSuccess(LanguageSource source, bool updatedInformation, string errorMessage)
    {
        Login();
    }

    private void Login()
    {
        ShowMessage(ScriptLocalization.Init.Logging);

        Invoke(nameof(DelayedLogin), 1);
    }

    private void DelayedLogin()
    {
        // If Login ran more than once, the first DelayedLogin cancels the pending ones, so the
        // server login starts only once.
        CancelInvoke(nameof(DelayedLogin));

        server.SetIsLoading(false);
        server.Login();
    }

    /// <summary>
    /// Sync errors and login errors both arrive here. The arguments are ignored and the menu loads
    /// after one second.
    /// </summary>
    private void Error(string errorCode, string message)
    {
        Invoke(nameof(LoadMenu), 1);
    }

    private void OnSync()
    {
        // Unsubscribing at once keeps a later sync from rerunning these checks. Removing the same
        // handler again in OnDestroy then has no effect.
        server.OnSyncSuccessEvent -= OnSync;
        
        // A playfabVersion of "-1" logs out and goes to the menu without a server choice.
        if (SaveDataManager.Data.playfabVersion == "-1")
        {
            SaveDataManager.Server.Logout();
            Invoke(nameof(LoadMenu), 1);
            return;
        }

        ScriptableVersionInfo versionInfo = Resources.Load("VersionInfo") as ScriptableVersionInfo;

        if (versionInfo == null)
        {
            Debug.LogError("versionInfo es null");
            SaveDataManager.Server.Logout();
            Invoke(nameof(LoadMenu), 1);
            return;
        }

        if (!versionInfo.IsLocalVersionUpdated(SaveDataManager.Data.playfabVersion, false))
        {
            SaveDataManager.Server.Logout();
            Invoke(nameof(LoadMenu), 1);
            return;
        }

        // Each redirect entry holds a version string and a port. The first entry, in enumeration
        // order, that passes IsLocalVersionUpdated with true sets ServerPort. int.Parse throws if
        // the port text is not numeric.
        bool searchedVersionFinded = false;

        foreach (var elem in SaveDataManager.Data.redirectVersions)
        {
            if (versionInfo.IsLocalVersionUpdated(elem.Value["Version"], true))
            {
                serverSettings.ServerPort = int.Parse(elem.Value["Port"]);
                searchedVersionFinded = true;
                break;
            }
        }

        if (searchedVersionFinded)
        {
            CheckName();
        }
        else
        {
            Debug.LogError("La versión para redirección de puerto no se encuentra en playfab. Y la versión de cliente es superior a la de playfab. Entrando Offline");
            SaveDataManager.Server.Logout();
            Invoke(nameof(LoadMenu), 1);
        }
    }

    public void SelectServer()
    {
        usernamePanel.Hide(false);

        HideMessage();
        serversWindow.Show(this);
    }

    public void SetServer(string ip)
    {
        serverSettings.ServerAddress = ip;
        
        serversWindow.Hide(false);

        // In the InitReduced scene, DelayedDisconnect runs after 30 seconds; in any other scene,
        // the menu loads straight away.
        if (SceneManager.GetActiveScene().name == "InitReduced")
        {
            ShowMessage(ScriptLocalization.UIButtons.Loading);
            Invoke(nameof(DelayedDisconnect), 30);
        }
        else
        {
            LoadMenu();
        }
    }

    /// <summary>
    /// Copies the saved name into each Photon name field, reconnects Photon using its settings,
    /// then loads the menu.
    /// </summary>
    private void DelayedDisconnect()
    {
        PhotonNetwork.playerName = SaveDataManager.Data.UserName;
        PhotonNetwork.player.NickName = SaveDataManager.Data.UserName;

        PhotonNetwork.networkingPeer.PlayerName = SaveDataManager.Data.UserName;
        PhotonNetwork.Disconnect();
        PhotonNetwork.ConnectUsingSettings("v1.0");

        LoadMenu();
    }

    private void LoadMenu()
    {
        // Cancels any other pending LoadMenu, so error paths that each scheduled one still load
        // the menu only once.
        CancelInvoke(nameof(LoadMenu));

        ShowMessage(ScriptLocalization.UIButtons.Loading);

        if (String.IsNullOrEmpty(SaveDataManager.Data.UserName))
        {
            SaveDataManager.Data.UserName = "Player";
        }

        // MainMenu loads one second after the loading message appears.
        Invoke(nameof(LoadMenuDelay), 1);
    }

    private void LoadMenuDelay()
    {
        CancelInvoke(nameof(LoadMenuDelay));	
        SceneManager.LoadScene("MainMenu");
    }

    private void CheckName()
    {
        // With no name, the name panel is shown and this flow stops here.
        if (string.IsNullOrEmpty(SaveDataManager.Data.UserName))
        {
            usernamePanel.Show(this);
            HideMessage();
            return;
        }

        // if not contains tag
        if (!SaveDataManager.Data.UserName.Contains(SaveData.PCTAG))
        {
            // A name without SaveData.PCTAG is sent to the server first. The server choice opens
            // only if that change succeeds.
            server.ChangeNickName(SaveDataManager.Data.UserName, ChangeNickNameCallback);
            return;
        }

        SelectServer();
    }

    private void ChangeNickNameCallback(PlayFabCallback<ChangeNickNameCallbackData> callback)
    {
        if (callback.isSuccess)
        {
            SelectServer();
        }
        else
        {
            // On failure the error is logged and the menu loads after 1 s without a server choice.
            Debug.LogError(PlayFabSimpleJson.SerializeObject(callback.error.ErrorDetails));
            Invoke(nameof(LoadMenu), 1);
        }
    }
}
