using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The match of the Volcano arena: the Match rules plus its capture event. The capture zones open
/// timeToReactivate seconds into a round and after each event (PoorlyAlligned). While they are
/// open, each team gains speedPoints per second for every zone of its own (or the central one)
/// that one of its heroes stands in. The first team to pointsForCapture wins the event
/// (Alligned): for eventDuration its goal is blocked and meteors fall on the other half, leaving
/// slowing floors. Zones nobody captures close after zonesDuration.
/// </summary>
public class Match2 : Match
{
    public enum EventStates { Waiting, PoorlyAlligned, Alligned }

    [SerializeField]
    private CaptureController[] capturePoints;
    [SerializeField, Tooltip("Equipo de cada punto de captura, en el mismo orden: 0 para la zona central")]
    private int[] capturePointTeams;
    [SerializeField]
    private BlockingGoal blockingGoal1;
    [SerializeField]
    private BlockingGoal blockingGoal2;

    public EventStates matchEventState { get; private set; }

    private Arena2Settings arenaSettings;
    /// <summary>
    /// Player numbers standing in each zone, as the zones report them.
    /// </summary>
    private List<int>[] playersInZone;
    private float[] teamPoints = new float[2];
    private Coroutine eventCycle;
    private Coroutine rain;

    public override void Initialize(GameSettings gameSettings, ArenaCollidersInitialize arenaColliders, GUIControlller guiController = null,
        SoundManager soundManager = null, ScoreManager scoreManager = null, RoundsManager roundsManager = null, MatchObserver matchObserver = null,
        ExternalAPISManager externalAPISManager = null, ChatSystemManager chatSystemManager = null, MetricsController metricsController = null,
        TestLauncherController testLauncherController = null)
    {
        base.Initialize(gameSettings, arenaColliders, guiController, soundManager, scoreManager, roundsManager, matchObserver,
            externalAPISManager, chatSystemManager, metricsController, testLauncherController);

        arenaSettings = (Arena2Settings)Resources.Load(Arena2Settings.arena2SettingsFile, typeof(Arena2Settings));
        playersInZone = new List<int>[capturePoints.Length];
        for (int i = 0; i < capturePoints.Length; i++)
        {
            capturePoints[i].Initialize(i, capturePointTeams[i], arenaSettings, this, soundManager, MatchNetwork);
            playersInZone[i] = new List<int>();
        }
        if (guiController != null)
        {
            guiController.InitializeArena2(arenaSettings.capturePointsTeam1, arenaSettings.capturePointsTeam2, arenaSettings.multiplierTxtPrefab);
        }
        matchEventState = EventStates.Waiting;
    }

    public override void InitGame()
    {
        base.InitGame();
        StopEvent();
        eventCycle = StartCoroutine(EventCycle());
    }

    public override void CustomEndRound()
    {
        base.CustomEndRound();
        StopEvent();
    }

    /// <summary>
    /// The first open zone that counts for the team, or null.
    /// </summary>
    public CaptureController GetActiveCapturePoint(int team)
    {
        return capturePoints.FirstOrDefault(capture => capture.isEnabled() && capture.IsFromTeam(team));
    }

    public bool IsBlockingGoal(int goalNumber)
    {
        BlockingGoal blockingGoal = goalNumber == 1 ? blockingGoal1 : blockingGoal2;
        return blockingGoal.isBlocking();
    }

    /// <summary>
    /// A hero entered (ConfirmInteract) or left (CancelInteract) the zone skillData.index; it comes
    /// through MatchNetwork on every client.
    /// </summary>
    public void ManageEvent(SkillData skillData)
    {
        List<int> players = playersInZone[skillData.index];
        CaptureController capture = capturePoints[skillData.index];
        if (skillData.eventType == SkillData.EventType.ConfirmInteract)
        {
            if (!players.Contains(skillData.playerOwner))
            {
                players.Add(skillData.playerOwner);
            }
            if (capture.isEnabled() && !capture.isCapturing())
            {
                capture.Capturing();
            }
        }
        else if (skillData.eventType == SkillData.EventType.CancelInteract)
        {
            players.Remove(skillData.playerOwner);
            if (players.Count == 0)
            {
                capture.Releasing();
            }
        }
    }

    private IEnumerator EventCycle()
    {
        while (true)
        {
            yield return new WaitForSeconds(arenaSettings.timeToReactivate);
            OpenZones();
            float closeTime = Time.time + arenaSettings.zonesDuration;
            yield return new WaitUntil(() => matchEventState != EventStates.PoorlyAlligned || Time.time >= closeTime);

            if (matchEventState == EventStates.PoorlyAlligned)
            {
                CloseZones(false);
                PlayRefereeSound(SoundManager.SoundType.RefereeVolcanoNoCapturing);
                matchEventState = EventStates.Waiting;
                continue;
            }

            // Won: the event lasts its duration, then the blocked goal opens again.
            yield return new WaitForSeconds(arenaSettings.eventDuration);
            LowerBlockingGoals();
            matchEventState = EventStates.Waiting;
        }
    }

    private void OpenZones()
    {
        teamPoints[0] = 0;
        teamPoints[1] = 0;
        UpdateEventUI(0);
        foreach (CaptureController capture in capturePoints)
        {
            capture.Activate();
        }
        matchEventState = EventStates.PoorlyAlligned;
        PlayRefereeSound(SoundManager.SoundType.RefereeVolcanoStartCapturing);
    }

    /// <summary>
    /// Zones close with no one inside as far as the match knows, since a collider switched off
    /// reports no exits.
    /// </summary>
    private void CloseZones(bool captured)
    {
        for (int i = 0; i < capturePoints.Length; i++)
        {
            if (captured && capturePoints[i].isEnabled())
            {
                capturePoints[i].CapturedEffect();
            }
            capturePoints[i].Deactivate();
            playersInZone[i].Clear();
        }
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        if (matchEventState != EventStates.PoorlyAlligned || !IsGameplayActive())
        {
            return;
        }

        for (int team = 1; team <= 2; team++)
        {
            teamPoints[team - 1] += arenaSettings.speedPoints * ZonesHeld(team) * Time.fixedDeltaTime;
        }
        UpdateEventUI(ZonesHeld(GetLocalTeam()));

        for (int team = 1; team <= 2; team++)
        {
            if (teamPoints[team - 1] >= arenaSettings.pointsForCapture)
            {
                WinEvent(team);
                return;
            }
        }
    }

    /// <summary>
    /// Open zones that count for the team and have one of its heroes inside.
    /// </summary>
    private int ZonesHeld(int team)
    {
        int held = 0;
        for (int i = 0; i < capturePoints.Length; i++)
        {
            if (capturePoints[i].isEnabled() && capturePoints[i].IsFromTeam(team) && playersInZone[i].Any(player => GetPlayer(player).GetTeam() == team))
            {
                held++;
            }
        }
        return held;
    }

    /// <summary>
    /// Points go to the GUI on a 0 to 100 scale, with the local team's zone count as multiplier.
    /// </summary>
    private void UpdateEventUI(int multiplier)
    {
        if (guiController != null)
        {
            guiController.UpdatePossessionUI(Mathf.Min(100, teamPoints[0] * 100 / arenaSettings.pointsForCapture),
                Mathf.Min(100, teamPoints[1] * 100 / arenaSettings.pointsForCapture));
            guiController.UpdateMultiplierTxt(multiplier);
        }
    }

    /// <summary>
    /// The team's heroes in zones score the arena objective; its goal is blocked and the rain falls
    /// on the other half.
    /// </summary>
    private void WinEvent(int team)
    {
        if (scoreManager != null)
        {
            foreach (int player in playersInZone.SelectMany(players => players).Distinct().Where(player => GetPlayer(player).GetTeam() == team))
            {
                scoreManager.objectiveArena(player);
            }
        }
        CloseZones(true);
        matchEventState = EventStates.Alligned;
        PlayRefereeSound(SoundManager.SoundType.RefereeVolcanoWinEvent);

        if (team == 1)
        {
            blockingGoal1.Initialize(1, this);
        }
        else
        {
            blockingGoal2.Initialize(2, this);
        }
        rain = StartCoroutine(Rain(team == 1 ? 2 : 1));
    }

    /// <summary>
    /// Meteors fall one at a time, minRangeEventObject to maxRangeEventObject seconds apart, for the
    /// event's duration.
    /// </summary>
    private IEnumerator Rain(int team)
    {
        float endTime = Time.time + arenaSettings.eventDuration;
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(arenaSettings.minRangeEventObject, arenaSettings.maxRangeEventObject));
            if (Time.time >= endTime)
            {
                yield break;
            }
            StartCoroutine(DropRainObject(RainPosition(team)));
        }
    }

    /// <summary>
    /// A point of the team's half at least rainObjectdistanceToCaptureZones from every zone (the
    /// last draw after ten tries).
    /// </summary>
    private Vector3 RainPosition(int team)
    {
        Vector3 position;
        int tries = 0;
        do
        {
            position = GetRandomPositionByTeam(team);
            tries++;
        } while (tries < 10 && capturePoints.Any(capture =>
            Vector3.Distance(new Vector3(capture.transform.position.x, 0, capture.transform.position.z), position) < arenaSettings.rainObjectdistanceToCaptureZones));
        return position;
    }

    /// <summary>
    /// The meteor falls from rainObjectHeight over its mark; where it lands a floor object slows
    /// the heroes.
    /// </summary>
    private IEnumerator DropRainObject(Vector3 position)
    {
        Transform mark = spawnPool.Spawn(arenaSettings.rainObjectMark, position, Quaternion.identity);
        Transform rainObject = spawnPool.Spawn(arenaSettings.rainObject, position + Vector3.up * arenaSettings.rainObjectHeight, Quaternion.identity);
        while (rainObject.position.y > position.y)
        {
            rainObject.position += Vector3.down * arenaSettings.rainObjectfallVelocity * Time.deltaTime;
            yield return null;
        }
        spawnPool.Despawn(rainObject);
        spawnPool.Despawn(mark);

        Transform floorObject = spawnPool.Spawn(arenaSettings.floorObject, position, Quaternion.identity);
        floorObject.GetComponent<FloorObject>().Initialize(arenaSettings, spawnPool);
    }

    private void LowerBlockingGoals()
    {
        blockingGoal1.ActivateBlockingGoal(false);
        blockingGoal2.ActivateBlockingGoal(false);
    }

    /// <summary>
    /// Ends whatever part of the event is running and empties the points.
    /// </summary>
    private void StopEvent()
    {
        if (eventCycle != null)
        {
            StopCoroutine(eventCycle);
            eventCycle = null;
        }
        if (rain != null)
        {
            StopCoroutine(rain);
            rain = null;
        }
        CloseZones(false);
        LowerBlockingGoals();
        teamPoints[0] = 0;
        teamPoints[1] = 0;
        UpdateEventUI(0);
        matchEventState = EventStates.Waiting;
    }

    private void PlayRefereeSound(SoundManager.SoundType soundType)
    {
        if (soundManager != null)
        {
            soundManager.PlayOneShotSound(soundType, refereeReference);
        }
    }
}
