using UnityEngine;

/// <summary>
/// The ball's network part. Reflections and speed changes that skills make on the ball go out
/// through Photon to every client, the sender included, and each client confirms them on the ball
/// with the trip time counted in. Offline a reflection is confirmed at once.
/// </summary>
public class BallNetwork : Photon.MonoBehaviour
{
    private BallController ballController;
    private GameSettings gameSettings;
    private Match match;

    public void Initialize(BallController ballController, GameSettings gameSettings, Match match, int idBall)
    {
        this.ballController = ballController;
        this.gameSettings = gameSettings;
        this.match = match;
    }

    #region Reflect

    /// <summary>
    /// ballData already holds the reflected state and the sender's apply delay (BallController
    /// .Reflect). Online it carries the ball's id and the network clock.
    /// </summary>
    public void SendReflect(ModifierData ballData)
    {
        ballData.idBall = ballController.idBall;

        if (gameSettings.isOnline)
        {
            float clockOrTripTime = PhotonNetwork.timeFloat;

            if (gameSettings.GameNetworkSettings.CanSendRPC())
            {
                byte[] ballDataBytes = WoRTools.Serialize(ballData.GetInternal());
                photonView.RPC("Rpc002Reflect", PhotonTargets.AllViaServer, clockOrTripTime, ballDataBytes);
                PhotonNetwork.SendOutgoingCommands();
            }
        }
        else
        {
            // Offline the reflection is this client's own and arrives with no trip.
            ballData.isLocal = true;
            ballData.confirmationDelayFrames = 0;
            ballController.ConfirmReflect(ballData);
        }
    }

    /// <summary>
    /// A reflection by another player hands the ball's flight to that player, so the ball takes
    /// the sender's apply delay and the trip frames as its remote values.
    /// </summary>
    [PunRPC]
    public void Rpc002Reflect(float clockOrTripTime, byte[] ballDataBytes)
    {
        ModifierData ballData = new ModifierData(WoRTools.Deserialize<MessageData.ModifierData>(ballDataBytes));
        BallController ball = match.manageBall.GetBallController(ballData.idBall);

        ReceiveTiming(ballData, clockOrTripTime);

        if (ballData.isLocal)
            ball.SetRemoteValues(0, 0, false);
        else
            ball.SetRemoteValues(ballData.launchApplyFrameDelay, ballData.confirmationDelayFrames, true);

        ball.ConfirmReflect(ballData);
    }

    #endregion

    #region Speed modification

    /// <summary>
    /// Online only: offline the skill applies the change to the ball itself.
    /// </summary>
    public void SendBallSpeedModification(ModifierData modifierData)
    {
        modifierData.idBall = ballController.idBall;

        float clockOrTripTime = PhotonNetwork.timeFloat;

        if (gameSettings.GameNetworkSettings.CanSendRPC())
        {
            byte[] ballDataBytes = WoRTools.Serialize(modifierData.GetInternal());
            photonView.RPC("Rpc003BallSpeedModification", PhotonTargets.AllViaServer, clockOrTripTime, ballDataBytes);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// The ball keeps its flight owner; only the sender's apply delay is taken for a change made by
    /// another player, since ModifySpeed measures the catch-up against it.
    /// </summary>
    [PunRPC]
    public void Rpc003BallSpeedModification(float clockOrTripTime, byte[] ballDataBytes)
    {
        ModifierData modifierData = new ModifierData(WoRTools.Deserialize<MessageData.ModifierData>(ballDataBytes));
        BallController ball = match.manageBall.GetBallController(modifierData.idBall);

        ReceiveTiming(modifierData, clockOrTripTime);

        if (!modifierData.isLocal)
            ball.ballControllerParameters.otherLaunchApplyDelay = modifierData.launchApplyFrameDelay;

        ball.ModifySpeed(modifierData);
    }

    #endregion

    /// <summary>
    /// The trip is rounded to whole physics steps: 0.06 s at a 0.02 s step is 3 frames. The change
    /// is local when its owner is this client's player; otherwise it gets this client's delay.
    /// </summary>
    private void ReceiveTiming(ModifierData data, float clockOrTripTime)
    {
        data.tripTime = PhotonNetwork.timeFloat - clockOrTripTime;
        data.confirmationDelayFrames = SyncClock.DelayToFrames(data.tripTime);

        if (data.playerOwner == match.GetLocalPlayer())
        {
            data.isLocal = true;
        }
        else
        {
            data.isLocal = false;
            data.remoteDelay = SyncClock.Instance.GetDelayTime();
        }
    }
}
