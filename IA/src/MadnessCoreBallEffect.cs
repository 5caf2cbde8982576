/*
 * Visual effect that rides on a ball. EnableEffect parents it to the ball's transform, snaps it to
 * the ball's position and turns on the rotator, aura, distortion and light. DisableEffect undoes
 * each of these and hands the object back to the pool after trailDisabletime seconds, under the
 * pool's transform. UpdateEffect does nothing.
 */
using UnityEngine;

public class MadnessCoreBallEffect : MonoBehaviour, IBallEffect
{
	public float trailDisabletime = 1;

	public ObjectRotator rotator;
	
	public ParticleSystem aura;
	public Light lightMadnessCore;

	public ParticleSystem distortion;
	
	private PathologicalGames.SpawnPool spawnPool;
	private BallVisual ball;
	private Transform myTransform;	
	
	ParticleSystem.EmissionModule auraEmission;
	
	public void EnableEffect(BallVisual ball, PathologicalGames.SpawnPool spawnPool)
	{
		this.spawnPool = spawnPool;
		if(myTransform == null)
		{
			myTransform = transform;
		}

		this.ball = ball;
		aura.gameObject.SetActive(true);
		aura.Play();
		distortion.Play();
		myTransform.SetParent(ball.myTransform);
		myTransform.position = ball.myTransform.position;
		
		rotator.enabled = true;
		
		auraEmission = aura.emission;
		auraEmission.enabled = true;
		
		lightMadnessCore.enabled = true;
	}

	public void UpdateEffect()
	{
	}

	public void DisableEffect()
	{
		myTransform.SetParent(null);
		
		rotator.enabled = false;

		// auraEmission is the module captured in EnableEffect, so DisableEffect must follow an
		// EnableEffect call.
		auraEmission.enabled = false;
		aura.Stop();
		aura.gameObject.SetActive(false);

		lightMadnessCore.enabled = false;
		distortion.Stop();
		this.spawnPool.Despawn(myTransform, trailDisabletime, spawnPool.transform);
	}

	public PathologicalGames.SpawnPool GetSpawnPool()
	{
		return this.spawnPool;
	}

	public GameObject GetGO()
	{
		return this.gameObject;
	}
}
