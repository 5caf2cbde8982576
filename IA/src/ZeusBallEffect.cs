/*
 * Ball-attached effect. When enabled, it moves to the ball's position, parents itself to the ball
 * and remembers the pool it came from; when disabled, it reparents under that pool and despawns
 * there. EnableEffect must run before DisableEffect, because only EnableEffect sets the pool and
 * caches the transform.
 */
using PathologicalGames;
using UnityEngine;

public class ZeusBallEffect : MonoBehaviour, IBallEffect {

    private SpawnPool spawnPool;
    private Transform myTransform;

    public void DisableEffect()
    {
        // Reparenting under the pool first means the despawned object no longer hangs under the
        // ball.
        myTransform.SetParent(spawnPool.transform);
        spawnPool.Despawn(myTransform);
    }

    public void EnableEffect(BallVisual ball, SpawnPool spawnPool)
    {
        this.spawnPool = spawnPool;
        if (myTransform == null)
        {
            myTransform = transform;
        }
        myTransform.position = ball.myTransform.position;
        myTransform.SetParent(ball.myTransform);
    }

    public void UpdateEffect()
    {

    }

    public SpawnPool GetSpawnPool()
    {
        return spawnPool;
    }

    public GameObject GetGO()
    {
        return gameObject;
    }
}
