/*
 * Visual effect attached to a ball the turret fires at. EnableEffect reparents it onto the ball
 * and starts its particles and light. DisableEffect stops the ball particle and light, moves the
 * effect back under its pool and retires it 0.4 seconds later. EnableEffect must come first, since
 * it stores the transform and pool that DisableEffect uses.
 */
using System.Collections;
using System.Collections.Generic;
using FMODUnity;
using HeroSkills;
using PathologicalGames;
using UnityEngine;

namespace PryckonSkills
{
    public class TurretPKG03BallEffectController : MonoBehaviour, IBallEffect
    {
        /// <summary>
        /// The three references below are assigned on the prefab and used without null checks.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("Other Properties")]
        [UnityEngine.TooltipAttribute("Referencia de la partícula de la bola.")]
        private UnityEngine.ParticleSystem ballParticle;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("Referencia de la luz.")]
        private UnityEngine.Light ballLight;

        [UnityEngine.SerializeField]
        [UnityEngine.TooltipAttribute("Referencia de la partícula del trail.")]
        private UnityEngine.ParticleSystem trailParticle;

        private UnityEngine.Transform myTransform;

        public Coroutine _disableCoroutine;

        private SpawnPool spawnPool;

        IEnumerator DisableParticle(float trailDisableTime)
        {
            yield return new WaitForSeconds(trailDisableTime);
            // Deactivates the object when the delay ends, the same 0.4 seconds given to the pool
            // despawn.
            gameObject.SetActive(false);
        }
        public void EnableEffect(BallVisual ball, PathologicalGames.SpawnPool spawnPool)
        {
            // Cached on the first enable and kept across pooled reuse.
            if ( myTransform == null)
            {
                myTransform = transform;
            }
            
            this.spawnPool = spawnPool;
            myTransform.SetParent(ball.myTransform);
            // Zero local position puts the effect exactly on the ball's centre.
            myTransform.localPosition = UnityEngine.Vector3.zero;
            gameObject.SetActive(true);
            ballParticle.Play();
            ballLight.enabled = true;
            trailParticle.Play();
        }
        public void UpdateEffect()
        {
        }
        public void DisableEffect()
        {
            ballParticle.Stop();
            ballLight.enabled = false;
            myTransform.SetParent(spawnPool.transform);
            // The trail particle is not stopped, so it keeps playing during the 0.4-second delay
            // before deactivation.
            _disableCoroutine = StartCoroutine(DisableParticle(0.4f));
            spawnPool.Despawn(myTransform, 0.4f);
        }
        public PathologicalGames.SpawnPool GetSpawnPool()
        {
            return spawnPool;
        }
         public UnityEngine.GameObject GetGO()
        {
            return gameObject;
        }
    }
}
