/*
 * Ball destruction effect drawn from a spawn pool. Create stores the ball visual, pool and sound
 * manager and caches the transform that Destroy and Despawn use, so Create must run first. Destroy
 * plays the particles and starts a coroutine that plays the impact sound, waits, returns the
 * object to the pool and tells the ball visual it has finished.
 */
using UnityEngine;
using System.Collections;

public class MadnessCoreBallDestroyEffect : MonoBehaviour, IBallDestroyEffect
{
	[SerializeField]
	private ParticleSystem particleEffect;

	private BallVisual ballVisual;
	private Transform myTransform;
	
	private PathologicalGames.SpawnPool spawnPool;
	private SoundManager soundManager;
	
	public void Create(BallVisual ballVisual, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
	{
		this.ballVisual = ballVisual;
		
		this.spawnPool = spawnPool;
		this.soundManager = soundManager;
		
		myTransform = transform;
	}
	
	public Transform GetTransform()
	{
		return myTransform;
	}

	public void Destroy()
	{
		particleEffect.Play();
		StartCoroutine(FinishEffect());
	}

	public void Despawn()
	{
		spawnPool.Despawn(myTransform);
		// After despawning, the object is reparented under the pool's transform so it no longer
		// hangs under whatever it was attached to.
		myTransform.SetParent(spawnPool.transform);

	}
	
	private IEnumerator FinishEffect()
	{
		if(this.soundManager != null)
		{
			this.soundManager.PlayOneShotSound(SoundManager.SoundType.ZythrallMadnessCoreImpact, myTransform);
		}
		
		yield return SyncClock.Instance.WaitForRealSeconds(2f);
		
		this.Despawn();
		this.ballVisual.DestroyEffectFinished();
	}
}
