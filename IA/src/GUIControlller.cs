/*
 * Drives the in-match interface: health, stamina, energy and blessing bars, possession scores,
 * streak and special-shot banners, ping readouts, and the pause and end-of-match screens. A match
 * or network layer calls Initialize first, which wires the managers, pooled prefabs and button
 * listeners, and then pushes state in through the public Refresh, Set and Create methods, using
 * 1-based player and team numbers that index arrays at number minus one. Update runs the per-frame
 * work: ping text, frame-stepped alpha fades for the streak and special groups, and opening the
 * pause menu on the command or Escape key. Pausing either freezes time in single play or pauses
 * the local human heroes, and ResumeCoroutine undoes both.
 */
using MessageDataSerializer;
using System;
 using System.Collections;
using System.Collections.Generic;
using InControl;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using SonyPlayStationNetwork;
using UnityEngine.SceneManagement;
using I2.Loc;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;


public partial class GUIControlller : MonoBehaviour {
    /// <summary>
    /// Wraps several Images so one logical bar can be drawn by many Images at once, and so an array
    /// of these can be serialized in the inspector, since Unity does not serialize nested arrays
    /// directly.
    /// </summary>
    [Serializable]
    public class ImageVector
    {
        public Image[] imageVector;
    }

    /// <summary>
    /// Blessing widgets for one player, split into three slots; empty[k], full[k] and particle[k]
    /// belong to slot k, and RefreshHeroStats only draws them when full has exactly three entries.
    /// </summary>
    [Serializable]
    public class GodBlessing
    {
        public ImageVector[] empty;
        public ImageVector[] full;
        public ParticleSystem[] particle;
    }

    public enum PlayerStatusRematchPanel { Disconnected };

    #region Variables
    [HeaderAttribute("UI Flow Parameters")]
    [SerializeField] private UIManager gameUiManager;
    [SerializeField] private GenericWindowController pauseCanvas = null;
    [SerializeField] private GenericWindowController settingsWindow = null;
    [SerializeField] private GameObject topCanvas = null;
    [SerializeField] private GameObject scoreResumeCanvas = null;
    [SerializeField] private GameObject endPhaseCanvas = null;
    [SerializeField] private VisualElementController resumeButton = null;
    /// <summary>
    /// Entry 0 is hidden by Initialize in every game type other than Single; the others stay
    /// visible.
    /// </summary>
    [SerializeField] private VisualElementController[] restartButtons = null;
    [SerializeField] private VisualElementController optionButton = null;
    [SerializeField] private VisualElementController[] returnMenuButtons = null;
    EndGameController endGameController = null;

    [HeaderAttribute("HUD Parameters")]
    [SerializeField] private GameObject[] specialGoal = null;
    [SerializeField] private LifeBarController[] lifeBarController = null;
    /// <summary>
    /// Indexed by goal number minus one, so index 0 is goal 1 and index 1 is goal 2.
    /// </summary>
    [SerializeField] private Image[] hpBar = null, hpShieldBar = null;
    [SerializeField] private TextMeshProUGUI[] hpText = null;
    public GameObject[] statePanel;
    public TextMeshProUGUI[] state;
    public Image[] stateBar;
    [SerializeField] private HeroInfoScriptable heroInfo = null;
    [SerializeField] private Image[] avatarsReference = null;
    /// <summary>
    /// Each entry is one player's set of images, indexed by player minus one; every image in a set
    /// gets the same fill.
    /// </summary>
    public ImageVector[] staminaBars = null, energyBars = null, maxEnergyBars = null;
    [SerializeField] private TextMeshProUGUI[] staminaText = null, energyText = null;
    [SerializeField] private GameObject shortcuts = null;
    public GodBlessing[] godBlessings;
    [SerializeField] private LoadingController loadingController = null;
    [SerializeField] private PjCanvasController _pjCanvasController = null;
    [SerializeField] private CanvasGroup streakGroup = null;
    [SerializeField] private TextMeshProUGUI streakCounter = null;
    [SerializeField] private TextMeshProUGUI streakBonus = null;
    [SerializeField] private CanvasGroup specialGroup = null;
    [SerializeField] private Transform leftInfoReference = null, rightInfoReference = null;
    [SerializeField] private NetStatsController netStatsGO = null;
    [SerializeField] [Space(10)] private TextMeshProUGUI myFPS = null;
    [SerializeField] private TextMeshProUGUI myPing = null;
    [SerializeField] private GameObject[] playerPingTitles = null;
    [SerializeField] private TextMeshProUGUI[] playerPingsText = null;
    [SerializeField] public TextMeshProUGUI scoreTeam1 = null;
    [SerializeField] public TextMeshProUGUI scoreTeam2 = null;
    [SerializeField] public Image pointsBar1 = null;
    [SerializeField] public Image pointsBar2 = null;
    [SerializeField] public GameObject capturePointsTeam1Container = null;
    [SerializeField] public GameObject capturePointsTeam2Container = null;
    [SerializeField] private ParticleSystem[] barScoreShineParticleSystems = null;
    [SerializeField] public Animator animatorStreak = null;

    #region Other GUI Parameters

    /// <summary>
    /// Zero means the local player number is still unknown; RefreshPing keeps asking the match
    /// until it gets a non-zero value.
    /// </summary>
    int localPlayer = 0;

    /// <summary>
    /// Last shown hp and shield per goal, scaled by ten and rounded, so RefreshHP can skip
    /// rewriting unchanged text; NaN in prevHpGoal never equals anything, which forces the next
    /// refresh.
    /// </summary>
    float[] prevHpGoal, prevHpShieldGoal;
    /// <summary>
    /// One flag per player, set once the ready sound and particle have fired and cleared while the
    /// blessing is not ready, so the effect plays once per ready transition.
    /// </summary>
    bool[] godBlessingParticlesLaunched;

    /// <summary>
    /// Set by SetStreak; Update raises the streak alpha while it is true and clears it once alpha
    /// reaches 1.
    /// </summary>
    bool streakFadeIn = false;
    /// <summary>
    /// Set by SetSpecialShot; SpecialShotUpdate fades the special group in while it is true, and
    /// SetGoalShieldStreak leaves the streak banner alone while it is set.
    /// </summary>
    bool isSpecialShot = false;

    PathologicalGames.SpawnPool guiPool = null;

    TextMeshProUGUI multiplerTxt = null;

    GUISettings settings = null;
    GameSettings GameSettings;
    SoundManager _soundManager;
    Match _match;
    GameNetworkManager _gameNetworkManager;

    /// <summary>
    /// Filled on first access by a scene search and then cached, so later calls skip the search
    /// while the object exists.
    /// </summary>
    private static GUIControlller _instance = null;
    public static GUIControlller Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<GUIControlller>();
            }

            return _instance;
        }
    }

    #endregion

    #endregion

    #region Start Config
    /// <summary>
    /// Pooled damage and life-steal popups spawned by CreateGoalInfo, kept so ClearGoalInfo can
    /// despawn them on reinitialisation and on disable.
    /// </summary>
    private List<GoalInfoController> goalInfoControllers = null;
    /// <summary>
    /// Guards the listener setup in Initialize so a second Initialize does not stack duplicate
    /// handlers.
    /// </summary>
    private bool buttonListenersAdded = false;

    /// <summary>
    /// Must run before Update and the refresh methods, since they rely on the settings, pool,
    /// managers and match stored here; it can be called again for a new match.
    /// </summary>
    public void Initialize(GameSettings gameSettings, SoundManager soundManager, GameNetworkManager gameNetworkManager, Match match = null) {

        // Comprobar que los goalInfoControllers estan en Null, sino limpiar sus datos
        if (goalInfoControllers != null) {
            // On a repeat call, despawns popups left over from the previous match instead of
            // making a new list.
            ClearGoalInfo();
        } else {
            goalInfoControllers = new List<GoalInfoController>();
        }

        // GUISettings is read from a Resources asset named GUISettings; it supplies the popup
        // prefabs and is passed on to the countdown, end-game and life-bar controllers.
        settings = (GUISettings)Resources.Load("GUISettings", typeof(GUISettings));

        //Create countDownController
        countDownController = new CountDownController(settings, this);

        // Initialization managers
        this.GameSettings = gameSettings;
        _soundManager = soundManager;
        _match = match;
        _gameNetworkManager = gameNetworkManager;
        if (match != null)
            localPlayer = match.GetLocalPlayer();
        if (_match != null)
            _match.SetGUIControllerReference(this);

        // Two goals share the hp caches, and up to four players share the blessing flags.
        prevHpGoal = new float[2];
        prevHpShieldGoal = new float[2];
        godBlessingParticlesLaunched = new bool[4];

        //Find guiPool
        guiPool = this.GetComponent<SpawnPool>();

        //EndPhase Initializations
        endGameController = endPhaseCanvas.GetComponent<EndGameController>();
        // The end-game controller is set up now but its canvas stays hidden until StartEndPhase.
        endGameController.Initialize(settings, guiPool);

        _pjCanvasController.gameObject.SetActive(true);
        topCanvas.SetActive(true);
        scoreResumeCanvas.SetActive(true);
        endPhaseCanvas.SetActive(false);

        for (int i = 0; i < lifeBarController.Length; i++) {
            lifeBarController[i].Initialize(settings, guiPool);
        }

        _pjCanvasController.Initialize(gameSettings, gameNetworkManager);

        // Listeners are added on the first call only, so each button fires once per press.
        if (!buttonListenersAdded) {
            buttonListenersAdded = true;
            resumeButton.onPressEvent.AddListener(delegate { Resume(); });
            optionButton.onPressEvent.AddListener(delegate { Options(); });

            for (int i = 0; i < returnMenuButtons.Length; i++)
            {
                returnMenuButtons[i].onPressEvent.AddListener(delegate { Menu(); });
            }

            for (int i = 0; i < restartButtons.Length; i++)
            {
                restartButtons[i].onPressEvent.AddListener(delegate { Restart(); });
            }
        }
        // Only single play offers the first restart button; other modes restart through the
        // network path in Restart.
        if (GameSettings.MatchSettings.CurrentGameType != Match.Settings.GameType.Single)
        {
            restartButtons[0].gameObject.SetActive(false);
        }

        // Also creates the stats controller on first use, so later SetLatencyNetStats and
        // SetRPCNetStats calls have a target.
        SetActiveNetStats(false);


        // Set inactives pings if is not online mode
        if (GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Single) {
            myPing.transform.parent.gameObject.SetActive(false);

            foreach (TextMeshProUGUI text in playerPingsText) {
                text.gameObject.SetActive(false);
            }

            foreach (GameObject go in playerPingTitles) {
                go.gameObject.SetActive(false);
            }
        }

        // Disable myFPS
        myFPS.gameObject.SetActive(false);

        // Seeded from the clock ticks, so the random offsets RefreshPing adds differ between runs.
        randomFakePing = new System.Random((int)DateTime.Now.Ticks);
        tickRefreshCounter = 0;
    }

    /// <summary>
    /// player is 1-based; the hero name is turned into an index into the avatar list from the hero
    /// info asset.
    /// </summary>
    public void InitAvatar(int player, string name)
    {
        Sprite icon = null;
        icon = heroInfo.HeroAvatars[(int)HeroNames.GetSelectedHeroByName(name)];

        avatarsReference[player - 1].sprite = icon;
    }
    #endregion

    #region Update Trigger

    /// <summary>
    /// Fade steps are fixed per frame, not scaled by frame time, so fade durations depend on the
    /// frame rate.
    /// </summary>
    void Update() {

        // RefreshPing itself chooses between the online-ranked or friendly readout and the
        // throttled readout for other non-single types.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType != Match.Settings.GameType.Single)
        {
            RefreshPing();
        }

        // Streak fadeIn & fadeOut
        if (!streakFadeIn) {
            // FadeOut
            if (streakGroup.alpha > 0) {
                // From full alpha this takes 125 frames at 0.008 per frame.
                Fade(streakGroup, -0.008f);
            }
        }
        else {
            // Fades in at 0.4 per frame, reaching 1 on the third frame, where the animator is
            // triggered once and the fade-out starts next frame.
            Fade(streakGroup, 0.4f);

            if (streakGroup.alpha >= 1) {
                animatorStreak.SetTrigger("Play");
                streakFadeIn = false;
            }
        }

        // Special Shot
        SpecialShotUpdate();

        // The pause menu opens only during active gameplay and only when neither the pause window
        // nor the end phase is already showing.
        if (_match.IsGameplayActive())
        {
            if (InputManager.CommandWasPressed || Input.GetKeyDown(KeyCode.Escape))
            {
                if (!pauseCanvas.isActiveAndEnabled && !endPhaseCanvas.activeSelf)
                {
                    PauseGame();
                }
            }
        }
    }

    /// <summary>
    /// Adds delta to the group alpha without clamping it in this method; a delta of -1 hides a
    /// group at once.
    /// </summary>
    private void Fade(CanvasGroup item, float delta) {
        item.alpha += delta;
    }

    void Menu()
    {
    _gameNetworkManager.FlowManager.GamePlayMenuBtnPressed();
    }

    public void SetActiveLoadingScreen(bool active) {
        loadingController.ChangeVisibility(active);
    }

    public void NewCountDownStep(int number) {        
        countDownController.NewCountDownStep(number);
    }
    #endregion

    #region Goal Info
    /// <summary>
    /// Goal 1 uses the left prefab and anchor; any other number uses the right ones. The popup is
    /// pooled, so its effect must be set up after each spawn.
    /// </summary>
    private void CreateGoalInfo(int goalNumber, float ammount, bool isDamage, bool isCritic) {
        GoalInfoController goalInfo = null;

        // Spawn del goalInfo
        if (goalNumber == 1) {
            goalInfo = guiPool.Spawn(settings.goalInfoLeftPrefab).GetComponent<GoalInfoController>();
        }
        else {
            goalInfo = guiPool.Spawn(settings.goalInfoRightPrefab).GetComponent<GoalInfoController>();
        }

        // Transform de la info
        Transform infoReference = (goalNumber == 1 ? leftInfoReference : rightInfoReference);

        // Creation of the effect
        goalInfo.CreateEffect(guiPool, infoReference, ammount, isDamage, isCritic);

        // Add into the list
        goalInfoControllers.Add(goalInfo);
    }

    /// <summary>
    /// Despawns only entries the pool still reports as spawned, since popups can return to the pool
    /// by other paths.
    /// </summary>
    public void ClearGoalInfo() {
        if (goalInfoControllers != null) {
            for (int i = 0; i < goalInfoControllers.Count; i++) {
                if (guiPool.IsSpawned(goalInfoControllers[i].transform)) {
                    guiPool.Despawn(goalInfoControllers[i].transform);
                }
            }
        }
    }

    /// <summary>
    /// Damage popups are flagged as damage and may be marked critical.
    /// </summary>
    public void CreateDamageInfo(int goalNumber, float damage, bool isCritic) {
        CreateGoalInfo(goalNumber, damage, true, isCritic);
    }

    /// <summary>
    /// Life steal is shown as a non-damage, non-critical popup.
    /// </summary>
    public void CreateLifeStealInfo(int goalNumber, float lifeSteal) {
        CreateGoalInfo(goalNumber, lifeSteal, false, false);
    }
    #endregion

    #region PossesionArena
    /// CAPTURAS DE CONTROL DE ARENA
    public void InitializeArena2(GameObject capture1Prefab, GameObject capture2Prefab, GameObject multiplierTxtPrefab) {
        // Both capture panels start at "00" with empty bars.
        capturePointsTeam1Container.SetActive(true);
        scoreTeam1.text = "00";
        pointsBar1.fillAmount = 0;

        capturePointsTeam2Container.SetActive(true);
        scoreTeam2.text = "00";
        pointsBar2.fillAmount = 0;

        // Text multiplier
        multiplerTxt = Instantiate(multiplierTxtPrefab).GetComponent<TextMeshProUGUI>();
        // Passing false keeps the prefab's local layout rather than its world position.
        multiplerTxt.transform.SetParent(topCanvas.transform, false);
        multiplerTxt.text = string.Empty;
    }

    /// <summary>
    /// Does nothing but log if InitializeArena2 has not created the text yet.
    /// </summary>
    public void UpdateMultiplierTxt(int multiplier) {
        if (multiplerTxt == null) {
            EditorTools.EditorDebug.Log("Text Multiplier no existe");
            return;
        }

        // A multiplier of 1 or less blanks the label; 3 shows "x3".
        if (multiplier > 1) {
            multiplerTxt.text = "x" + multiplier;
        }
        else {
            multiplerTxt.text = string.Empty;
        }
    }

    /// <summary>
    /// Expects possession on a 0 to 100 scale; 45.9 shows "45", since the cast truncates, and fills
    /// the bar to 0.459.
    /// </summary>
    public void UpdatePossessionUI(float possessionTeam1, float possessionTeam2)
    {
        scoreTeam1.text = ((int)possessionTeam1).ToString();
        scoreTeam2.text = ((int)possessionTeam2).ToString();
        pointsBar1.fillAmount = possessionTeam1 / 100;
        pointsBar2.fillAmount = possessionTeam2 / 100;
    }
    #endregion

    public void ExecuteStartParticles(int winnerTeam) {
        // winnerTeam is 1-based, so team 1 plays the first particle system.
        barScoreShineParticleSystems[winnerTeam - 1].Play();
    }

    #region HP Logic
    /// <summary>
    /// goalNumber is 1-based. With shield, the hp bar is shown full and the shield bar carries the
    /// shield; without it, the hp bar carries the hp and the shield bar is emptied.
    /// </summary>
    public void RefreshHP(int goalNumber, float hp, float shield) {
        if(shield > 0) {
            hpShieldBar[goalNumber - 1].fillAmount = shield / 100; // 100 is the max of shield if sometime is changed change this

            // Values are scaled by ten and rounded, so shield 2.34 becomes 23.
            float actualShield = Mathf.Round(shield * 10f);
            if(prevHpShieldGoal[goalNumber - 1] != actualShield) {
                prevHpShieldGoal[goalNumber - 1] = actualShield;
            }

            hpBar[goalNumber - 1].fillAmount = 1;
            hpBar[goalNumber - 1].fillAmount = 1;

            float actualHp = Mathf.Round(hp * 10f);
            
            prevHpGoal[goalNumber - 1] = actualHp;

            // The text shows scaled shield plus scaled hp: shield 20 and hp 80 give 200 + 800,
            // shown as "1000". This branch rewrites the text on every call.
            hpText[goalNumber - 1].text = (actualShield + actualHp).ToString();
        }
        else {
            hpShieldBar[goalNumber - 1].fillAmount = 0;

            float actualShield = Mathf.Round(shield * 10f);
            if (prevHpShieldGoal[goalNumber - 1] != actualShield) {
                prevHpShieldGoal[goalNumber - 1] = actualShield;
                // When the shield drops to zero, the cached hp is set to NaN so the hp-only text
                // below is rebuilt even if hp is unchanged.
                prevHpGoal[goalNumber - 1] = float.NaN;
            }

            // A fill of hp / 100 assumes 100 is full health, so hp 45 fills the bar to 0.45.
            hpBar[goalNumber - 1].fillAmount = hp / 100; // 100 is the max of hp if sometime is changed change this

            float actualHp = Mathf.Round(hp * 10f);
            // Without shield, the text is rebuilt only when the scaled, rounded hp or shield changes, so
            // repeated calls with the same hp cost no TextMeshPro update.
            if (prevHpGoal[goalNumber - 1] != actualHp) {
                prevHpGoal[goalNumber - 1] = actualHp;
                hpText[goalNumber - 1].text = actualHp.ToString();
            }
        }
    }
    #endregion

    #region Energy & Stamina Logic

    /// <summary>
    /// player is 1-based. Updates the stamina, energy, energy-tier, status and blessing widgets for
    /// one player and is meant to be called each time that player's stats change.
    /// </summary>
    public void RefreshHeroStats(int player, float currentStamina, float maxStamina, float currentEnergy, float maxEnergy, int blessings, bool blessingReady, float blessingPercentage, Vector3 positionAudio, StateData priorityState) {
        // A max of zero gives an infinite or NaN fill through float division rather than an
        // exception.
        float staminaFilled = currentStamina / maxStamina;
        float energyFilled = currentEnergy / maxEnergy;

        // Stamina refresh
        for (int i = 0; i < staminaBars[player - 1].imageVector.Length; i++) {
            staminaBars[player - 1].imageVector[i].fillAmount = staminaFilled;
        }

        // Energy refresh
        for (int i = 0; i < energyBars[player - 1].imageVector.Length; i++) {
            energyBars[player - 1].imageVector[i].fillAmount = energyFilled;
        }

        // Text refresh
        staminaText[player - 1].text = System.Math.Round((staminaFilled * 100), 0).ToString() + "%";
        energyText[player - 1].text = System.Math.Round((energyFilled * 100), 0).ToString() + "%";

        //maxEnergy Logic
        if (energyFilled >= 1f) {
            for (int i = 0; i < maxEnergyBars[player - 1].imageVector.Length; i++) {
                maxEnergyBars[player - 1].imageVector[i].fillAmount = 1;
            }
        }
        else if (energyFilled >= 0.6666f) {
            for (int i = 0; i < maxEnergyBars[player - 1].imageVector.Length; i++) {
                maxEnergyBars[player - 1].imageVector[i].fillAmount = 0.6666f;
            }
        }
        else if (energyFilled >= 0.3333f) {
            for (int i = 0; i < maxEnergyBars[player - 1].imageVector.Length; i++) {
                maxEnergyBars[player - 1].imageVector[i].fillAmount = 0.3333f;
            }
        }
        else {
            for (int i = 0; i < maxEnergyBars[player - 1].imageVector.Length; i++) {
                maxEnergyBars[player - 1].imageVector[i].fillAmount = 0f;
            }
        }

        // State ability panel
        if(priorityState != null && statePanel[player - 1] != null) {
            statePanel[player - 1].SetActive(true);
            state[player - 1].text = ScriptLocalization.Get("Gameplay/" + priorityState.type.ToString());
            // A duration of 3 with a max of 6 fills the state bar halfway.
            stateBar[player - 1].fillAmount = priorityState.duration / priorityState.durationMax;
        }
        else if (statePanel[player - 1] != null){
            statePanel[player - 1].SetActive(false);
        }

        // Blessing logic
        // reset blessing particle
        if (!blessingReady) {
            // Re-arms the one-time ready effect for the next time the blessing becomes ready.
            godBlessingParticlesLaunched[player - 1] = false;
        }

        // All three slots must be set up; otherwise nothing is drawn and a debug message is
        // logged.
        if (godBlessings[player - 1].full.Length == 3) {
            // blessings 3, 2 and 1 work on slots 0, 1 and 2. When not ready, the slot's full image
            // follows blessingPercentage; when ready, the slot's particle and sound fire once.
            switch (blessings) {
                case 3:

                    // In this case the full images are also forced to 1 before the particle plays.
                    if (blessingReady && !godBlessingParticlesLaunched[player - 1]) {
                        for (int i = 0; i < godBlessings[player - 1].full[0].imageVector.Length; i++) {
                            godBlessings[player - 1].full[0].imageVector[i].fillAmount = 1f;
                        }

                        godBlessings[player - 1].particle[0].Play();
                        godBlessingParticlesLaunched[player - 1] = true;
                        _soundManager.PlayOneShotSound(SoundManager.SoundType.HUDGodBlessingReady, positionAudio, string.Empty, string.Empty);
                    }
                    else if (!blessingReady) {
                        // Images in full[0] show charging progress, so a percentage of 0.25 fills
                        // them a quarter.
                        for (int i = 0; i < godBlessings[player - 1].full[0].imageVector.Length; i++) {
                            godBlessings[player - 1].full[0].imageVector[i].fillAmount = blessingPercentage;
                        }
                    }
                    break;
                case 2:

                    // Unlike case 3, the fill is not set to 1 here; the last fill written while
                    // charging is left as is.
                    if (blessingReady && !godBlessingParticlesLaunched[player - 1]) {
                        _soundManager.PlayOneShotSound(SoundManager.SoundType.HUDGodBlessingReady, positionAudio, string.Empty, string.Empty);
                        godBlessings[player - 1].particle[1].Play();
                        godBlessingParticlesLaunched[player - 1] = true;
                    }
                    else if (!blessingReady) {
                        // The first time this state is seen, the previous slot's empty images are
                        // hidden and its full images start their idle animation; later calls skip
                        // this because the first empty image is no longer active.
                        if (godBlessings[player - 1].empty[0].imageVector[0].IsActive()) {
                            // Disable empty ones
                            for (int i = 0; i < godBlessings[player - 1].empty[0].imageVector.Length; i++) {
                                godBlessings[player - 1].empty[0].imageVector[i].gameObject.SetActive(false);
                            }

                            // Call idle animation for the full ones
                            for (int i = 0; i < godBlessings[player - 1].full[0].imageVector.Length; i++) {
                                UnityEngine.Animation anim = godBlessings[player - 1].full[0].imageVector[i].GetComponent<UnityEngine.Animation>();

                                if(anim != null) {
                                    anim.Play();
                                }
                            }
                        }

                        // The next slot, full[1], then tracks charging progress.
                        for (int i = 0; i < godBlessings[player - 1].full[1].imageVector.Length; i++) {
                            godBlessings[player - 1].full[1].imageVector[i].fillAmount = blessingPercentage;
                        }
                    }
                    break;
                case 1:
                    if (blessingReady && !godBlessingParticlesLaunched[player - 1]) {
                        _soundManager.PlayOneShotSound(SoundManager.SoundType.HUDGodBlessingReady, positionAudio, string.Empty, string.Empty);
                        godBlessings[player - 1].particle[2].Play();
                        godBlessingParticlesLaunched[player - 1] = true;
                    }
                    else if (!blessingReady) {
                        if (godBlessings[player - 1].empty[1].imageVector[0].IsActive()) {
                            // Disable empty ones
                            for (int i = 0; i < godBlessings[player - 1].empty[1].imageVector.Length; i++) {
                                godBlessings[player - 1].empty[1].imageVector[i].gameObject.SetActive(false);
                            }

                            // Call idle animation for the full ones
                            for (int i = 0; i < godBlessings[player - 1].full[1].imageVector.Length; i++) {
                                UnityEngine.Animation anim = godBlessings[player - 1].full[1].imageVector[i].GetComponent<UnityEngine.Animation>();

                                if (anim != null) {
                                    anim.Play();
                                }
                            }
                        }

                        for (int i = 0; i < godBlessings[player - 1].full[2].imageVector.Length; i++) {
                            godBlessings[player - 1].full[2].imageVector[i].fillAmount = blessingPercentage;
                        }
                    }
                    break;

                case 0:
                    // With no blessings left to charge, only the last slot's empty images are
                    // hidden and its idle animations started, once.
                    if (godBlessings[player - 1].empty[2].imageVector[0].IsActive()) {
                        // Disable empty ones
                        for (int i = 0; i < godBlessings[player - 1].empty[2].imageVector.Length; i++) {
                            godBlessings[player - 1].empty[2].imageVector[i].gameObject.SetActive(false);
                        }

                        // Call idle animation for the full ones
                        for (int i = 0; i < godBlessings[player - 1].full[2].imageVector.Length; i++) {
                            UnityEngine.Animation anim = godBlessings[player - 1].full[2].imageVector[i].GetComponent<UnityEngine.Animation>();

                            if (anim != null) {
                                anim.Play();
                            }
                        }
                    }
                    break;
            }
        }
        else {
            // Reached when the player's full array does not hold exactly three slots.
            EditorTools.EditorDebug.Log("No se han colocado correctamente en la UI los 3 god bleesing del player " + player);
        }
    }

    /// <summary>
    /// Resets one player to full stamina and empty energy, skipping missing images; the max-energy
    /// tier images and blessing widgets are left unchanged.
    /// </summary>
    public void CleanHeroStats(int player, float maxStamina, float maxEnergy) {
        // Stamina clean
        for (int i = 0; i < staminaBars[player - 1].imageVector.Length; i++) {
            if (staminaBars[player - 1].imageVector[i] != null) {
                staminaBars[player - 1].imageVector[i].fillAmount = 1;
            }
        }

        // Energy clean
        for (int i = 0; i < energyBars[player - 1].imageVector.Length; i++) {
            if (energyBars[player - 1].imageVector[i] != null) {
                energyBars[player - 1].imageVector[i].fillAmount = 0;
            }
        }

        // Text clean
        staminaText[player - 1].text = 100 + "%";
        energyText[player - 1].text = 0 + "%";

        if (statePanel[player - 1] != null) {
            statePanel[player - 1].SetActive(false);
        }
    }

#endregion

#region BreakPoint Logic
    /// <summary>
    /// A streak of zero or less changes nothing. A bonus of 0.15 shows "+15%", and Update then
    /// fades the banner in.
    /// </summary>
    public void SetStreak(int currentStreak, float currentSpeedBonification) {
        
        if(currentStreak > 0) {
            streakCounter.text = currentStreak.ToString();
            streakBonus.text = "+" + (currentSpeedBonification * 100) + "%";
            streakFadeIn = true;
        }
    }

    /// <summary>
    /// Hides the streak banner at once unless a special shot is in progress.
    /// </summary>
    public void SetGoalShieldStreak(int currentStreak) {
        if (!isSpecialShot) {
            streakFadeIn = false;
            Fade(streakGroup, -1f);
        }
    }

    /// <summary>
    /// Hides the streak at once and shows only the special goal object whose index equals
    /// specialShot; a value outside the range hides them all.
    /// </summary>
    public void SetSpecialShot(int specialShot) {
        streakFadeIn = false;
        Fade(streakGroup, -1f);

        for (int i = 0; i < specialGoal.Length; i++) {
            specialGoal[i].SetActive(specialShot == i);
        }

        isSpecialShot = true;
    }

    /// <summary>
    /// Called from Update. Fades in at 0.8 per frame, reaching 1 on the second frame, then clears
    /// the flag so the group fades out at 0.01 per frame, about 100 frames from full.
    /// </summary>
    void SpecialShotUpdate() {
        if (!isSpecialShot) {
            // FadeOut
            if (specialGroup.alpha > 0) {
                Fade(specialGroup, -0.01f);
            }
        }
        else {
            Fade(specialGroup, 0.8f);

            if (specialGroup.alpha >= 1) {
                isSpecialShot = false;
            }
        }
    }
    #endregion

    #region In-Game Stats

    /// <summary>
    /// Creates the stats object from the template on first use, parented under this object, then
    /// only toggles it.
    /// </summary>
    public void SetActiveNetStats(bool active) {
        
        if (netStatsController == null)
        {
            netStatsController = Instantiate(netStatsGO);
            netStatsController.transform.SetParent(this.transform);
        }

        netStatsController.Initialize(active);
    }

    /// <summary>
    /// Requires SetActiveNetStats to have run once, which Initialize does.
    /// </summary>
    public void SetLatencyNetStats(NetStats.LatencyNetStatsType type, int player, float ping) {
        netStatsController.SetLatencyNetStats(type, player, ping);
    }

    public void SetRPCNetStats(NetStats.RPCNetStatsType type, int player, float delayExpected, float tripTime) {
        netStatsController.SetRPCNetStats(type, player, delayExpected, tripTime);
    }

    /// <summary>
    /// team is 1-based and picks the life bar whose effect plays.
    /// </summary>
    public void LifeBarHPChangeEffect(int team, bool isHeal) {
        lifeBarController[team - 1].LifeBarEffect(isHeal);
    }

#endregion

#region PING target
    /// <summary>
    /// Created lazily by SetActiveNetStats.
    /// </summary>
    NetStatsController netStatsController = null;
    /// <summary>
    /// Created by Initialize and used by NewCountDownStep.
    /// </summary>
    CountDownController countDownController = null;
    /// <summary>
    /// Called from Update for every non-single game type.
    /// </summary>
    public void RefreshPing() {

        // Ranked and friendly online games show the averaged ping for each player number through
        // SyncClock.
        if (_gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked || _gameNetworkManager.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly)
        {
            // Retries here because the local player may not be known yet when Initialize runs.
            if (localPlayer == 0) {
                localPlayer = _match.GetLocalPlayer();
            }

            if (localPlayer != 0) {
                myPing.text = SyncClock.Instance.GetAveragePingPlayer(localPlayer) + "ms";
            }

            int ping = SyncClock.Instance.GetAveragePingPlayer(1);
            playerPingsText[0].text = ping + "ms";
            playerPingsText[0].color = GetColorByPing(ping);

            // With singleMode set, only players 1 and 2 are shown, in label slots 0 and 2;
            // otherwise players 1 to 4 fill slots 0 to 3.
            if (this.GameSettings.GameNetworkSettings.singleMode) {
                ping = SyncClock.Instance.GetAveragePingPlayer(2);
                playerPingsText[2].text = ping + "ms";
                playerPingsText[2].color = GetColorByPing(ping);
            }
            else {
                ping = SyncClock.Instance.GetAveragePingPlayer(2);
                playerPingsText[1].text = ping + "ms";
                playerPingsText[1].color = GetColorByPing(ping);

                ping = SyncClock.Instance.GetAveragePingPlayer(3);
                playerPingsText[2].text = ping + "ms";
                playerPingsText[2].color = GetColorByPing(ping);

                ping = SyncClock.Instance.GetAveragePingPlayer(4);
                playerPingsText[3].text = ping + "ms";
                playerPingsText[3].color = GetColorByPing(ping);
            }
        }
        else {
            // Other game types update only once every 100 calls, which is 100 frames when driven
            // by Update.
            tickRefreshCounter++;

            if (tickRefreshCounter < 100) {
                return;
            }
            else {
                tickRefreshCounter = 0;
            }

            int ping = 0;

            // The first label gets the Photon ping, but its colour comes from the SyncClock delay.
            myPing.text = PhotonNetwork.GetPing().ToString();
            playerPingsText[0].text = PhotonNetwork.GetPing().ToString();
            playerPingsText[0].color = GetColorByPing((int)SyncClock.Instance.GetDelay());

            // The other labels show the Photon ping shifted by random amounts: plus 3 to 6, minus
            // 3 to 6, and plus 1 to 4, since Next excludes its upper bound.
            ping = PhotonNetwork.GetPing() + randomFakePing.Next(3, 7); // 3 a 6
            playerPingsText[1].text = ping.ToString();
            playerPingsText[1].color = GetColorByPing(ping);

            ping = PhotonNetwork.GetPing() - randomFakePing.Next(3, 7); // 3 a 6
            playerPingsText[2].text = ping.ToString();
            playerPingsText[2].color = GetColorByPing(ping);

            ping = PhotonNetwork.GetPing() + randomFakePing.Next(1, 5); // 1 a 4
            playerPingsText[3].text = ping.ToString();
            playerPingsText[3].color = GetColorByPing(ping);
        }
    }

    /// <summary>
    /// Seeded in Initialize.
    /// </summary>
    System.Random randomFakePing = null;
    /// <summary>
    /// Counts calls toward the 100-call refresh in RefreshPing and is reset to zero by Initialize.
    /// </summary>
    int tickRefreshCounter = 0;

    /// <summary>
    /// Returns the colour of the first threshold the ping is below, so the array order decides the
    /// result. With thresholds 50 and 100, a ping of 70 gets the second colour, and 150 gets white.
    /// </summary>
    Color GetColorByPing(int ping) {
        for(int i = 0; i < this.GameSettings.SyncClockSettings.pingColors.Length; i++) {
            if (ping < this.GameSettings.SyncClockSettings.pingColors[i].value) {
                return this.GameSettings.SyncClockSettings.pingColors[i].color;
            }
        }

        return Color.white;
    }
#endregion

#region Remove Objects when change scene

    /// <summary>
    /// Returns pooled popups when the object is disabled, for example on a scene change.
    /// </summary>
    void OnDisable() {
        ClearGoalInfo();
    }
#endregion

#region END Phase

    /// <summary>
    /// Hides the HUD canvases and hands the winning team to the end-game controller.
    /// </summary>
    public void StartEndPhase(int teamWinner) {
        topCanvas.SetActive(false);
        scoreResumeCanvas.SetActive(false);
        _pjCanvasController.gameObject.SetActive(false);

        endPhaseCanvas.SetActive(true);
        endGameController.StartEndPhase(this.GameSettings, _match, _gameNetworkManager, teamWinner);
    }

    /// <summary>
    /// Passes the player number and status code to the rematch panel.
    /// </summary>
    public void ChangePlayerStatusRematchPanel(int player, int type) {
        endGameController.ChangeRematchStatus(player, type);
    }

    public void SendRewardCallBackData(EndMatchCallbackData callBackData)
    {
        endGameController.ReceiveCallBackData(callBackData);
    }
#endregion

    #region Pause Game
    /// <summary>
    /// Resume runs as a coroutine because it waits a moment before closing the window.
    /// </summary>
    private void Resume()
    {
        StartCoroutine(ResumeCoroutine());
    }

    /// <summary>
    /// Outside online mode, the scene name is saved under a player-preferences key and the
    /// transition scene is loaded, with timeScale restored first since a single-play pause sets it
    /// to zero. In online mode, the restart is sent through the network manager.
    /// </summary>
    private void Restart()
    {
        if (!GameSettings.GameNetworkSettings.onlineMode)
        {
            // The frame-counter object is destroyed before leaving, in both branches.
            Destroy(CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.gameObject);
            Time.timeScale = 1;
            PlayerPrefs.SetString("SceneGameplayToLoad", SceneManager.GetActiveScene().name);
            SceneManager.LoadScene("TransitionScene");
        }
        else
        {
            GameNetworkManager.Instance.SendRestart();
            Destroy(CodeStage.AdvancedFPSCounter.AFPSCounter.Instance.gameObject);
        }
    }


    /// <summary>
    /// Stops vibration and sound and opens the pause window before pausing the game itself.
    /// </summary>
    private void PauseGame()
    {
        PADVibrationController.Instance.PauseVibration();

        _soundManager.PauseAllEvents();
        gameUiManager.Show(pauseCanvas);



        // Si está en juego single freezar el timeScale, caso contrario 
        if (GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Single) {
            // Only single play stops time; online play must keep running.
            Time.timeScale = 0;
        }
        else {

            // Si estoy en juego multiplayer pausar el controller de heroes
            List<HeroController> controllerPlayers = new List<HeroController>();
            // In multiplayer, only local heroes driven by a human are paused, so remote and
            // AI-driven heroes keep running.
            HeroCharacter[] players = _match.GetAllPlayers();

            for (int i = 0; i < players.Length; i++) {
                if (players[i].heroNetwork.isLocalPlayer) {
                    if( players[i].heroController.ControllingEntity == HeroController.EntityTypes.Human ) {
                        controllerPlayers.Add(players[i].heroController);
                    }
                }
            }
            for (int i = 0; i < controllerPlayers.Count; i++) {
                controllerPlayers[i].setPause(true);
            }
        }

    }
    /// <summary>
    /// Opens the settings window on top while keeping the pause canvas active.
    /// </summary>
    private void Options()
    {
        gameUiManager.Show(settingsWindow);
        pauseCanvas.gameObject.SetActive(true);
    }

    /// <summary>
    /// Restores timeScale first so that game time runs again, then waits 0.05 s by SyncClock's
    /// real-time wait before closing the window and restoring vibration, sound and heroes.
    /// </summary>
    private IEnumerator ResumeCoroutine()
    {
        Time.timeScale = 1;
        yield return SyncClock.Instance.WaitForRealSeconds(0.05f);
        gameUiManager.Back(true);

        PADVibrationController.Instance.RestoreVibration();

        _soundManager.ResumeAllEvents();

        HeroCharacter[] heroCharacters = _match.GetAllPlayers();

        // Unpauses every local hero, not only the human-driven ones that PauseGame paused.
        for (int i = 0; i < heroCharacters.Length; i++) {
            if (heroCharacters[i].heroNetwork.isLocalPlayer) {
                heroCharacters[i].heroController.setPause(false);
            }
        }
    }


    #endregion
}
