/*
 * Replaces a launched ball's look with an arrow and a trail. EnableEffect hides the ball mesh,
 * parents this pooled object to the ball and restarts the trail. UpdateEffect turns the object to
 * face the ball's velocity. DisableEffect restores the mesh, stops the trail and, after
 * trailDisabletime seconds, deactivates the trail and returns the object to the pool.
 */
using PathologicalGames;
using UnityEngine;

public class VampiricStrikesBallEffect : MonoBehaviour, IBallEffect
{
    [SerializeField, Tooltip("Referencia de la partícula de la flecha.")]
    GameObject arrow;
    [SerializeField]
    private Vector3 size;
    public ParticleSystem trailParticle;
    public float trailDisabletime;

    SpawnPool spawnPool;

    Transform myTransform;
    BallVisual ball;

    public void EnableEffect(BallVisual ball, SpawnPool spawnPool)
    {
        this.spawnPool = spawnPool;
        this.ball = ball;
        // Cached on first use only, so pooled instances keep the reference when they are reused.
        if (myTransform == null)
        {
            myTransform = transform;
        }
        ball.MeshVisibility(false);
        arrow.SetActive(true);
        myTransform.position = ball.myTransform.position;
        myTransform.SetParent(ball.myTransform);

        myTransform.localScale = size;

        trailParticle.gameObject.SetActive(true);

        trailParticle.Clear();
        trailParticle.Play();

    }

    public void UpdateEffect()
    {
        myTransform.localRotation = new Quaternion(0, 0, 0, 0);
        Vector3 vel = ball.myRigidbody.velocity;
        // A ball at rest has a zero normalized velocity, so its previous facing is kept instead of
        // assigning a zero forward vector.
        if (vel.normalized != Vector3.zero)
        {
            myTransform.transform.forward = ball.myRigidbody.velocity.normalized;
        }
    }

    public void DisableEffect()
    {
        arrow.SetActive(false);
        trailParticle.Stop();
        ball.MeshVisibility(true);
        myTransform.SetParent(spawnPool.transform);
        // The delay lets the stopped trail fade before DisableParticle deactivates it and despawns
        // the object.
        Invoke("DisableParticle", trailDisabletime);

    }

    void DisableParticle()
    {
        trailParticle.gameObject.SetActive(false);
        spawnPool.Despawn(myTransform);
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
