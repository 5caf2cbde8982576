/*
 * Drives the trail attached to a ball launched by the support droid. EnableEffect parents the
 * effect to the ball's transform. UpdateEffect keeps it facing the ball's velocity, and
 * DisableEffect returns it to the spawn pool after a one-second delay.
 */
using UnityEngine;

public class SupportDroidBallEffect : MonoBehaviour, IBallEffect {

    private Transform myTransform;
    private BallVisual ball;
    private PathologicalGames.SpawnPool spawnPool;
    private float trailDisabletime = 1.0f;

    public void EnableEffect(BallVisual ball, PathologicalGames.SpawnPool spawnPool) {
        this.spawnPool = spawnPool;
        // The transform is cached once and kept when the pooled effect is reused.
        if (myTransform == null) {
            myTransform = transform;
        }

        this.ball = ball;

        myTransform.position = ball.myTransform.position;
        myTransform.SetParent(ball.myTransform);
    }
 
    public void UpdateEffect() {
        myTransform.localRotation = new Quaternion(0, 0, 0, 0);
        Vector3 ballVelocity = ball.myRigidbody.velocity;
        // The direction is updated only while the ball moves, because a zero velocity normalises
        // to zero and has no direction.
        if (ballVelocity.normalized != Vector3.zero) {
            myTransform.forward = ball.myRigidbody.velocity.normalized;
        }
    }

    /// <summary>
    /// The effect is reparented to the pool right away so it no longer follows the ball, and is
    /// despawned after trailDisabletime.
    /// </summary>
    public void DisableEffect() {

        myTransform.SetParent(spawnPool.transform);
        spawnPool.Despawn(myTransform, trailDisabletime);
    }

    public PathologicalGames.SpawnPool GetSpawnPool() {
        return spawnPool;
    }

    public GameObject GetGO() {
        return gameObject;
    }
}
