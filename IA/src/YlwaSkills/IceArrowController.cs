/*
 * Projectile of the ice arrow skill. Initialize stores the settings and two talent flags from the
 * skill data, which UllersIceClusterController.ApplyTalents sets. Sincronization turns the flat
 * aim vector into a clamped velocity, faces the arrow along it, sets up collider prediction and
 * saves the data. StartEffect then shows the arrow and moves it forward. On a local hero hit,
 * frost is applied and talent effects may add stun or silence. VisualDestroy plays the impact and
 * returns the arrow to the pool after 3 seconds.
 */
using UnityEngine;


namespace YlwaSkills
{
    public class IceArrowController : SkillProjectileBase
    {
        [SerializeField]
        private Color normalColor;
        [SerializeField]
        private Color specialColor;
        [Tooltip("Referencia interna al efecto de partículas de trail")]
        [SerializeField]
        private ParticleSystem trailParticle;

        [Tooltip("Referencia interna al efecto de partículas de explosión")]
        [SerializeField]
        private ParticleSystem explosionParticle;

        [SerializeField]
        [Tooltip("Referencia interna al meshrenderer")]
        private MeshRenderer mesh;

        [Tooltip("Collider del arrow debe estar desactivado")]
        [SerializeField]
        private CapsuleCollider capsuleCollider;

        private YlwaSettings settings;
        /// <summary>
        /// Copied from skillData.customTalent and enables the talent branch in HeroImpactLocal.
        /// </summary>
        private bool talentBonification;
        /// <summary>
        /// Copied from skillData.customActivated. It picks the special colour and the stun branch,
        /// instead of the silence roll.
        /// </summary>
        private bool bonus;


        public void Initialize(
            SkillData skillData,
            HeroCharacter heroCharacter,
            YlwaSettings settings,
            SoundManager soundManager,
            PathologicalGames.SpawnPool spawnPool)
        {
            Initialize(skillData,
            heroCharacter,
            soundManager,
            spawnPool);
            this.settings = settings;
            bonus = skillData.customActivated;
            talentBonification = skillData.customTalent;
        }

        public override void StartEffect(SkillData skillData)
        {
            mesh.enabled = true;
            trailParticle.Play();
            // Colour depends only on bonus. Arrows with customTalent alone keep the normal colour.
            UpdateColor(bonus);
            myRigidbody.velocity = skillData.sourceVelocity;
            // Catches up by framesLate through the inherited AdvanceFrames. The next line then
            // adds one more physics step along the velocity, for example 0.4 units at speed 20
            // with a fixedDeltaTime of 0.02.
            AdvanceFrames(framesLate);
            myTransform.position += myRigidbody.velocity * Time.fixedDeltaTime;
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.YlwaUllersLaunch,
                myTransform.position,
                string.Empty,
                string.Empty);
            }
        }

        private void UpdateColor(bool isSpecial)
        {
            if (isSpecial)
            {
                mesh.material.SetColor("_Color", specialColor);
            }
            else
            {
                mesh.material.SetColor("_Color", normalColor);
            }
        }

        protected override void VisualDestroy(SkillData skillData)
        {
            // Moves the arrow to the position carried in skillData, so the explosion and impact
            // sound play there, not where the arrow happened to be.
            myTransform.position = skillData.sourcePosition;
            myRigidbody.velocity = Vector3.zero;
            explosionParticle.Play();
            trailParticle.Stop();
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.YlwaUllersImpact,
                    myTransform.position,
                    string.Empty,
                    string.Empty);
            }
            myTransform.SetParent(spawnPool.transform);
            mesh.enabled = false;
            if (spawnPool != null)
            {
                // The 3-second delay keeps the object alive while the explosion particles play,
                // since the mesh is already hidden.
                spawnPool.Despawn(myTransform, 3f);
            }
        }

        public override void OnTriggerEnter(Collider other)
        {
            TriggerCollision(other);
        }

        protected override void HeroImpactLocal(HeroCondition heroAffected)
        {
            // Every hit applies frost from the frost settings, whatever the talents are.
            heroAffected.StateManager.EnableFrost(
            settings.frostSettings.slowCurseDuration,
            settings.frostSettings.rootCurseDuration,
            settings.frostSettings.slowCurseSpeedReduction,
            1,
            settings.frostSettings.rootCurseMaxStacks, true);

            if (talentBonification)
            {
                // Bonus arrows always stun. The silence roll below is used only when bonus is
                // false.
                if (bonus)
                {
                    heroAffected.StateManager.EnableStun(false, true, settings.ullersIceClusterSettings.stunTimeTB2, true);
                }
                else
                {
                    // Random.Range on floats includes both ends. With silenceChanceTB1 = 0.25,
                    // about a quarter of hits pass the check.
                    if (UnityEngine.Random.Range(0f, 1f) <= settings.ullersIceClusterSettings.silenceChanceTB1)
                    {
                        heroAffected.StateManager.EnableSilence(false, true, settings.ullersIceClusterSettings.silenceDurationTB1, true);
                    }

                }
            }
        }

        protected override void LaunchSkillVisual(SkillData skillData)
        {
            StartEffect(skillData);
        }

        public override void Sincronization(SkillData skillData)
        {
            DelayCompensation(skillData);
            // Example: aim (3, 2, 4) is flattened to (3, 0, 4), scaled to (3000, 0, 4000) with
            // length 5000, then clamped to arrowSpeed 20, giving (12, 0, 16). Because of the ×1000
            // scaling, nearly any aim reaches full speed. A zero aim stays zero.
            Vector3 sourceVelocity = skillData.singleVector3;
            sourceVelocity.y = 0;
            skillData.sourceVelocity =
            Vector3.ClampMagnitude(
                sourceVelocity * 1000,
                settings.iceArrowSettting.arrowSpeed);
            Rotate(skillData);
            // Sign comes from the z of the flattened aim, taken before scaling and clamping, which
            // do not change its sign.
            projectileDirectionSign = GetProjectileDirectionSign(sourceVelocity.z);
            AssingColliderPrediction(skillData, capsuleCollider);
            SaveSkillData(skillData);
        }

        /// <summary>
        /// Vector3.Angle gives 0–180 degrees from +X. It is negated for positive z, because a
        /// positive Y rotation in Unity turns +X toward -Z. For example, aim (0, 0, 1) gives 90,
        /// then -90, which points the arrow's X axis to +Z.
        /// </summary>
        void Rotate(SkillData skillData)
        {
            Vector3 objetive = skillData.sourceVelocity;
            objetive = objetive.normalized;
            float angle = Vector3.Angle(new Vector3(1.0f, 0, 0), new Vector3(objetive.x, 0, objetive.z));
            if (objetive.z > 0)
            {
                angle *= -1;
            }
            myTransform.eulerAngles = new Vector3(0, angle);
        }
    }
}
