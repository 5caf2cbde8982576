/*
 * Visual effect attached to a launched ball while Northern Curse is active. EnableEffect caches
 * the transform, stores the pool, starts particles, light and trail, and parents itself to the
 * ball at the ball's position. DisableEffect stops everything, detaches to the pool transform, and
 * schedules DisableParticle after trailDisabletime. That method hides the trail and despawns the
 * object. UpdateEffect is empty.
 */
#pragma warning disable 618
using PathologicalGames;
using UnityEngine;
using UnityEngine.Networking;
namespace YlwaSkills
{
    public class NorthernCurseBallEffectController : MonoBehaviour, IBallEffect
    {
        [Header("Other Properties")]
        [SerializeField]
        [Tooltip("Referencia de la partícula de la bola.")]
        public ParticleSystem ballParticle;
        [Tooltip("Referencia de la luz.")]
        [SerializeField]
        public Light ballLight;
        [Tooltip("Referencia de la partícula del trail.")]
        [SerializeField]
        public ParticleSystem trailParticle;

        private SpawnPool spawnPool;
        private Transform myTransform;
        /// <summary>
        /// Seconds between DisableEffect and the despawn. The stopped trail object stays active for
        /// that long.
        /// </summary>
        public float trailDisabletime = 1f;
        public void EnableEffect(BallVisual ball, SpawnPool spawnPool)
        {
            // Cached on first use only, so later enables reuse the same transform.
            if (myTransform == null)
            {
                myTransform = this.transform;
            }
            this.spawnPool = spawnPool;
            ballParticle.Play();
            ballLight.enabled = true;
            trailParticle.gameObject.SetActive(true);
            trailParticle.Play();
            myTransform.position = ball.myTransform.position;
            // Parenting makes the effect follow the ball until DisableEffect detaches it.
            myTransform.SetParent(ball.myTransform);
        }

        public void UpdateEffect()
        {
        }

        public void DisableEffect()
        {
            ballParticle.Stop();
            ballLight.enabled = false;
            trailParticle.Stop();
            // Reparents to the pool so the effect stays in place instead of following the ball for
            // the remaining delay.
            myTransform.SetParent(spawnPool.transform);
            // Invoke looks the method up by name, so renaming DisableParticle would break the
            // delayed despawn.
            Invoke("DisableParticle", trailDisabletime);
        }

        void DisableParticle()
        {
            trailParticle.gameObject.SetActive(false);
            spawnPool.Despawn(myTransform);
        }

        public SpawnPool GetSpawnPool()
        {
            // Returns the pool given in the last EnableEffect call, or null before any call.
            return spawnPool;
        }

        public GameObject GetGO()
        {
            return gameObject;
        }
    }
}
