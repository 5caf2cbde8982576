/*
 * A trail effect for a decoy ball. It hides the ball's mesh and rides along as the ball's child.
 * On disable it shows the mesh again, moves back under the pool and despawns itself after
 * trailDisabletime.
 */
using UnityEngine;

public class DragonianShootBallEffect : MonoBehaviour, IBallEffect
{
    public float trailDisabletime = 1f;
    private Transform myTransform;
    private BallVisual ball;
    private PathologicalGames.SpawnPool spawnPool;
    
    public void EnableEffect(BallVisual ball, PathologicalGames.SpawnPool spawnPool)
    {
        this.spawnPool = spawnPool;
        if(myTransform == null)
        {
            myTransform = transform;
        }       
        this.ball = ball;

        ball.MeshVisibility(false);

        myTransform.position = ball.myTransform.position;
        myTransform.SetParent(ball.myTransform);
    }

    public void UpdateEffect()
    {}

    public void DisableEffect()
    {
        ball.MeshVisibility(true);

        myTransform.SetParent(spawnPool.transform);

        // This delay, in seconds, lets the detached particles linger before the despawn.
        Invoke("DisableParticle", trailDisabletime);
    }

    private void DisableParticle()
    {
        spawnPool.Despawn(myTransform);
    }

    public PathologicalGames.SpawnPool GetSpawnPool()
    {
        return spawnPool;
    }

    public GameObject GetGO()
    {
        return this.gameObject;
    }
}
