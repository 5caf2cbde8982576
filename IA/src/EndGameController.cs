/*
 * Runs the end-of-match screen flow. It shows a winner announcement, then a reward screen for
 * ranked games or test mode, and finally the stats screen. Initialize must run first, because it
 * hides the three panels and caches the controller components that later steps call. StartEndPhase
 * stores the match context and starts one coroutine that drives the panels in order, switching
 * from the winning team's camera to the main camera once the announcement is over. Reward data
 * arrives separately through ReceiveCallBackData, and a ranked game shows rewards only if that
 * data has arrived by the time the sync wait finishes.
 */
using System.Collections;
using System.Collections.Generic;
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using Sirenix.OdinInspector;
using UnityEngine;

public class EndGameController : MonoBehaviour
{
    [System.Serializable]
    public class Settings
    {
        public float TimeBetweenPanels;
        public float TimeToShowAllRewards;
        public float MinTimeToShowStats;
    }
    /// <summary>
    /// Which panel phase is on screen; each Show method sets it as it switches panels.
    /// </summary>
    private enum CurrentState
    {
        None,
        WinnerAnnounce,
        Reward,
        Stats,
    }

    private CurrentState _currentState;

    [SerializeField] private GameObject _winnerPanel;
    [SerializeField] private GameObject _rewardsPanel;
    [SerializeField] private GameObject _statsPanel;
    [SerializeField] private Camera[] _teamCameras;
    [SerializeField] private Camera _mainCamera;
    [SerializeField] private PixelCustomMenuSystem.UIManager gameUIManager;

    private GameSettings _gameSettings;
    private Match _match;
    private GameNetworkManager _gameNetworkManager;

    private RewardScreenController _rewardScreenRef;
    private EndGameStatsController endStatsController;
    private WinnerAnnounceController winnerAnnounceController;

    /// <summary>
    /// Set by ReceiveCallBackData; EndPhaseSequence reads it once, right after the ranked sync
    /// wait, to decide whether the reward screen runs.
    /// </summary>
    private bool _callBackDataReceived;
    private EndMatchCallbackData _callBackData;
    /// <summary>
    /// True once ChangeCamera has moved the view to the main camera; ShowTeamWinner clears it, and
    /// ShowStatsPanel calls ChangeCamera only while it is false.
    /// </summary>
    private bool _cameraMainEnabled;
    private GUISettings settings;
    private PathologicalGames.SpawnPool spawnPool;
    /// <summary>
    /// Must be called before StartEndPhase: it resets the state and the callback flag, hides all
    /// three panels, and fetches the reward, stats and winner controllers from their panel objects.
    /// </summary>
    public void Initialize(GUISettings settings, PathologicalGames.SpawnPool spawnPool)
    {
        this.settings = settings;
        this.spawnPool = spawnPool;
        _currentState = CurrentState.None;

        _winnerPanel.SetActive(false);
        _rewardsPanel.SetActive(false);
        _statsPanel.SetActive(false);
        _callBackDataReceived = false;

        _rewardScreenRef = _rewardsPanel.GetComponent<RewardScreenController>();
        endStatsController = _statsPanel.GetComponent<EndGameStatsController>();
        winnerAnnounceController = _winnerPanel.GetComponent<WinnerAnnounceController>();
        winnerAnnounceController.Initialize(settings, spawnPool);
    }

    /// <summary>
    /// teamWinner is 1-based: the camera switches use _teamCameras[teamWinner - 1], so team 1 uses
    /// element 0 and the value must stay within 1 and the array length.
    /// </summary>
    public void StartEndPhase(GameSettings gameSettings, Match match, GameNetworkManager GameNetworkManager, int teamWinner)
    {
        _gameSettings = gameSettings;
        _gameNetworkManager = GameNetworkManager;
        _match = match;

        StartCoroutine(EndPhaseSequence(teamWinner));
    }

    public void ChangeRematchStatus(int player, int type)
    {
        endStatsController.ChangeRematchStatus(player, type);
    }

    /// <summary>
    /// The data counts for the reward screen only if it lands before EndPhaseSequence finishes its
    /// sync wait in a ranked game.
    /// </summary>
    public void ReceiveCallBackData(EndMatchCallbackData callBackData)
    {
        _callBackData = callBackData;
        EditorTools.EditorDebug.Log("Win Money: " + callBackData.WinMoney);
		EditorTools.EditorDebug.Log("Base Money: " + callBackData.BaseMoney);
		EditorTools.EditorDebug.Log("Ponderage Money: " + callBackData.PonderagedMoney);
        _callBackDataReceived = true;
    }

    /// <summary>
    /// The announcement stays up for a fixed 5 seconds. On the ranked path the reward coroutine is
    /// started on the reward controller and yielded on, so the stats panel waits until the reward
    /// phase has ended. When the data never arrived, the reward screen is skipped and the stats
    /// follow straight after the announcement.
    /// </summary>
    private IEnumerator EndPhaseSequence(int teamWinner)
    {
        ShowTeamWinner(teamWinner);
        yield return new WaitForSeconds(5f);
        var myTeam = Match.Instance.GetLocalTeam();
        if (_gameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineRanked || _gameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.IARanked)
        {
            yield return new WaitForPlayfabSync();
            if (_callBackDataReceived)
            {
                ShowRewardPanel(teamWinner);
                yield return _rewardScreenRef.StartCoroutine(_rewardScreenRef.StartRewardPhase(_gameSettings, _match,_callBackData));
            }
        }

        // In test mode the reward screen runs with fixed sample rewards after any ranked reward
        // phase, so a ranked game in test mode goes through the reward phase twice.
        if(GameNetworkManager.Instance.GameSettings.GameNetworkSettings.testMode)
        {
            EndMatchCallbackData callBackTest = new EndMatchCallbackData
            {
                BaseExperience = 100,
                PonderagedExperience = 100,
                WinExperience = 100,
                BaseMoney = 500,
                PonderagedMoney = 300,
                WinMoney = 200,
                PlayerLevelUpRewards = new EndMatchReward
                {
                    Diamonds = 10,
                    Gold = 200
                },
                CharacterLevelUpRewards = new EndMatchReward
                {
                    Diamonds = 10,
                    Gold = 200
                },
                ELODelta = 50,
                RandomChest = "orangeChest"

            };
            ShowRewardPanel(teamWinner);
            
            yield return _rewardScreenRef.StartCoroutine(_rewardScreenRef.StartRewardPhase(_gameSettings, _match,callBackTest));
        }
        ShowStatsPanel(teamWinner);
    }

    private void ShowTeamWinner(int teamWinner)
    {
        _currentState = CurrentState.WinnerAnnounce;
        winnerAnnounceController.EnableTeamWinner(teamWinner, _mainCamera, _teamCameras);
        _winnerPanel.SetActive(true);
        _rewardsPanel.SetActive(false);
        _statsPanel.SetActive(false);

        _cameraMainEnabled = false;
    }

    /// <summary>
    /// Hides the winning team's camera and enables the main camera without setting
    /// _cameraMainEnabled, so ShowStatsPanel still calls ChangeCamera and repeats the same switch.
    /// </summary>
    private void ShowRewardPanel(int teamWinner)
    {
        _currentState = CurrentState.Reward;
        _winnerPanel.SetActive(false);
        _rewardsPanel.SetActive(true);
        _statsPanel.SetActive(false);
        
        _teamCameras[teamWinner-1].gameObject.SetActive(false);
        _mainCamera.gameObject.SetActive(true);
    }

    private void ShowStatsPanel(int teamWinner)
    {
        _currentState = CurrentState.Stats;
        _winnerPanel.SetActive(false);
        _rewardsPanel.SetActive(false);
        if(!_cameraMainEnabled)
            ChangeCamera(teamWinner);

        // Values are assigned before Show so the window opens with this match's data.
        endStatsController.AssignValues(_gameSettings, _gameNetworkManager , teamWinner);
        endStatsController.Show(gameUIManager);
    }

    void ChangeCamera(int teamWinner)
    {
        _cameraMainEnabled = true;
        _teamCameras[teamWinner - 1].gameObject.SetActive(false);
        _mainCamera.gameObject.SetActive(true);
    }

}
