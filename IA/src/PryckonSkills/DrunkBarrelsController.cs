using HeroSkills;
using PryckonSkills;
using System.Collections;
using UnityEngine;

namespace PryckonSkills
{
    /// <summary>
    /// Class controller que contiene la lógica del objeto DrunkBarrel.
    /// </summary>
    public class DrunkBarrelsController : SkillProjectileBase
    {
        #region PROPIEDADES_UNITY
        /// <summary>
        /// Referencia interna de la malla del barril.
        /// </summary>
        [SerializeField, Tooltip("Referencia interna de la malla del barril."),Header("Internal Properties")]
        MeshRenderer barrelMesh;
        /// <summary>
        /// Referencia interna de las partículas que van quedando en el suelo.
        /// </summary>
        [SerializeField, Tooltip("Referencia interna de las partículas que van quedando en el suelo.")]
        ParticleSystem drop1Particles;
        /// <summary>
        /// Referencia interna de las partículas que van quedando en el suelo.
        /// </summary>
        [SerializeField, Tooltip("Referencia interna de las partículas que van quedando en el suelo.")]
        ParticleSystem drop2Particles;
        /// <summary>
        /// Referencia interna de las partículas que se quedan en el suelo al explotar.
        /// </summary>
        [SerializeField, Tooltip("Referencia interna de las partículas que se quedan en el suelo al explotar.")]
        ParticleSystem oilExplosionParticles;
        /// <summary>
        /// Referencia interna de las partículas de explosión.
        /// </summary>
        [SerializeField, Tooltip("Referencia interna de las partículas de explosión.")]
        ParticleSystem explosionParticles;
        /// <summary>
        /// Referencia interna de la luz que aparece al explotar.
        /// </summary>
        [SerializeField, Tooltip("Referencia interna de la luz que aparece al explotar.")]
        Light barrelExplosionLight;
        /// <summary>
        /// Collider para ahorrar el GetComponent
        /// </summary>
        [SerializeField,Tooltip("Collider para ahorrar el GetComponent")]
        BoxCollider boxCollider;
        #endregion

        #region PROPIEDADES_SISTEMA
        FMOD.Studio.EventInstance drunkBarrelsLaunchEvent;
        DrunkBarrelsSettings settings;
        /// <summary>
        /// Position of this barrel in the fan. It selects this barrel's entry in
        /// skillData.groupPositions and groupTargetsDirections, so it must be below the count
        /// CustomSend sized those arrays with.
        /// </summary>
        int index;
        Vector3 launchPosition;
        Pryckon heroVisual;
        Coroutine animationCoroutine;
        #endregion
        #region UNITY_CALLS
        /// <summary>
        /// Función que inicializa los valores del controller, lo desactiva. El GameObject se desactiva en el SkillController.
        /// </summary>
        /// <param name="heroCharacter"></param>
        /// <param name="settings"></param>
        /// <param name="skillData"></param>
        public void Initialize(int index,SkillData skillData, HeroCharacter heroCharacter, DrunkBarrelsSettings settings, Pryckon heroVisual, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
        {
            this.index= index;
            this.heroVisual = heroVisual;
            Initialize(skillData, heroCharacter, soundManager, spawnPool);
            this.settings = settings;
            // Cached now but used only when the barrel is released after the throw animation.
            launchPosition = skillData.groupPositions[index];
            // The collider stays off while the barrel sits on the hero's barrel reference during
            // the animation.
            boxCollider.enabled = false;
            barrelMesh.enabled = false;
            // VisualDestroy leaves the light on when it hands the barrel back to the pool, so a
            // reused barrel must switch it off here.
            barrelExplosionLight.enabled = false;
            oilExplosionParticles.Stop();
            explosionParticles.Stop();
        }

        protected override void VisualDestroy(SkillData skillData)
        {
            if (animationCoroutine != null)
            {
                StopCoroutine(animationCoroutine);
                animationCoroutine = null;
            }
            myRigidbody.velocity = Vector3.zero;
            // The transform is moved before the sound and particles fire, so the explosion plays
            // at skillData.sourcePosition.
            myTransform.position = skillData.sourcePosition;
            barrelMesh.enabled = false;
            drop1Particles.Stop();
            drop2Particles.Stop();
            if (soundManager != null)
            {
                soundManager.StopEvent(drunkBarrelsLaunchEvent, true);
                soundManager.PlayOneShotSound(SoundManager.SoundType.PryckonDrunkBarrelsExplosion, myTransform.position, string.Empty, string.Empty);
            }
            oilExplosionParticles.Play();
            barrelExplosionLight.enabled = true;
            explosionParticles.Play();
            // If the barrel is destroyed during the animation, it is still parented to the hero's
            // barrel reference. Moving it under the pool first keeps the despawned object off the
            // hero.
            myTransform.SetParent(spawnPool.transform);
            // The 3-second delay lets the explosion particles and light play out before the object
            // is pooled.
            spawnPool.Despawn(myTransform, 3);
        }

        public override void OnTriggerEnter(Collider other)
        {
            TriggerCollision(other);
        }
        #endregion
        protected override void LaunchSkillVisual(SkillData skillData)
        {
            StartEffect(skillData);
        }

        /// <summary>
        /// Cuando un enemigo colisiona con el proyectil, se le aplica el drunk y si tiene el talento 1, se le aplica también el felled.
        /// </summary>
        /// <param name="heroAffected"></param>
        protected override void HeroImpactLocal(HeroCondition heroAffected)
        {
            // Every hero hit gets drunk. Felled is added only with the build 1 offensive talent,
            // and it takes this barrel's transform.
            heroAffected.StateManager.EnableDrunk(settings.drunkBlockeable, true, settings.drunkDelay, settings.drunkDuration, true);
            if (talentManager.build1BasicOffensive)
                heroAffected.StateManager.EnableFelled(settings.felledBlockeable, true, transform, settings.felledDuration, true);
        }

        public override void StartEffect(SkillData skillData)
        {
            if (soundManager != null)
            {
                drunkBarrelsLaunchEvent = soundManager.PlayEvent(SoundManager.SoundType.PryckonDrunkBarrelsLaunch, myTransform.position, string.Empty);
            }
            myTransform.SetParent(heroVisual.barrelReference.transform);
            myTransform.localPosition = Vector3.zero;
            barrelMesh.enabled = true;
            // The coroutine reads sourceVelocity only after the delay, so it is given the
            // CloneSerialized result instead of the passed skillData.
            animationCoroutine = StartCoroutine(WaitAnimationTime(skillData.CloneSerialized()));
        }

        IEnumerator WaitAnimationTime(SkillData skillData)
        {
            // This is the same animationDuration that DrunkBarrelsManager reports as the hero's
            // blocked time, so the barrel leaves the hand as the hero is freed.
            yield return SyncClock.Instance.WaitForRealSeconds(settings.animationDuration);
            // init becomes true only at release, never while the barrel is held.
            init = true;
            myTransform.SetParent(null);
            myTransform.position = launchPosition;
            myRigidbody.velocity = skillData.sourceVelocity;
            // The barrel faces 90 degrees off its travel direction about the up axis. For example,
            // a velocity of (0, 0, 20) gives a forward of (20, 0, 0).
            myTransform.rotation = Quaternion.LookRotation(Quaternion.AngleAxis(90,Vector3.up)*myRigidbody.velocity);
            drop1Particles.Play();
            drop2Particles.Play();
            AdvanceFrames(framesLate);
            AssingColliderPrediction(skillData, boxCollider);
        }

        public override void Sincronization(SkillData skillData)
        {
            DelayCompensation(skillData);
            // The sign comes from this barrel's own z direction, so barrels of one fan can differ.
            projectileDirectionSign = GetProjectileDirectionSign(skillData.groupTargetsDirections[index].z);
            // Speed is capped at barrelSpeed but never raised. With speed 20, direction (0.6, 0,
            // 0.8) gives (12, 0, 16), length 20. A longer direction is clamped to length 20, and a
            // shorter one stays slower.
            skillData.sourceVelocity = Vector3.ClampMagnitude(skillData.groupTargetsDirections[index] * settings.barrelSpeed, settings.barrelSpeed);
            SaveSkillData(skillData);
        }
    }
}
