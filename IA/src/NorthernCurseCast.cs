/*
 * Plays the Northern Curse cast explosion. StartEffect turns on the light and particles.
 * FinishEffect turns them off and returns this object to the given pool after a 2-second delay.
 */
using UnityEngine;

public class NorthernCurseCast : MonoBehaviour
{
    [Tooltip("Referencia interna a la partícula de explosión")]
    [SerializeField]
    [Header("Skill Properties")]
    private ParticleSystem explosionParticles;


    [SerializeField]
    [Tooltip("Referencia interna a la luz que sale cuando explota")]
    private GameObject explosionLight;

    public void StartEffect()
    {
        explosionLight.SetActive(true);
        explosionParticles.Play();
    }

    public void FinishEffect(PathologicalGames.SpawnPool spawnPool)
    {
        explosionParticles.Stop();
        explosionLight.SetActive(false);
        spawnPool.Despawn(this.transform,2f);
    }
}
