using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's network part: goal impacts, goal hp and shield changes, goal modifiers and the
/// arena events of Match2 go out through Photon to every client, the sender included, and are
/// applied to the match's goals when they come back. Hp changes are applied at once offline.
/// </summary>
public class MatchNetwork : Photon.MonoBehaviour
{
    public static MatchNetwork Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    #region Character selection

    private Coroutine startCharSelectCoroutine;

    /// <summary>
    /// Called once every player of a found match has sent the ready signal: after the same 2
    /// seconds as the match against the computer (MatchmakingManager), the character selection
    /// starts with its 30 seconds.
    /// </summary>
    public void StartCharSelectCoroutine()
    {
        startCharSelectCoroutine = StartCoroutine(StartCharSelect());
    }

    private IEnumerator StartCharSelect()
    {
        yield return new WaitForSeconds(2f);
        startCharSelectCoroutine = null;
        PixelCustomMenuSystem.GameAction.onStartCharacterSelection.InvokeIfNotNull(30f);
    }

    /// <summary>
    /// Called when the found match is left: a pending start of the selection is dropped.
    /// </summary>
    public void StopStartCharSelectCoroutine()
    {
        if (startCharSelectCoroutine != null)
            StopCoroutine(startCharSelectCoroutine);
    }

    #endregion

    #region Goals

    /// <summary>
    /// Sent by the client whose goal the ball hit; goalData holds the hit as that client saw it.
    /// </summary>
    public void SendGoalImpact(GoalData goalData)
    {
        goalData.localClock = PhotonNetwork.timeFloat;

        if (Match.Instance.GetGameSettings().GameNetworkSettings.CanSendRPC())
        {
            byte[] goalDataBytes = WoRTools.Serialize(goalData.GetInternal());
            photonView.RPC("Rpc004GoalImpact", PhotonTargets.AllViaServer, goalDataBytes);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    public void Rpc004GoalImpact(byte[] goalDataBytes)
    {
        GoalData goalData = new GoalData(WoRTools.Deserialize<MessageData.GoalData>(goalDataBytes));

        goalData.remoteClock = PhotonNetwork.timeFloat;
        goalData.tripTime = goalData.remoteClock - goalData.localClock;

        BallController ball = Match.Instance.manageBall.GetBallController(goalData.idBall);

        StartCoroutine(RemoteGoal(goalData, ball));
    }

    /// <summary>
    /// Applies a goal hit that came over the network once the visual ball reaches the goal: after
    /// the ball's own apply delay (for a ball launched by another player, the part of that
    /// player's delay its trip did not use), less the frames the goal message itself travelled.
    /// Example: apply delay 6 and a 0.04 s trip at a 0.02 s step wait 4 frames. As offline, a goal
    /// already at 0 hp takes no more hits.
    /// </summary>
    public IEnumerator RemoteGoal(GoalData goalData, BallController ball)
    {
        int delay;
        if (!ball.ballControllerParameters.isRemote)
            delay = ball.ballControllerParameters.launchApplyFrameDelay;
        else
            delay = ball.ballControllerParameters.otherLaunchApplyDelay - ball.ballControllerParameters.tripDelayFrames;

        delay -= SyncClock.DelayToFrames(goalData.tripTime);

        if (delay > 0)
            yield return SyncClock.Instance.WaitForFrames(delay);

        Goal goal = Match.Instance.GetGoal(goalData.goalNumber);

        if (goal.hp > 0)
            goal.LocalBallImpact(goalData, ball);
    }

    public void SendAddShield(int goalNumber, float ammount)
    {
        if (Match.Instance.GetGameSettings().GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc005AddShield", PhotonTargets.AllViaServer, goalNumber, ammount);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    public void Rpc005AddShield(int goalNumber, float ammount)
    {
        Goal goal = Match.Instance.GetGoal(goalNumber);
        goal.SetShield(goal.shield + ammount);
    }

    /// <summary>
    /// Skills heal (or, with a negative amount, hurt) a goal through here online and offline. The
    /// goal takes it only as Goal.CheckLocalAddHP allows: above 0 and below its initial hp, or any
    /// loss.
    /// </summary>
    public void SendAddHp(int goalNumber, int playerNumber, SkillData.SkillType skillType, float ammount)
    {
        if (Match.Instance.GetGameSettings().isOnline)
        {
            if (Match.Instance.GetGameSettings().GameNetworkSettings.CanSendRPC())
            {
                photonView.RPC("Rpc007AddHp", PhotonTargets.AllViaServer, goalNumber, playerNumber, ammount);
                PhotonNetwork.SendOutgoingCommands();
            }
        }
        else
        {
            AddHp(goalNumber, playerNumber, ammount);
        }
    }

    [PunRPC]
    public void Rpc007AddHp(int goalNumber, int playerNumber, float ammount)
    {
        AddHp(goalNumber, playerNumber, ammount);
    }

    private void AddHp(int goalNumber, int playerNumber, float ammount)
    {
        Goal goal = Match.Instance.GetGoal(goalNumber);

        if (goal.CheckLocalAddHP(ammount))
            goal.AddHP(ammount, playerNumber);
    }

    #endregion

    #region Goal modifiers

    /// <summary>
    /// Online counterpart of GoalManager.AddModifier: every client records the modifier under the
    /// id the sender gave it.
    /// </summary>
    public void SendAddGoalModifier(GoalManager.GoalModifierData.ModifierType modType, int goal, int id, float coef)
    {
        if (Match.Instance.GetGameSettings().GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc011AddGoalModifier", PhotonTargets.AllViaServer, (int)modType, goal, id, coef);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    public void Rpc011AddGoalModifier(int modType, int goal, int id, float coef)
    {
        GoalManager goalManager = Match.Instance.goalManager;

        if (goalManager.modifiers == null)
            goalManager.modifiers = new List<GoalManager.GoalModifierData>();

        goalManager.modifiers.Add(new GoalManager.GoalModifierData((GoalManager.GoalModifierData.ModifierType)modType, goal, id, coef));
    }

    public void SendRemoveGoalModifier(int id)
    {
        if (Match.Instance.GetGameSettings().GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc014RemoveGoalModifier", PhotonTargets.AllViaServer, id);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    public void Rpc014RemoveGoalModifier(int id)
    {
        GoalManager goalManager = Match.Instance.goalManager;

        if (goalManager.modifiers != null)
            goalManager.modifiers.RemoveAll(modifier => modifier.id == id);
    }

    #endregion

    #region Match2

    /// <summary>
    /// Capture zone events (a hero entering or leaving a zone) reach Match2 on every client online,
    /// and directly offline.
    /// </summary>
    public void SendMatch2Event(SkillData skillData)
    {
        if (Match.Instance.GetGameSettings().isOnline)
        {
            skillData.localClock = PhotonNetwork.timeFloat;

            if (Match.Instance.GetGameSettings().GameNetworkSettings.CanSendRPC())
            {
                photonView.RPC("Rpc010Match2Event", PhotonTargets.AllViaServer, WoRTools.Serialize(skillData.GetInternal()));
                PhotonNetwork.SendOutgoingCommands();
            }
        }
        else
        {
            ((Match2)Match.Instance).ManageEvent(skillData);
        }
    }

    [PunRPC]
    public void Rpc010Match2Event(byte[] skillDataBytes)
    {
        SkillData skillData = new SkillData(WoRTools.Deserialize<MessageData.SkillData>(skillDataBytes));

        skillData.remoteClock = PhotonNetwork.timeFloat;
        skillData.tripTime = skillData.remoteClock - skillData.localClock;

        ((Match2)Match.Instance).ManageEvent(skillData);
    }

    #endregion
}
