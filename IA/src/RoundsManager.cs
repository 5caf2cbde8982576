/*
 * Runs the round cycle of a match: talent selection, a three-step camera countdown, the start of
 * play, the end of each round and the end of the game. Initialize stores the collaborators, wires
 * the local human talent panels and creates a RoundsScoreManager, which every later step reads.
 * StartNextRound resets the per-round state and launches the StartRound coroutine, which waits on
 * IsSelectionFinished before counting down and calling into Match. EndRound updates the round
 * icons, fades out and resets the match; offline it then either ends the game or advances the
 * scorer and starts the next round. Offline, rounds start from Initialize and EndRound; online,
 * neither does, and the public StartNextRound, EndGame, AssignRoundsWinnerOnline and
 * ServerSelectionFinish entry points take over, with tripTime shortening their waits.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using System.Collections;
using PixelCustomMenuSystem;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Sirenix.Serialization;
using TMPro;
using System.Collections.Generic;
using EditorTools;
using ControllingEntity = HeroController.EntityTypes;

public class RoundsManager : MonoBehaviour
{
    /// <summary>
    /// Tuning values read through gameSettings.RoundsSettings; numberOfRounds is normalized to an
    /// odd count of at least one by RoundsScoreManager.
    /// </summary>
    [System.Serializable]
    public class RoundsSettings
    {
        [Tooltip("Número de rondas (bo3) para ganar la partida")]
        public int numberOfRounds;
        [Tooltip("Tiempo en segundos de fade entre rondas (selección de talento, countdown, etc)")]
        public float fadeTime;
        [Tooltip("Tiempo en segundos del fade al final de partida antes de pasar a Pose")]
        public float finalFadeTime;
        [Tooltip("Tiempo en segundos para seleccionar los talentos")]
        public float selectionTalentTime;
        [Tooltip("Tiempo en segundos en la selección de talentos que se verán los números en rojo")]
        public float redTimeRemaining;
        /// <summary>
        /// Each countdown step waits 0.7 s and then cameraTransitionDuration minus 0.7 s, so this
        /// lower bound keeps the second wait from going negative.
        /// </summary>
        [RangeAttribute(0.7f, 3f)]
        [Tooltip("Tiempo en segundos que duran las transiciones de las cámaras en el countDown")]
        public float cameraTransitionDuration;
    }


    //Variables de Controller
    Match match;
    GameNetworkManager GameNetworkManager;
    GameSettings gameSettings;
    SoundManager soundManager;
    GUIControlller guiController;
    ChatSystemManager _chatSystemManager;

    //UI
    [SerializeField] private UIManager gameUiManager;
    [SerializeField] private Camera teamOneCamera, teamTwoCamera, refereeCamera, talentsCamera;
    [SerializeField] private GameObject roundsGUI, scoreCanvas, topHudCanvas, pjCanvas;
    [SerializeField] private Image fadeSprite;
    [SerializeField] private TextMeshProUGUI timeRemaining, playersLabel, onlineModeLabel, roundNumberLabel;
    [SerializeField] private Image[] roundPanelBackgrounds;
    [SerializeField] private Image[] roundScorerTeam1Panel;
    [SerializeField] private Image[] roundScorerTeam2Panel;
    [SerializeField] private Image[] roundScorerTeam1HUD;
    [SerializeField] private Image[] roundScorerTeam2HUD;

    /// <summary>
    /// Found once among the children, inactive ones included; panel index i is paired with hero
    /// index i from match.GetAllPlayers().
    /// </summary>
    PanelTalentSelector[] panels;
    /// <summary>
    /// One flag per hero, indexed by player number minus one, so player numbers are expected to run
    /// from 1 to the hero count.
    /// </summary>
    bool[] playersReady;
    Coroutine roundCoroutine;
    /// <summary>
    /// Seconds left to pick talents; counted down in fixed-update steps by
    /// WaitForTalentSelectionRoutine.
    /// </summary>
    float selectionDuration;
    /// <summary>
    /// Set only by ServerSelectionFinish; when online it is the only thing that ends the selection
    /// wait.
    /// </summary>
    bool serverNotifiedTimeOver;
    public RoundsScoreManager roundsScorer { get; private set; }

    /// <summary>
    /// Must run before any other method, since every other member reads the references, panels,
    /// flags and scorer set here.
    /// </summary>
    public void Initialize(Match match, GameSettings gameSettings, GUIControlller guiController = null, SoundManager soundManager = null, ChatSystemManager chatSystemManager = null)
    {
        this.soundManager = soundManager;
        this.guiController = guiController;
        this._chatSystemManager = chatSystemManager;
        this.match = match;
        this.GameNetworkManager = GameNetworkManager.Instance;
        this.gameSettings = gameSettings;

        //Initialize talent panels for the local player(s)
        if (panels == null)
            panels = GetComponentsInChildren<PanelTalentSelector>(true);

        HeroCharacter[] heroes = match.GetAllPlayers();
        for (int i = 0; i < heroes.Length; i++)
        {
            // Only local heroes driven by a human get a panel, and the index check keeps a hero
            // count larger than the panel count from going out of range.
            if (heroes[i].heroNetwork.isLocalPlayer && heroes[i].heroController.ControllingEntity == ControllingEntity.Human
                && i < panels.Length)
            {
                panels[i].onPlayerTalentsSelected += PlayerIsReady;
                panels[i].InitializePanels(heroes[i].GetPlayerNumber(), gameSettings);
            }
        }
        
        int numPlayers = heroes.Length;
        playersReady = new bool[numPlayers];    //By default, false

        //Initialize rounds settings
        roundsScorer = new RoundsScoreManager(gameSettings.RoundsSettings.numberOfRounds);

        //Fade
        fadeSprite.gameObject.SetActive(true);
        fadeSprite.enabled = true;

        // Assigns team scorers on Main HUD and Game HUD
        AssignScorers();

        //TextMode X Jugadores
        if (gameSettings.GameNetworkSettings.singleMode)
            playersLabel.text = I2.Loc.ScriptLocalization.Play.OneVsOne;
        else
            playersLabel.text = I2.Loc.ScriptLocalization.Play.TwoVsTwo;

        //Set online color in the rounds gui panel
        if (gameSettings.isOnline)
        {
            //Set black bg in both round panels
            for (int i = 0; i < roundPanelBackgrounds.Length; i++)
            {
                roundPanelBackgrounds[i].color = new Color(0, 0, 0, 0.5f);
            }

            //Set online text
            onlineModeLabel.text = I2.Loc.ScriptLocalization.Play.Online;
        }
        else
        {
            //Set red/blue color bg in both round panels
            roundPanelBackgrounds[0].color = new Color(0.874f, 0.384f, 0.392f, 0.25f);
            roundPanelBackgrounds[1].color = new Color(0.384f, 0.639f, 0.874f, 0.25f);

            //Set local text
            onlineModeLabel.text = I2.Loc.ScriptLocalization.Play.Local;

            // Only the offline path starts the first round from here.
            StartNextRound();
        }

        if (this.guiController != null)
        {
            this.guiController.NewCountDownStep(-1);
            this.guiController.SetActiveLoadingScreen(false);
        }
    }

    /// <summary>
    /// tripTime is taken off the selection time, e.g. a selectionTalentTime of 10 and a tripTime of
    /// 0.25 leaves 9.75 s to choose.
    /// </summary>
    public void StartNextRound(float tripTime = 0f)
    {
        match.CurrentGameState = Match.GameState.SelectTalents;

        if (soundManager != null)
        {
            List<SoundManagerParameter> roundParameter = new List<SoundManagerParameter>();
            // The current round number goes to the music as its "round" parameter, so the track
            // follows the scorer's round.
            roundParameter.Add(new SoundManagerParameter("round", roundsScorer.currentRound));

            soundManager.PlayMusic(SoundManager.SoundType.MusicArenaRound, this.transform.position, match.arenaAudioReference, roundParameter);
        }

        // Online, the ready flags are not cleared here and AI talents are not picked.
        if (!gameSettings.isOnline)
        {
            for (int i = 0; i < playersReady.Length; i++)
            {
                playersReady[i] = false;
            }
            //AI, choose talents randomly
            SetTalentsForIA();
        }

        selectionDuration = gameSettings.RoundsSettings.selectionTalentTime - tripTime;
        serverNotifiedTimeOver = false;

        // Kept so StopCurrentRound can halt the round if the game ends by disconnect.
        roundCoroutine = StartCoroutine(StartRound());
    }

    /// <summary>
    /// Gives each non-human slot a random build for the current round and marks it ready; slot i of
    /// CurrentHeroSelections is paired with heroes[i].
    /// </summary>
    private void SetTalentsForIA()
    {
        HeroCharacter[] heroes = match.GetAllPlayers();

        for (int i = 0; i < GameNetworkManager.CurrentHeroSelections.Length; i++)
        {
            if (GameNetworkManager.CurrentHeroSelections[i].ControllingEntity != ControllingEntity.Human)
            {
                int random = 0;
                switch (roundsScorer.currentRound)
                {
                    case 1:     //Basic talents
                        // The integer overload excludes its upper bound, so random is 1 or 2 and
                        // one of the two builds is always taken.
                        random = UnityEngine.Random.Range(1, 3);
                        switch (random)
                        {
                            case 1:     //Build 1
                                heroes[i].talentManager.build1BasicOffensive = true;
                                heroes[i].talentManager.build2BasicOffensive = false;
                                heroes[i].talentManager.build1BasicDefensive = true;
                                heroes[i].talentManager.build2BasicDefensive = false;
                                break;
                            case 2:     //Build 2
                                heroes[i].talentManager.build1BasicOffensive = false;
                                heroes[i].talentManager.build2BasicOffensive = true;
                                heroes[i].talentManager.build1BasicDefensive = false;
                                heroes[i].talentManager.build2BasicDefensive = true;
                                break;
                        }
                        break;
                    case 2:     //Ultimate talents
                        random = UnityEngine.Random.Range(1, 3);
                        switch (random)
                        {
                            case 1:     //Build 1
                                heroes[i].talentManager.build1UltimateOffensive = true;
                                heroes[i].talentManager.build2UltimateOffensive = false;
                                heroes[i].talentManager.build1UltimateDefensive = true;
                                heroes[i].talentManager.build2UltimateDefensive = false;
                                break;
                            case 2:     //Build 2
                                heroes[i].talentManager.build1UltimateOffensive = false;
                                heroes[i].talentManager.build2UltimateOffensive = true;
                                heroes[i].talentManager.build1UltimateDefensive = false;
                                heroes[i].talentManager.build2UltimateDefensive = true;
                                break;
                        }
                        break;
                    // For a round above 3 no case matches, no flags change, yet the slot is still
                    // marked ready below.
                    case 3:     //Special
                        random = UnityEngine.Random.Range(1, 3);
                        switch (random)
                        {
                            case 1:     //Special 1
                                heroes[i].talentManager.build1Special = true;
                                heroes[i].talentManager.build2Special = false;
                                break;
                            case 2:     //Special 2
                                heroes[i].talentManager.build1Special = false;
                                heroes[i].talentManager.build2Special = true;
                                break;
                        }
                        break;
                }

                PlayerIsReady(GameNetworkManager.CurrentHeroSelections[i].playerNumber);
            }
        }
    }

    /// <summary>
    /// Runs the whole round opening; when testMode and skipTalentSelection are both set it skips
    /// straight to a fade-in and the match start.
    /// </summary>
    IEnumerator StartRound()
    {   
        soundManager?.RestoreFXVolume();
        //Si no es test o es test pero no se salta la selección de talento
        if (!gameSettings.GameNetworkSettings.testMode || !gameSettings.GameNetworkSettings.skipTalentSelection)
        {
            //Fade
            Color color = fadeSprite.color;
            // Forcing full opacity first makes the fade-in always start from black, whatever alpha
            // a previous fade left.
            color.a = 1;
            fadeSprite.color = color;

            scoreCanvas.gameObject.SetActive(false);
            pjCanvas.gameObject.SetActive(false);
            topHudCanvas.gameObject.SetActive(false);
            fadeSprite.DOFade(0, gameSettings.RoundsSettings.fadeTime);
            talentsCamera.gameObject.SetActive(true);
            roundsGUI.gameObject.SetActive(true);

            if (_chatSystemManager != null)
            {
                _chatSystemManager.ChangeLocalPosition(ChatSystemManager.Positions.Rounds);
            }

            // Panels must be shown before waiting, or human players would have nothing to choose
            // from while the timer runs.
            ShowTalentsPanel();

            // Yielding the returned Coroutine suspends this routine until the selection loop ends.
            yield return WaitForTalentSelection();

            foreach (PanelTalentSelector panel in panels)
            {
                // Locks every panel so no choice can change once selection has ended.
                panel.BlockWindow();
            }

            fadeSprite.DOFade(1, gameSettings.RoundsSettings.fadeTime);
            // The real-time wait lets the fade reach black before the talent GUI and cameras are
            // swapped, hiding the switch.
            yield return SyncClock.Instance.WaitForRealSeconds(gameSettings.RoundsSettings.fadeTime);  

            roundsGUI.gameObject.SetActive(false);
            HideTalentsPanel();

            if (_chatSystemManager != null)
            {
                _chatSystemManager.ChangeLocalPosition(ChatSystemManager.Positions.Gameplay);
            }

            talentsCamera.gameObject.SetActive(false);
            teamOneCamera.gameObject.SetActive(true);

            //Música ambiente arena
            soundManager?.PlayMusic(SoundManager.SoundType.MusicArena, match.arenaAudioReference);

            fadeSprite.DOFade(0, gameSettings.RoundsSettings.fadeTime);

            if (guiController != null)
            {
                foreach (HeroCharacter hero in match.GetAllPlayers())
                {
                    // Hero stats are cleared only when a GUI controller was supplied.
                    hero.CleanHeroStats();
                }
                guiController.NewCountDownStep(3);
            }
            
            // Each countdown step waits 0.7 s of scaled time before its sound and vibration, then
            // the rest of cameraTransitionDuration in real time; with 1.5 that is 0.7 + 0.8, so
            // each camera is shown for about 1.5 s.
            yield return new WaitForSeconds(0.7f);      

            soundManager?.PlayOneShotSound(SoundManager.SoundType.Referee3, match.refereeReference);
            PADVibrationController.Instance.StartVibration(PADVibrationController.PADIndexType.All, 0.3f, 1f, 1f); //Vibration
            yield return SyncClock.Instance.WaitForRealSeconds(gameSettings.RoundsSettings.cameraTransitionDuration - 0.7f);

            teamOneCamera.gameObject.SetActive(false);
            teamTwoCamera.gameObject.SetActive(true);

            if (guiController != null)
            {
                guiController.NewCountDownStep(2);
            }
            
            yield return new WaitForSeconds(0.7f);
            
            soundManager?.PlayOneShotSound(SoundManager.SoundType.Referee2, match.refereeReference);
            PADVibrationController.Instance.StartVibration(PADVibrationController.PADIndexType.All, 0.3f, 1f, 1f); //Vibration
            yield return SyncClock.Instance.WaitForRealSeconds(gameSettings.RoundsSettings.cameraTransitionDuration - 0.7f);

            teamTwoCamera.gameObject.SetActive(false);
            refereeCamera.gameObject.SetActive(true);

            if (guiController != null)
            {
                guiController.NewCountDownStep(1);
            }
            
            yield return new WaitForSeconds(0.7f);
            
            soundManager?.PlayOneShotSound(SoundManager.SoundType.Referee1, match.refereeReference);
            PADVibrationController.Instance.StartVibration(PADVibrationController.PADIndexType.All, 0.3f, 1f, 1f); //Vibration
            yield return SyncClock.Instance.WaitForRealSeconds(gameSettings.RoundsSettings.cameraTransitionDuration - 0.7f);

            // Brings back the HUD canvases hidden when selection began.
            refereeCamera.gameObject.SetActive(false);
            scoreCanvas.gameObject.SetActive(true);
            topHudCanvas.gameObject.SetActive(true);
            pjCanvas.gameObject.SetActive(true);

            if (guiController != null)
            {
                guiController.NewCountDownStep(0);
            }
            
            yield return new WaitForSeconds(0.7f);

            soundManager?.PlayOneShotSound(SoundManager.SoundType.RefereeRedemption, match.refereeReference);
            PADVibrationController.Instance.StartVibration(PADVibrationController.PADIndexType.All, 1.4f, 0.3f, 0.3f); //Vibration
            
        }
        else
        {
            fadeSprite.DOFade(0, gameSettings.RoundsSettings.fadeTime);
        }

        // Controls are turned on before the last wait, so heroes can already move before InitGame
        // and FirstServe run.
        match.SetActiveHeroControls(true);

        yield return SyncClock.Instance.WaitForRealSeconds(gameSettings.RoundsSettings.cameraTransitionDuration);

        // From round 2 on, heroes get InitState after the serve, and special talents are started
        // after that.
        match.NotifyRealTimeMultiplayer(true);
        //Iniciar match
        match.InitGame();
        match.FirstServe();
        //Set hero status for new round
        if (roundsScorer.currentRound > 1)
        {
            InitializeHeros();
        }
        //Init Special talents
        match.InitSpecialTalents();

    }

    /// <summary>
    /// Halts the round opening and hides the round GUI, HUD and referee camera; the opening
    /// coroutine may still be running or already done.
    /// </summary>
    void StopCurrentRound()
    {
        if (roundCoroutine != null)
            StopCoroutine(roundCoroutine);

        refereeCamera.gameObject.SetActive(false);
        scoreCanvas.gameObject.SetActive(false);
        topHudCanvas.gameObject.SetActive(false);
        roundsGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// player is 1-based; online, only the local player's talent choice is sent through
    /// GameNetworkManager.
    /// </summary>
    public void PlayerIsReady(int player)
    {
        playersReady[player - 1] = true;

        if (gameSettings.isOnline && match.GetPlayer(player).heroNetwork.isLocalPlayer)
            GameNetworkManager.TalentSelected(player, match.GetPlayer(player).talentManager);
    }

    /// <summary>
    /// Records the winner in the slot of the current round.
    /// </summary>
    public void AssignRoundsWinnerOffline(int teamWinner)
    {
        roundsScorer.AssignRoundWinner(teamWinner);
    }

    /// <summary>
    /// Replaces the local score with the server's round and winners list.
    /// </summary>
    public void AssignRoundsWinnerOnline(int newRound, int[] serverRoundsWinner)
    {
        roundsScorer.CopyRoundsWinner(newRound, serverRoundsWinner);
    }

    /// <summary>
    /// Expects the round winner to be recorded already, so that AssignScorers and IsMatchEnded see
    /// it.
    /// </summary>
    public IEnumerator EndRound()
    {
        match.NotifyRealTimeMultiplayer(false);
        match.SetHeroStatsGeneration(false);

        AssignScorers();
        match.SetActiveHeroControls(false);

        match.CustomEndRound();

        if (roundsScorer.IsMatchEnded())
        {
            match.CurrentGameState = Match.GameState.Ended;

            // If team 1 won last, goal2 plays the effect; otherwise goal1 does.
            Goal loserGoal = roundsScorer.GetLastWinnerTeam() != 1 ? match.goal1 : match.goal2;
            loserGoal.WinEffect();
            // The extra 3 s real-time wait only happens when the match is over, leaving time for
            // the goal effect.
            yield return SyncClock.Instance.WaitForRealSeconds(3f);
        }

        fadeSprite.DOFade(1, gameSettings.RoundsSettings.fadeTime);

        yield return SyncClock.Instance.WaitForRealSeconds(gameSettings.RoundsSettings.fadeTime);

        if (guiController != null)
        {
            guiController.ClearGoalInfo();
        }

        // The reset gets the last round's winning team.
        match.ResetMatch(roundsScorer.GetLastWinnerTeam());

        // Online, nothing further happens here.
        if (!gameSettings.isOnline)
        {
            if (roundsScorer.IsMatchEnded())
            {
                StartCoroutine(EndGame());
            }
            else
            {
                // The round number is advanced before StartNextRound, so AI talents, music and
                // labels use the new round.
                roundsScorer.NextRound();
                StartNextRound();
            }
        }
    }

    /// <summary>
    /// A teamWinner of 0 means the winner is taken from the scorer; tripTime shortens both the
    /// final wait and the fade.
    /// </summary>
    public IEnumerator EndGame(float tripTime = 0f, int teamWinner = 0)
    {
        match.CurrentGameState = Match.GameState.Ended;
        GameNetworkManager.FlowManager.currentFlowState = FlowManager.FlowState.Endgame;
        match.NotifyRealTimeMultiplayer(false);
        
        if (_chatSystemManager != null)
        {
            _chatSystemManager.ChangeLocalPosition(ChatSystemManager.Positions.End);
        }

        if (teamWinner == 0)
        {
            teamWinner = roundsScorer.GetLastWinnerTeam();
        }
        //End game logic
        match.BeginEndGame(teamWinner);
        //Final fade
        yield return SyncClock.Instance.WaitForRealSeconds(gameSettings.RoundsSettings.finalFadeTime - tripTime);
        // Fades the overlay back to transparent once the final wait ends.
        fadeSprite.DOFade(0, gameSettings.RoundsSettings.fadeTime - tripTime);
    }

    /// <summary>
    /// Ignores the event when the leaving player is this instance's own player number.
    /// </summary>
    public void EndGameByDisconnect(int teamWinner, int playerNumberLeft)
    {
        //need this since we receive the event when we are the player that is leaving too
        if (playerNumberLeft == GameNetworkManager.Instance.GetPlayerNumber())
        {
            return;
        }

        EditorDebug.Log("End Game by disconnect. Team winner: " + teamWinner);

        // Stops the round opening first so it cannot keep running alongside EndGame.
        StopCurrentRound();

        int tW = teamWinner;

        StartCoroutine(EndGame(teamWinner: tW));
    }

    private void AssignScorers()
    {
        AssignTeamScorer(1, roundScorerTeam1HUD, roundScorerTeam1Panel);
        AssignTeamScorer(2, roundScorerTeam2HUD, roundScorerTeam2Panel);
    }

    /// <summary>
    /// Lights the first roundsWon icons up to RoundsForWin and stops at the HUD array length; with
    /// 3 rounds, RoundsForWin is 2, so a team with 1 win shows icon 0 lit and icon 1 off; the panel
    /// array is indexed with the same i.
    /// </summary>
    private void AssignTeamScorer(int team, Image[] roundScorerHUD, Image[] roundScorerPanel)
    {
        int roundsWon = roundsScorer.GetRoundsWon(team);
        for (int i = 0; i < roundsScorer.RoundsForWin(); i++)
        {
            if (i >= roundScorerHUD.Length)
                return;

            if (i < roundsWon)
            {
                roundScorerHUD[i].enabled = true;
                roundScorerPanel[i].enabled = true;
            }
            else
            {
                roundScorerHUD[i].enabled = false;
                roundScorerPanel[i].enabled = false;
            }
        }
    }

    private void InitializeHeros()
    {
        foreach (HeroCharacter hero in match.GetAllPlayers())
        {
            hero.InitState();
        }
    }

    #region Talent selection

    /// <summary>
    /// Returns the Coroutine so StartRound can yield on it.
    /// </summary>
    private Coroutine WaitForTalentSelection()
    {
        return StartCoroutine(WaitForTalentSelectionRoutine());
    }

    /// <summary>
    /// Each fixed step shows the rounded-up time, e.g. 2.3 shows 3, in green above redTimeRemaining
    /// and in red at or below it, then subtracts fixedDeltaTime and clamps at 0; online the timer
    /// can reach 0 without ending the loop.
    /// </summary>
    private IEnumerator WaitForTalentSelectionRoutine()
    {
        while (!IsSelectionFinished())
        {
            if (selectionDuration > gameSettings.RoundsSettings.redTimeRemaining)
                timeRemaining.text = "<color=green>" + Mathf.CeilToInt(selectionDuration) + "</color>";
            else
                timeRemaining.text = "<color=red>" + Mathf.CeilToInt(selectionDuration) + "</color>";

            if (selectionDuration > 0)
                selectionDuration -= Time.fixedDeltaTime;
            else
                selectionDuration = 0;

            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Only rounds 1 to 3 set the label; round 1 shows basic talents, round 2 ultimates and any
    /// later round special ones.
    /// </summary>
    void ShowTalentsPanel()
    {
        //Round name label
        switch (roundsScorer.currentRound)
        {
            case 1:
                roundNumberLabel.text = I2.Loc.ScriptLocalization.Gameplay.RoundsRound1;
                break;
            case 2:
                roundNumberLabel.text = I2.Loc.ScriptLocalization.Gameplay.RoundsRound2;
                break;
            case 3:
                roundNumberLabel.text = I2.Loc.ScriptLocalization.Gameplay.RoundsRound3;
                break;
        }

        HeroCharacter[] heroes = match.GetAllPlayers();
        for (int i = 0; i < panels.Length; i++)
        {
            //Si es menor que el nº de controles existentes, es local y la controla el humano
            if (i < heroes.Length && heroes[i].heroNetwork.isLocalPlayer && heroes[i].heroController.ControllingEntity == ControllingEntity.Human)
            {
                panels[i].AssignRoundValues(heroes[i], roundsScorer.currentRound == 1 ? PanelTalentSelector.TalentsToShow.Basics : (roundsScorer.currentRound == 2 ? PanelTalentSelector.TalentsToShow.Ultimates : PanelTalentSelector.TalentsToShow.Special));
                panels[i].Show(gameUiManager);
            }
            else
                panels[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides only the panels that ShowTalentsPanel could have shown, using the same test.
    /// </summary>
    void HideTalentsPanel()
    {
        HeroCharacter[] heroes = match.GetAllPlayers();
        for (int i = 0; i < panels.Length; i++)
        {
            if (i < heroes.Length && heroes[i].heroNetwork.isLocalPlayer && heroes[i].heroController.ControllingEntity == ControllingEntity.Human)
            {
                panels[i].Hide(false);
            }
        }
    }

    /// <summary>
    /// Offline, selection ends when the timer reaches 0 or every flag is set; an empty flag array
    /// counts as finished.
    /// </summary>
    bool IsSelectionFinished()
    {
        if (gameSettings.isOnline)
        {
            return serverNotifiedTimeOver;
        }
        
        if (selectionDuration <= 0)
        {
            return true;
        }

        for (int i = 0; i < playersReady.Length; i++)
        {
            if (!playersReady[i])
            {
                return false;
            }
        }

        return true;
    }

    #endregion

    #region NettworkInterface

    public void ServerSelectionFinish()
    {
        serverNotifiedTimeOver = true;
    }

    #endregion
}
