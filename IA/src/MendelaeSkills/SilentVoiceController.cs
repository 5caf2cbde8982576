/*
 * Drives one Silent Voice projectile. SilentVoiceManager spawns one per cone direction and passes
 * its index, and this controller reads its own entry from groupTargetsDirections. Initialize
 * caches the bonus flag, the spawn point and the collider radius, and shrinks the projectile for
 * the first talent build. Sincronization turns the chosen direction into a velocity capped at the
 * configured speed, and LaunchSkillVisual shows the normal or bonus visuals. Hits silence enemies,
 * and on destruction the second talent build also silences local enemies inside a wider sphere.
 */
using HeroSkills;
using PathologicalGames;
using UnityEngine;

namespace MendelaeSkills
{
    public class SilentVoiceController : SkillProjectileBase
    {
        #region Additional Variables
        [Header("Other Properties")]
        [Tooltip("Referencia interna de la partícula del centro de la habilidad.")]
        [SerializeField] private Transform _ballCoreTransform;
        [SerializeField] [Tooltip("Referencia interna de la partícula del centro de la habilidad.")] private ParticleSystem ballCoreParticle;
        [Tooltip("Referencia interna de la partícula de explosión.")]
        [SerializeField]
        private ParticleSystem explosionParticle;
        [SerializeField] [Tooltip("Referencia interna del trace de la partícula.")]
        private ParticleSystem _traceParticle;
        [Tooltip("Referencia interna de la partícula de disortion.")]
        [SerializeField]
        private ParticleSystem _disortionParticle;
        [SerializeField] [Tooltip("Referencia interna del trace de la partícula bonus.")]
        private ParticleSystem _traceParticleBonus;
        [Tooltip("Referencia interna de la partícula de disortion bonus.")]
        [SerializeField]
        private ParticleSystem _disortionParticleBonus;

        [Tooltip("Luz del projectil")]
        [SerializeField]
        private Light _light;
        [Tooltip("Luz del projectil bonus")]
        [SerializeField]
        private Light _lightBonus;
        [Tooltip("Referencia interna de la partícula de disortion bonus.")]
        [SerializeField]
        private ParticleSystem _explosionDisortion;
        [Tooltip("Referencia interna de la partícula de disortion bonus.")]
        [SerializeField]
        private ParticleSystem _explosionDisortionBonus;
        [SerializeField]
        [Tooltip("Referencia al GO que contiene todo lo demás normal.")]
        private Transform normalGO;
        [SerializeField]
        [Tooltip("Referencia interna de la partícula del centro de la habilidad cuando es bonus.")]
        private ParticleSystem ballCoreParticleBonus;
        [SerializeField]
        [Tooltip("Referencia interna de la partícula de explosión cuando es bonus.")]
        private ParticleSystem explosionParticleBonus;
        [Tooltip("Referencia al GO que contiene todo lo demás bonus.")]
        [SerializeField]
        private Transform bonusGO;
        [SerializeField]
        private GameObject _shockWave;
        [SerializeField]
        private GameObject _bonusShockWave;
        [SerializeField]
        private SphereCollider talent2Collider;
        [SerializeField]
        private SphereCollider sphereCollider;
        /// <summary>
        /// Collider radius captured in Initialize before any talent shrink. ActionDestroy writes it
        /// back, so a pooled instance does not shrink further each time it is reused.
        /// </summary>
        private float initialRadius;

        /// <summary>
        /// Copy of skillData.customActivated, which the manager sets from the ultimate offensive
        /// state; it selects the visuals, lights, shock wave and silence duration.
        /// </summary>
        private bool bonus;
        private Vector3 _spawnPosition;
        private SilentVoiceSettings settings;
        /// <summary>
        /// This projectile's position in the manager's cone, used to read its direction from
        /// groupTargetsDirections.
        /// </summary>
        private int index;
        #endregion

        #region Public Methods
        public void Initialize(int index, SkillData skillData, HeroCharacter heroCharacter, SilentVoiceSettings settings, SoundManager soundManager, SpawnPool spawnPool)
        {
            this.index = index;
            Initialize(skillData, heroCharacter, soundManager, spawnPool);
            this.settings = settings;
            init = true;
            // Read before the talent branch below multiplies the radius. For example, radius 1
            // with sizeFactorReduction 0.5 becomes 0.5, and ActionDestroy restores it to 1.
            this.initialRadius = this.sphereCollider.radius;

            bonus = skillData.customActivated;
            _spawnPosition = myTransform.position;

            // Both visual roots stay hidden until StartEffect turns on the one that matches the
            // bonus flag.
            normalGO.gameObject.SetActive(false);
            bonusGO.gameObject.SetActive(false);
            myTransform.localScale = Vector3.one;

            if (talentManager.build1BasicDefensive)
            {
                normalGO.localScale = Vector3.one * settings.sizeFactorReduction;
                bonusGO.localScale = Vector3.one * settings.sizeFactorReduction;
                sphereCollider.radius *= settings.sizeFactorReduction;
            }
            else
            {
                // Scales are reset explicitly because a pooled instance may have been shrunk by an
                // earlier spawn with the talent build.
                normalGO.localScale = Vector3.one;
                bonusGO.localScale = Vector3.one;
            }
        }

        public override void StartEffect(SkillData skillData)
        {
            if (!bonus)
            {
                // Team 1 keeps the core particle unrotated; any other team value turns it 180
                // degrees about Y.
                if (skillNatureParameters.team == 1)
                {
                    ballCoreParticle.transform.eulerAngles = Vector3.zero;
                }
                else
                {
                    ballCoreParticle.transform.eulerAngles = new Vector3(0, 180, 0);
                }

                _light.enabled = true;
                _lightBonus.enabled = false;

                // The explosion is hidden here and shown again by VisualDestroy, so a reused
                // instance starts without a leftover explosion.
                explosionParticle.gameObject.SetActive(false);

                normalGO.position = _spawnPosition;
                ballCoreParticle.Play();
                normalGO.gameObject.SetActive(true);
                bonusGO.gameObject.SetActive(false);
            }
            else
            {
                if (skillNatureParameters.team == 1)
                {
                    ballCoreParticleBonus.transform.eulerAngles = Vector3.zero;
                }
                else
                {
                    ballCoreParticleBonus.transform.eulerAngles = new Vector3(0, 180, 0);
                }

                _lightBonus.enabled = true;
                _light.enabled = false;

                explosionParticleBonus.gameObject.SetActive(false);

                bonusGO.position = _spawnPosition;
                ballCoreParticleBonus.Play();
                normalGO.gameObject.SetActive(false);
                bonusGO.gameObject.SetActive(true);
            }

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeSilentVoiceLaunch, myTransform.position);
            }
        }

        protected override void VisualDestroy(SkillData skillData)
        {
            // The projectile is stopped and snapped to skillData.sourcePosition, so the explosion
            // plays at that point.
            myRigidbody.velocity = Vector3.zero;
            myTransform.position = skillData.sourcePosition;

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeSilentVoiceExplode, myTransform.position);
            }

            if (!bonus)
            {
                ballCoreParticle.Stop();
                explosionParticle.gameObject.SetActive(true);
                _light.enabled = false;
            }
            else
            {
                ballCoreParticleBonus.Stop();
                _lightBonus.enabled = false;
                explosionParticleBonus.gameObject.SetActive(true);
            }

            // The shock wave of the active variant shows only with the second talent build. It is
            // switched off in the other case so that a reused instance does not keep one.
            if (!bonus)
            {
                if (talentManager.build2BasicDefensive)
                {
                    _shockWave.SetActive(true);
                }
                else
                {
                    _shockWave.SetActive(false);
                }
            }
            else
            {
                if (talentManager.build2BasicDefensive)
                {
                    _bonusShockWave.SetActive(true);
                }
                else
                {
                    _bonusShockWave.SetActive(false);
                }
            }

            // The projectile is reparented to the pool before it despawns after 2 seconds, leaving
            // the explosion time to play.
            myTransform.SetParent(spawnPool.transform);
            spawnPool.Despawn(myTransform, 2);
        }

        public override void OnTriggerEnter(Collider other)
        {
            TriggerCollision(other);
        }

        protected override void HeroImpactLocal(HeroCondition heroAffected)
        {
            SilenceHero(heroAffected);
        }

        protected override void ActionDestroy()
        {
            // Restores the radius that Initialize shrank for the first talent build.
            sphereCollider.radius = initialRadius;

            if (talentManager.build2BasicDefensive)
            {
                // With the second talent build, every collider on the PlayerBody layer inside the
                // talent sphere is checked, so heroes near the end point are silenced as well as
                // those hit directly.
                Collider[] sphereHeroes = Physics.OverlapSphere(talent2Collider.transform.position, talent2Collider.radius, 1 << LayerMask.NameToLayer("PlayerBody"));
                for (int i = 0; i < sphereHeroes.Length; i++)
                {
                    HeroCollision(sphereHeroes[i]);
                }
            }
        }

        private void HeroCollision(Collider collider)
        {
            // The HeroCharacter is looked up on the collider's parent, and colliders whose parent
            // has none are skipped.
            HeroCharacter hero = collider.transform.parent.GetComponent<HeroCharacter>();

            // Only the local player's hero is silenced, and only when it is on a different team
            // from the projectile.
            if (hero != null && hero.heroNetwork.isLocalPlayer)
            {
                if (skillNatureParameters.team != hero.GetTeam())
                {
                    SilenceHero(hero.heroCondition);
                }
            }
        }

        private void SilenceHero(HeroCondition heroAffected)
        {
            // Bonus projectiles use bonusSilenceTime; the others use silenceTime.
            float time = !bonus ? settings.silenceTime : settings.bonusSilenceTime;
            heroAffected.StateManager.EnableSilence(settings.silenceBlockable, true, time);
        }

        protected override void LaunchSkillVisual(SkillData skillData)
        {
            // Velocity comes from the value Sincronization stored. After the late frames are
            // advanced, the transform moves one more fixed step along it.
            myRigidbody.velocity = skillData.sourceVelocity;
            StartEffect(skillData);
            AdvanceFrames(framesLate);
            myTransform.position = myTransform.position + myRigidbody.velocity * Time.fixedDeltaTime;
        }

        public override void Sincronization(SkillData skillData)
        {
            DelayCompensation(skillData);
            Vector3 direction = skillData.groupTargetsDirections[index];
            // Scaling by 1000 before clamping makes the velocity length equal settings.speed for
            // almost any non-zero direction. For example, direction (1,0,0.5) with speed 20 gives
            // about (17.9,0,8.9), while a zero direction stays zero.
            skillData.sourceVelocity = Vector3.ClampMagnitude(direction * 1000 , settings.speed);
            this.projectileDirectionSign = GetProjectileDirectionSign(direction.z);
            AssingColliderPrediction(skillData, sphereCollider);
            SaveSkillData(skillData);
        }
        #endregion
    }
}
