/*
 * Plays the wolf effect for Niflheim's Wave. Enable places the wolf at the source point, turns it
 * by team, fades its material alpha in, then plays the roar animation and particles. Disable stops
 * a fade-in that is still running, fades the alpha out, waits 1.2 seconds on SyncClock and returns
 * this object to the given pool. The shared color field carries the current alpha between the two
 * coroutines, so a fade-out that starts during the fade-in begins from that partial alpha.
 */
using System.Collections;
using PathologicalGames;
using UnityEngine;

public class NiflheimsWaveCast : MonoBehaviour
{
    #region Serialized Fields
    [Header("Other Properties")]
    [SerializeField]
    [Tooltip("Referencia interna al GO del lobo.")]
    private GameObject wolf;

    [SerializeField]
    [Tooltip("Referencia interna a la malla del lobo para modificar las porpiedades del material.")]
    private SkinnedMeshRenderer wolfMaterial;        

    [SerializeField]
    [Tooltip("Referencia interna al sistema de partículas de cuando se invoca el lobo.")]
    private ParticleSystem wolfInvokeParticles;

    [SerializeField]
    private Animator anim;
    #endregion

    private Color color;
    private Coroutine startRoutine;

    public void Enable(SkillData skillData)
    {
        startRoutine = StartCoroutine(StartEffect(skillData));
    }

    private IEnumerator StartEffect(SkillData skillData)
    {
        wolf.transform.position = new Vector3(skillData.sourcePosition.x,1.7f,skillData.sourcePosition.z);

        if (skillData.teamOwner == 1)
        {
            // Team 1 faces the wolf to yaw 90 and any other team to 270; the storm in
            // NiflheimsWaveController uses the same split.
            wolf.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        else
        {
            wolf.transform.localEulerAngles = new Vector3(0, 270, 0);
        }

        wolf.SetActive(true);
        
        color = wolfMaterial.material.color;

        color.a = 0;

        // Alpha rises by 0.08 per frame from 0. After twelve frames it is 0.96, and the thirteenth
        // frame reaches 1.04 and ends the loop.
        while (color.a < 1)
        {
            color.a += 0.08f;
            wolfMaterial.material.color = color;
            yield return new WaitForEndOfFrame();
        }
        color.a = 1f;

        //lobo aparece y hace rugido

        anim.Play("Roar");

        wolfInvokeParticles.Play();

        // Cleared so that Disable only stops the fade-in while it is still running.
        startRoutine = null;
    }

    public void Disable(SpawnPool spawnPool)
    {
        if(startRoutine != null)
            StopCoroutine(startRoutine);

        StartCoroutine(FinishEffect(spawnPool));
    }

    private IEnumerator FinishEffect(SpawnPool spawnPool)
    {
        wolfInvokeParticles.Stop();
        while (color.a > 0)
        {
            color.a -= 0.08f;
            // Clamped so the last step writes exactly 0 instead of a negative alpha.
            if(color.a < 0) color.a = 0;
            wolfMaterial.material.color = color;
            yield return new WaitForEndOfFrame();
        }
        color.a = 0f;
        
        yield return SyncClock.Instance.WaitForRealSeconds(1.2f);

        wolf.SetActive(false);
        spawnPool.Despawn(transform);
    }
}
