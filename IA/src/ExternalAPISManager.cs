using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Steamworks;
using Sony.NP.Messages;
using Sony.NP;

public class ExternalAPISManager : MonoBehaviour
{
    #region STEAM
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;

    private bool s_EverInialized = false;
    private bool m_bInitialized = false;
    SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

    private CGameID m_GameID;

    public enum DLCS
    {
        GODSKINS,
        OST
    }

    public enum Achievement
    {
        GANA_PRIMERA_PARTIDA,
        REALIZA_PERFECT,
        PARTIDA_4_LOCAL,
        GANAR_2_MINUTOS,
        GANAR_1_MINUTO,
        PRIMER_COMBO_TRIPLE,
        COMBOS_TRIPLES_SEGUIDOS,
        COMBOS_SEGUIDOS,
        RESPONDE_COMBO_TRIPLE,
        RACHA_MAXIMA,
        GANA_CON_DESVENTAJA,
        DERROTA_MISMO_PERSONAJE,
        DERROTA_MISMA_PAREJA,
        GANA_A_POCOS_PUNTOS,
        PIERDE_QUITANDOTE_PUNTOS,
        GANA_SIN_ENERGIA,
        GANA_HACIENDO_TODA_VIDA,
        PARADAS_EPICAS,
        ASISTENCIAS,
        GANA_MVP,
        PUNTOS_EN_PARTIDA
    }

    #endregion

    #region PSVITA
    public delegate void Response(int param);
    public event Response OnPS4Response;
    Coroutine ps4CallOnlineRoutine = null;
    #endregion

    public static ExternalAPISManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject newObj = new GameObject();
                instance = newObj.AddComponent<ExternalAPISManager>();
                instance.name = "ExternalAPISManager";
            }
            return instance;
        }
    }
    private static ExternalAPISManager instance;

    bool multiplayerState = false;
    bool showPSPlusWindow = false;
    bool NpCheckResult = false;
    int NpCheckCount = 0;

    private void Awake()
    {
        if(ExternalAPISManager.instance != null && ExternalAPISManager.instance != this)
        {
            GameObject.DestroyObject(this.gameObject);
            return;
        } 
        ExternalAPISManager.instance = this;
        DontDestroyOnLoad(this);

        Init();

    }

    private void Init()
    {
#if STEAM
        if (s_EverInialized)
        {
            throw new System.Exception("Tried to Initialize the SteamAPI twice in one session!");
        }

        // We want our SteamManager Instance to persist across scenes.
        DontDestroyOnLoad(gameObject);

                if (!Packsize.Test())
                {
                    Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
                }

                if (!DllCheck.Test())
                {
                    Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
                }

                try
                {
                    // If Steam is not running or the game wasn't started through Steam, SteamAPI_RestartAppIfNecessary starts the
                    // Steam client and also launches this game again if the User owns it. This can act as a rudimentary form of DRM.

                    if (SteamAPI.RestartAppIfNecessary(new AppId_t(498740)))
                    {
                        Application.Quit();
                        return;
                    }
                }
                catch (System.DllNotFoundException e)
                {
                    // We catch this exception here, as it will be the first occurence of it.
                    Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);

                    Application.Quit();
                    return;
                }

                // Initializes the Steamworks API.
                // If this returns false then this indicates one of the following conditions:
                // [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
                // [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a [code-inline]steam_appid.txt[/code-inline] in your game directory next to the executable, with your app ID in it and nothing else. Steam will look for this file in the current working directory. If you are running your executable from a different directory you may need to relocate the [code-inline]steam_appid.txt[/code-inline] file.
                // [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration access level.
                // [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
                // [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
                // Valve's documentation for this is located here:
                // https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown        

                m_bInitialized = SteamAPI.Init();
                if (!m_bInitialized)
                {
                    Debug.Log("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);

                    return;
                }
                
                if (m_SteamAPIWarningMessageHook == null)
                {
                    // Set up our callback to recieve warning messages from Steam.
                    // You must launch with "-debug_steamapi" in the launch args to recieve warnings.
                    m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
                    SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
                }

        s_EverInialized = true;
#endif

    }

    #region STEAM2
    private void OnEnable()
    {
#if STEAM
        if (!m_bInitialized)
            return;

            // Cache the GameID for use in the Callbacks
            m_GameID = new CGameID(SteamUtils.GetAppID());

        m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
#else
        return;
#endif

    }



    void OnDestroy()
    {
#if STEAM
        if (!m_bInitialized)
        {
            return;
        }

        SteamAPI.Shutdown();
#else
        return;
#endif

    }

    void Update()
    {
#if STEAM
        if (!m_bInitialized)
            return;

            // Run Steam client callbacks
            SteamAPI.RunCallbacks();
#else
        return;
#endif

    }

    public void UnlockAchievement(Achievement achievement)
    {
#if STEAM
        if (!m_bInitialized)
            return;

            SteamUserStats.SetAchievement(achievement.ToString());
#else
        return;
#endif

    }

    public bool IsAchievementUnlocked(Achievement achievement)
    {
#if STEAM
        bool achived = false;
        SteamUserStats.GetAchievement(achievement.ToString(), out achived);
        return achived;
#else
        return false;
#endif

    }

    public void ClearAchievement(Achievement achievement)
    {
#if STEAM
        SteamUserStats.ClearAchievement(achievement.ToString());
#else
        return;
#endif

    }

    public void ClearAllAchievements()
    {
#if STEAM
        foreach (Achievement achievement in System.Enum.GetValues(typeof(Achievement)))
            ClearAchievement(achievement);
#else
        return;
#endif

    }

    public void GetAchievementProgress()
    {

    }

    public void SetAchievementProgress()
    {

    }


    public bool IsDLCInstalled(DLCS dlc)
    {
        #if STEAM
        if (!m_bInitialized)
            return false;
        try
        {
            return SteamApps.BIsDlcInstalled(new AppId_t((uint)DLCEnumToInt(dlc)));
        }
        catch(System.Exception e)
        {
            return false;
        }
#else
        return true;
#endif



    }

    private int DLCEnumToInt(DLCS dlc)
    {
        switch(dlc)
        {
            case DLCS.GODSKINS:
                return 566620;

            case DLCS.OST:
                return 566630;

            default:
                return -1;
        }
    }

    #endregion

    #region PS4
    public void PS4NotificateMultiplayer(bool state)
    {
    }
    


    public IEnumerator PS4RoutineNotification()
    {
        while (true)
        {
            StartMultiplayerNotification();
            yield return SyncClock.Instance.WaitForRealSeconds(0.5f);
        }
    }
    private void StartMultiplayerNotification()
    {
#if PLAYSTATION
        Sony.NP.Requests.NotifyPlusFeature(Sony.NP.Requests.PlusFeature.TimeLimitedMultiplay);
#endif
        
    }

    public void PS4ShowPSPlusDialog()
    {
#if PLAYSTATION
        Sony.NP.Dialogs.Commerce(Sony.NP.Dialogs.CommerceDialogMode.ShowPlusUpsell, Sony.NP.Requests.PlusFeature.TimeLimitedMultiplay);
#endif

    }

    public bool IsConnected
    {
        get
        {
            return Sony.NP.System.IsConnected && !Sony.NP.System.RequestBandwidthInfoIsBusy();
        }
    }

    public string GetCurrentUserName()
    {
#if PLAYSTATION
        byte[] _signinStatus;             // [out] - UTF8 string containing signedInStatus , please parse it as application business logic
        User.GetUserSigninStatus(User.GetCurrentUserId(), out _signinStatus);

        string _signinStatusInfo = System.Text.Encoding.Default.GetString(_signinStatus); // convert UTF8 binary to string

        int finalPoint = 0;
        for (int i = 0; i < _signinStatusInfo.Length; ++i)
        {
            if (_signinStatusInfo[i] == 0x00)
            {
                finalPoint = i;
                break;
            }
        }
        _signinStatusInfo = _signinStatusInfo.Substring(0, finalPoint);
        return _signinStatusInfo;
    #else
        return "PLACEHOLDER";
    #endif
    }

    public bool CheckAgeRating()
    {
        return true;
    }

    
    

    public void PS4CheckPSPlus(bool _showPSPlusWindow)
    {
        OnPS4Response(0);
    }
    private void CheckPlusResult(Sony.NP.Messages.PluginMessage msg)
    {
        bool _checkPlusResult;
        int _featureResult;
        Sony.NP.Requests.GetCheckPlusResult(msg, out _checkPlusResult, out _featureResult);

        if(_checkPlusResult == false && showPSPlusWindow)
        {
            PS4ShowPSPlusDialog();
        }
        if(_checkPlusResult == true)
        {
            OnPS4Response(0);
        }
        else
        {
            OnPS4Response(1);
        }

    }

    private void OnNPInitialized(PluginMessage msg)
    {
        EditorTools.EditorDebug.Log("ahora");
    }

    private ErrorCode ErrorHandler(ErrorCode errorCode = ErrorCode.CBRESULT)
    {
        if (errorCode != ErrorCode.NONE)
        {
            ResultCode resInfo = new ResultCode();
#if PLAYSTATION
            Trophies.GetLastError(out resInfo);
#endif
            if (resInfo.lastError != ErrorCode.NONE)
            {
                EditorTools.EditorDebug.Log("Error: " + resInfo.className + ": " + resInfo.lastError + ", sce error 0x" + resInfo.lastErrorSCE.ToString("X8"));
                return resInfo.lastError;
            }
        }
        return errorCode;
    }

    private void AwardedTrophy(PluginMessage msg)
    {
        EditorTools.EditorDebug.Log("Event: " + msg.type);
    }
    #endregion

    #region STEAM3
    //-----------------------------------------------------------------------------
    // Purpose: Called when an achievement has been stored on Steam's servers
    //-----------------------------------------------------------------------------
    void OnAchievementStored(UserAchievementStored_t pCallback)
    {
        // Make sure it was for stats for this game
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (pCallback.m_nMaxProgress == 0)
            {
                EditorTools.EditorDebug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!");

            }
            else
            {
                EditorTools.EditorDebug.Log("Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")");
            }
        }
    }

    private static void SteamAPIDebugTextHook(int nSeverity, System.Text.StringBuilder pchDebugText)
    {
        Debug.LogWarning(pchDebugText);
    }
    #endregion
}
