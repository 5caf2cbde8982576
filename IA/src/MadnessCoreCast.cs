/*
 * Cast visuals for a skill. StartCast plays the cast particle and hides channeling, and EndCast
 * fades the light and shaders in and shows channeling. EndSkill stops both particles, fades out
 * and despawns the object after 3.5 seconds.
 */
using UnityEngine;

public class MadnessCoreCast : MonoBehaviour
{
	public ParticleSystem castParticle;
	public ParticleSystem channelingParticle;
	
	public FadeInOutLight fadeInLight;
	public FadeInOutShaderColor[] fadeInShaders;
		
	public void StartCast()
	{
		castParticle.Play();
		channelingParticle.gameObject.SetActive(false);
	}

	public void EndCast()
	{
		Fade(true);
		channelingParticle.gameObject.SetActive(true);
		channelingParticle.Play();
	}

	public void EndSkill(PathologicalGames.SpawnPool spawnPool)
	{
		castParticle.Stop();
		channelingParticle.Stop();
		
		Fade(false);
		
		spawnPool.Despawn(transform, 3.5f);
	}
	
	/// <summary>
	/// With fadeIn true, the light gets in-speed 1 and out-speed 0 and each shader gets 1.5 and 0;
	/// false swaps them, then every fader is reinitialized so the new speeds take effect.
	/// </summary>
	private void Fade(bool fadeIn)
	{
		fadeInLight.FadeInSpeed = fadeIn ? 1 : 0;
		fadeInLight.FadeOutSpeed = fadeIn ? 0 : 1;
		fadeInLight.Reinitialize();
		
		for (int i = 0; i < fadeInShaders.Length; i++)
		{
			fadeInShaders[i].FadeInSpeed = fadeIn ? 1.5f : 0;
			fadeInShaders[i].FadeOutSpeed = fadeIn ? 0 : 1.5f; 
			fadeInShaders[i].Reinitialize();
		}
	}
}
