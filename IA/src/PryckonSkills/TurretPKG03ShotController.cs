/*
 * Moves a pooled laser shot in a straight line toward a fixed point, plays an impact effect there
 * and then returns the shot to its pool.
 */
using PathologicalGames;
using UnityEngine;

namespace PryckonSkills
{
    public class TurretPKG03ShotController : MonoBehaviour
    {
        public ParticleSystem impactEffect;

        //Movimiento del disparo, para comprovar la distancia ideal
        public float speed;
        private SpawnPool spawnPool;
        private Vector3 target;
        private Vector3 direction;
        private bool init = false;
        private Transform myTransform;
        private float distance;
        private float lastDistance;

        public void Initialize(Vector3 target, SpawnPool spawnPool)
        {
            this.target = target;
            this.spawnPool = spawnPool;

            myTransform = transform;
            
            // The direction is fixed once here; the shot never steers afterwards.
            direction = (target - myTransform.position).normalized;
            init = true;
            
            lastDistance = CurrentDistance();
        }


        private void FixedUpdate()
        {
            if ( init)
            {
                // Fixed steps: speed 20 with fixedDeltaTime 0.02 moves 0.4 units per step.
                myTransform.position += direction * Time.fixedDeltaTime * speed;

                distance = CurrentDistance();
                // Flight goes on only while the shot is more than 0.5 away and still closing in;
                // coming within 0.5 or overshooting triggers Impact. From 1.0 away at 0.4 per
                // step: 0.6 continues, 0.2 impacts.
                if( distance > 0.5f && distance < lastDistance )
                {
                    lastDistance = distance;
                }else
                {
                    Impact();
                }
                
            }
        }

        private float CurrentDistance()
        {
            return Vector3.Distance(myTransform.position, target);
        }

        private void Impact()
        {
            // Snaps onto the target so the impact plays exactly there; clearing init stops
            // movement while the pool waits 1 second before despawning.
            myTransform.position = target;
            init = false;
            impactEffect.Play();
            spawnPool.Despawn(myTransform, 1f, spawnPool.transform);
        }
    }
}
