/*
 * Runs one zurg. After spawning it plays a dig phase and waits digDuration on the sync clock; only
 * then does it get its velocity, start position and collider prediction and start running toward
 * the target fixed in Initialize. A hit fells the enemy, and the defensive ultimate talents add a
 * slow, or an attribute drain that moves stats from the victim to the owner. Destruction cancels
 * any pending dig, plays the death effects and returns the zurg to the pool.
 */
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MendelaeSkills
{
    public class ZurgController : SkillProjectileBase
    {
        [Header("Other Properties")]
        [SerializeField]
        [Tooltip("Referencia interna de la partícula al morir.")]
        private ParticleSystem deathParticle;
        [Tooltip("Referencia interna de la partícula al aparecer.")]
        [SerializeField]
        private ParticleSystem digParticle;
        [SerializeField]
        [Tooltip("Referencia interna de la partícula de habilidad bonificada.")]
        private GameObject bonusParticle;
        [SerializeField]
        private CapsuleCollider capsuleCollider;

        private Vector3 direction;
        private Vector3 targetPosition;
        public Animator anim;
        private ZurgRushSettings settings;
        private HeroCondition hero;
        private bool bonus;
        /// <summary>
        /// Set for zurgs spawned alone by a talent; these skip the slow and the attribute changes.
        /// </summary>
        private bool isZurgTalent;

        #region Public Methods
        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, ZurgRushSettings settings, SoundManager soundManager, SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);
            this.soundManager = soundManager;
            this.settings = settings;

            targetPosition = skillData.targetPosition;
            // The direction is fixed here, from the spawn point to the target, and Sincronization
            // reuses it for the velocity and the direction sign.
            direction = (targetPosition - skillData.sourcePosition).normalized;
            bonus = skillData.customActivated;
            isZurgTalent = skillData.customTalent;
        }

        public override void StartEffect(SkillData skillData)
        {
            if (bonus)
            {
                bonusParticle.SetActive(true);
            }
            else
            {
                bonusParticle.SetActive(false);
            }

            anim.Play("Dig");
            digParticle.Play();
            // The dig particle is offset half a unit along -x and moved under the pool, so it
            // stays at the dig spot when the zurg runs off; VisualDestroy parents it back.
            digParticle.transform.position = myTransform.position + new Vector3(-0.5f, 0, 0);
            digParticle.transform.SetParent(spawnPool.transform);

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeZurgAppear, myTransform.position);
            }

            StartCoroutine(Ready(skillData.CloneSerialized()));
        }

        private IEnumerator Ready(SkillData skillData)
        {
            // Waits digDuration in real seconds from SyncClock; velocity, start position and init
            // are only applied after this wait.
            yield return SyncClock.Instance.WaitForRealSeconds(settings.digDuration);
            init = true;
            myRigidbody.velocity = skillData.sourceVelocity;
            myTransform.position = skillData.sourcePosition;
            anim.SetBool("Run", true);
            AdvanceFrames(framesLate);
            AssingColliderPrediction(skillData, capsuleCollider);

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeZurgRun, myTransform.position);
            }
        }

        protected override void VisualDestroy(SkillData skillData)
        {
            // Ended before it came out (its launch still pending, or digging in Ready), it stays in.
            retardedFrames = -1;
            // Stopping the coroutines cancels a pending Ready, so a zurg destroyed while digging
            // never starts running.
            StopAllCoroutines();
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.MendelaeZurgAttack, myTransform.position);
            }
            myRigidbody.velocity = Vector3.zero;
            myTransform.position = skillData.sourcePosition;
            anim.SetBool("Death", true);
            deathParticle.Play();
            // Puts the dig particle back under the zurg, undoing the reparenting to the pool done
            // in StartEffect.
            digParticle.transform.SetParent(myTransform);

            bonusParticle.SetActive(false);

            if (spawnPool != null)
            {
                spawnPool.Despawn(myTransform, 3);
            }
        }

        public override void OnTriggerEnter(Collider other)
        {
            TriggerCollision(other);
        }

        protected override void HeroOwnerLocal(HeroCondition heroOwner)
        {
            // The owner gains the attribute bonus only from regular zurgs, and only with the first
            // defensive ultimate talent.
            if (talentManager.build1UltimateDefensive && !isZurgTalent)
            {
                StealAttribute(heroOwner, true);
            }
        }

        protected override void HeroOwnerAll(HeroCondition heroOwner)
        {
            if (talentManager.build1UltimateDefensive)
            {
                // Spawns the drain ball 1.5 units above the zurg and sends it to the owner's
                // visual transform.
                Transform spawnGO = spawnPool.Spawn(settings.rushAttributeDrain, myTransform.position + Vector3.up * 1.5f, Quaternion.identity);
                spawnGO.GetComponent<ZurgRushAttributeDrainController>().Enable(heroOwner.heroVisual.myTransform, spawnPool);
            }
        }

        protected override void HeroImpactLocal(HeroCondition heroAffected)
        {
            heroAffected.StateManager.EnableFelled(settings.felledBlockable, true, myTransform, settings.felledTime, true);
            if (talentManager.build2UltimateDefensive && !isZurgTalent)
            {
                // The slow lasts slowDuration plus felledTime, so it outlasts the fall; e.g.
                // felledTime 1.5 and slowDuration 2 give a 3.5 second slow.
                heroAffected.StateManager.EnableSlow(true, true, settings.slowDecrementPerc, settings.slowDuration + settings.felledTime, true);
            }

            if (talentManager.build1UltimateDefensive && !isZurgTalent)
            {
                StealAttribute(heroAffected, false);
            }
        }

        private void StealAttribute(HeroCondition hero, bool owner)
        {
            // The same settings drive both sides with opposite signs. For example,
            // strenghIncrement 5 gives +5 to the owner and -5 to the hit hero, both for
            // buffDuration.
            int sign = owner ? 1 : -1;
            hero.StateManager.EnableModified(false, true, settings.strenghIncrement * sign, settings.agilityIncrement * sign, settings.intellectIncrement * sign, settings.enduranceIncrement * sign, settings.buffDuration, true);
        }

        protected override void Reflect(BallController ballController, ModifierData data)
        {
            data.index = skillNatureParameters.index;
            // The base reflection runs only when the ball's last player is not -3 and its last
            // team differs from this zurg's team. The index is written into data either way.
            if (ballController.GetLastPlayer() != -3 && ballController.GetLastTeam() != skillNatureParameters.team)
            {
                base.Reflect(ballController, data);
            }
        }

        protected override void LaunchSkillVisual(SkillData skillData)
        {
            // Launching only starts the dig effect; Ready applies the velocity and position later.
            StartEffect(skillData);
        }

        public override void Sincronization(SkillData skillData)
        {
            DelayCompensation(skillData);
            // The y part of the direction is dropped and the rest scaled by 1000 before clamping,
            // so the zurg runs flat at zurgSpeed. For example, direction (0.6,0,0.8) with
            // zurgSpeed 10 gives (6,0,8).
            skillData.sourceVelocity = Vector3.ClampMagnitude(new Vector3(direction.x, 0, direction.z) * 1000, settings.zurgSpeed);
            myTransform.LookAt(targetPosition);
            myTransform.eulerAngles += new Vector3(0, 90, 0);
            projectileDirectionSign = GetProjectileDirectionSign(direction.z);

            SaveSkillData(skillData);
        }
        #endregion
    }
}
