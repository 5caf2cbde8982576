using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Effect played when a cloned ball is destroyed. It is pooled, and it notifies the ball once it
/// has finished.
/// </summary>
public class RyunosukeCloneBallDestroyEffect : MonoBehaviour, IBallDestroyEffect
{
    //referencia a partículas RyunoCloneDestroy en el prefab de Ryu
    [UnityEngine.SerializeField]
    private ParticleSystem particleEffect;
    //referencia a plano que distorciona el efecto de Ryu RyuDistortion en el prefab de Ryu
    [UnityEngine.SerializeField]
    private GameObject distortion;
    //referencia a luz de impacto en prefab de ryu Ryu/Light que se activa al destruirse
    [UnityEngine.SerializeField]
    private GameObject Light;

    private BallVisual ballVisual;

    private Transform myTransform;

    private SpawnPool spawnPool;

    private SoundManager soundManager;

    public void Create(BallVisual ballVisual, SpawnPool spawnPool, SoundManager soundManager)
    {
        this.ballVisual = ballVisual;
        this.spawnPool = spawnPool;

        myTransform = transform;

        this.soundManager = soundManager;
        
        // The distortion and light are hidden on every Create. Destroy turns them on and nothing
        // here turns them off, so a reused instance would otherwise arrive with them lit.
        distortion.SetActive(false);
        Light.SetActive(false);
    }

    public Transform GetTransform()
    {
        return myTransform;
    }

    public void Destroy()
    {
        particleEffect.Play();
        distortion.SetActive(true);
        Light.SetActive(true);
        
        StartCoroutine(FinishEffect());
    }

    public void Despawn()
    {
        // The effect is reparented to the pool so the pooled instance is no longer a child of the
        // ball.
        spawnPool.Despawn(myTransform);
        myTransform.SetParent(spawnPool.transform);
    }

    IEnumerator FinishEffect()
    {
        if ( soundManager != null)
        {
            soundManager.PlayOneShotSound(SoundManager.SoundType.RyunosukeIzanamiNoKeshinImpact, myTransform);
        }
        // The effect stays visible for 2 s. The ball is told it has finished only after the effect
        // is back in the pool.
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        Despawn();
        ballVisual.DestroyEffectFinished();
    }
}
