/*
 * Watches a running match and forces a reset serve when play stalls. Every ball launch,
 * reflection, serve, reception, clearance or release pushes a deadline ballMatchTimeToWait seconds
 * ahead. FixedUpdate resets the match once that deadline passes or a hero falls to y <= -1.
 * Initialize must run first to subscribe to the ball events and fetch the heroes, and no check
 * runs until the first ball event sets init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MatchObserver: MonoBehaviour
{
    /// <summary>
    /// Absolute realtimeSinceStartup deadline; reaching it without a ball event counts as a stalled
    /// ball.
    /// </summary>
    private float lastTimeMatchBallStopChecked;
    private HeroCharacter[] heros;
    private GameSettings settings;
    private List<SkillsNature> activeSkills;
    private List<SkillsNature> activeFakeBalls;
    private Match match;
    private GameNetworkManager GameNetworkManager;
    private bool init;
    /// <summary>
    /// Team reported by the ball's controller at the last ball event; 0 or less makes ResetMatch
    /// pick a random goal.
    /// </summary>
    private int lastTeam;
    private ObserverPattern.Observer<BallVisual> ballObserver;

    [Serializable] public class CheckData
    {
        public HeroCharacter hero;
        public SkillsNature skill;
        public float lastTime;
    }
    private List<CheckData> heroSkillingData = new List<CheckData>();
    private float maxSkillingTime = 10;
    /// <summary>
    /// Seconds of ball inactivity tolerated, e.g. an event at time 100 sets the deadline to 104.
    /// </summary>
    private float ballMatchTimeToWait = 4;

    // Use this for initialization
    public void Initialize(Match match, GameNetworkManager gameNetworkManager, GameSettings settings)
    {
        BallVisual.OnAnyBallLaunched += BallNewMove;
        BallVisual.OnAnyBallReflected += BallNewMove;
        BallVisual.OnBallServe += BallNewMove;
        // The same observer instance must reach the Remove calls in OnDestroy.
        ballObserver = new ObserverPattern.Observer<BallVisual>(BallNewMove);
        BallVisual.OnBallReceptionAddObserver(ballObserver);
        BallVisual.OnBallClearanceAddObserver(ballObserver);
        BallVisual.OnBallReleaseAddObserver(ballObserver);
        this.match = match;
        this.GameNetworkManager = gameNetworkManager;
        this.settings = settings;
        // The heroes are fetched once, so CheckFallFromArena only checks these.
        heros = match.GetAllPlayers();
    }

    private void FixedUpdate()
    {
        if (!init)
            return;

        if(!match.IsGameplayActive())
            return;

        // The || stops at the first true, so a stalled-ball reset skips the fall check that frame.
        if(MatchBallStopped() || IsBallOutsideField() || CheckFallFromArena())
            ResetMatch();
    }

    private void ResetMatch()
    {
        EditorTools.EditorDebug.LogError("Enviando ResetMatch en MatchObserver");
        // Pushing the deadline first stops the next FixedUpdate from issuing another reset before
        // a new ball event arrives.
        SetLastTimeMatchBallStopChecked();
        match.ResetPlayers();
        match.PausePossesion();
        int goal = lastTeam;
        if(goal <= 0)
        {
            // Range(0, 100) yields 0 to 99; odd gives goal 2, even gives 1, e.g. 37 -> 2, 42 -> 1.
            goal = UnityEngine.Random.Range(0, 100) % 2 != 0 ? 2 : 1;
        }
        ServeData data = new ServeData(){
            goal = goal,
            firstServe = false,
            reset = true,
            localDelay = SyncClock.Instance.GetDelayTime()
        };
		match.SendServe(data);
    }

    public void NewServe()
    {
        SetLastTimeMatchBallStopChecked();
    }

    private void BallNewMove(BallVisual ball)
    {
        if(!init)
        {
            // Enables the FixedUpdate checks, so no reset happens before the ball has moved once.
            init = true;
        }
        lastTeam = ball.ballController.GetLastTeam();
        SetLastTimeMatchBallStopChecked();
    }

    private void SetLastTimeMatchBallStopChecked()
    {
        lastTimeMatchBallStopChecked = UnityEngine.Time.realtimeSinceStartup + ballMatchTimeToWait;
    }

    private bool MatchBallStopped()
    {
        if(lastTimeMatchBallStopChecked < UnityEngine.Time.realtimeSinceStartup)
        {
            EditorTools.EditorDebug.LogError("Balón sin acciones en demasiado tiempo, reseteando.");
            // Re-armed here so one stall gives one reset per window.
            lastTimeMatchBallStopChecked = UnityEngine.Time.realtimeSinceStartup + ballMatchTimeToWait;
            return true;
        }
        return false;
    }

    private bool IsBallOutsideField()
    {
      return false;
    }

    private bool CheckFallFromArena()
    {
        //Sale del campo cayendo
        for (int i = 0; i < heros.Length; i++)
        {
            if (heros[i] != null)
            {
                if (heros[i].myTransform.position.y <= -1)
                {
                    // Team 1 goes back to x = -2, any other team to x = 2.
                    if (heros[i].GetTeam() == 1)
                        heros[i].myTransform.position = new Vector3(-2, 1.5f, 0);
                    else
                        heros[i].myTransform.position = new Vector3(2, 1.5f, 0);

                    heros[i].heroVisual.myTransform.position = heros[i].myTransform.position;
                    Debug.LogError("Un hero se ha caido del campo, reseteando.");
                    // Returns on the first fallen hero; the rest are checked on later frames.
                    return true;
                }
            }
        }
        return false;
    }

    private void OnDestroy()
    {
        BallVisual.OnAnyBallLaunched -= BallNewMove;
        BallVisual.OnAnyBallReflected -= BallNewMove;
        BallVisual.OnBallServe -= BallNewMove;
        BallVisual.OnBallReceptionRemoveObserver(ballObserver);
        BallVisual.OnBallClearanceRemoveObserver(ballObserver);
        BallVisual.OnBallReleaseRemoveObserver(ballObserver);
    }
}
