/*
 * Runs one mechanical slave in the scene. Initialize works out the heal rate, places and turns the
 * slave by team, and on the local player subscribes to the goal's ScoreGoalTeam event and turns on
 * heal ticking. StartEffect drops the slave to the ground, then starts the working animation and
 * idle sound. FixedUpdate sends heals in proportion to elapsed time. A CancelInteract event or the
 * own team's ScoreGoalTeam leads to SendDestroySlave, which broadcasts a despawn and runs
 * FinishAction. FinishVisualEffect stops sound and coroutines, plays an explosion, fades the
 * meshes and returns the object to the pool.
 */
using HeroSkills;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZythrallSKills
{
    public class MechanicalSlaveController : SkillsNature, IController, ICustomEvent
    {
        public SpawnPool mechanicalSlavesPool;
        public Animator anim;
        public Transform hammerReference;
        public Transform explosionReference;
        /// <summary>
        /// These renderers have their material "_Cutoff" value set for the fade.
        /// </summary>
        public MeshRenderer[] meshes;

        MechanicalSlavesSettings settings;

        Goal myGoal;

        /// <summary>
        /// Heal per second. FixedUpdate multiplies it by the seconds since the last heal.
        /// </summary>
        float mechanicalSlavesCure;

        /// <summary>
        /// Set only on the local player, so only that client sends heals.
        /// </summary>
        bool initFixedUpdate;

        float lastHealTime;

        FMOD.Studio.EventInstance mechanicalSlaveIdleSound;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, MechanicalSlavesSettings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);

            this.settings = settings;

            myGoal = heroCharacter.match.GetGoal(this.skillNatureParameters.team);

            mechanicalSlavesCure = settings.cure;
            if (talentManager.build2UltimateDefensive)
            {
                // The talent raises the cure by a fraction of itself. A cure of 10 with an
                // increment of 0.5 becomes 15.
                mechanicalSlavesCure += mechanicalSlavesCure * settings.healthIncrement;
            }

            if (heroNetwork.isLocalPlayer)
            {
                // The subscription happens only on the local player. FinishAction removes it under
                // the same check, so the two stay paired.
                myGoal.ScoreGoalTeam += GoalTeamScoreGoal;
                initFixedUpdate = true;
                lastHealTime = Time.time;
            }

            myTransform.position = skillData.sourcePosition;
            // Team 1 faces -90 degrees around y, and the other team faces 90.
            myTransform.rotation = (skillNatureParameters.team == 1) ? Quaternion.Euler(0, -90, 0) : Quaternion.Euler(0, 90, 0);
        }

        public void StartEffect(SkillData skillData)
        {
            anim.Play("Falling");
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.ZythrallMechanicalSlavesArrive, myTransform.position);
            }

            StartCoroutine(ActiveIdleAnimation());

            // A cutoff of 0 shows the meshes whole at the start.
            AssignAlphaCutoffMeshes(0);
        }

        IEnumerator ActiveIdleAnimation() {
            Vector3 targetPosition = myTransform.position;
            targetPosition.y = 0.0f;
            float distance = Vector3.Distance(myTransform.position, targetPosition);
            float time = settings.timeToFall;
            // The fall speed is chosen so the drop takes timeToFall seconds. A height of 6 and a
            // time of 2 give 3 units per second.
            float speed = distance / time;
            Vector3 direction = (targetPosition - myTransform.position).normalized;

            // With a timeToFall of 0 or less the loop is skipped and the slave goes straight to
            // the ground.
            while (time > 0)
            {
                myTransform.position += direction * speed * Time.deltaTime;
                yield return new WaitForEndOfFrame();
                time -= Time.deltaTime;
            }

            // The snap corrects the small overshoot or shortfall left by frame-based steps.
            myTransform.position = targetPosition;
            anim.SetBool("isWorking", true);

            if (soundManager != null)
            {
                mechanicalSlaveIdleSound = soundManager.PlayEvent(SoundManager.SoundType.ZythrallMechanicalSlavesIdle, myTransform.position);
            }

        }

        public void ActiveWorkingAnimation()
        {
            // The hammer effect is turned 180 degrees and returned to the pool after 2.5 seconds.
            Transform hammerSpawn = mechanicalSlavesPool.Spawn(settings.workingPrefab, hammerReference.position, Quaternion.identity);
            hammerSpawn.localRotation = Quaternion.Euler(0, 180, 0);
            mechanicalSlavesPool.Despawn(hammerSpawn, 2.5f);
        }

        public void FinishAction(SkillData skillData)
        {
            // Clearing the flag stops the heal ticks. This runs under the same local-player check
            // as the subscription in Initialize.
            if (heroNetwork.isLocalPlayer)
            {
                initFixedUpdate = false;
                myGoal.ScoreGoalTeam -= GoalTeamScoreGoal;
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            // Stopping coroutines halts a fall that is still running, so it cannot start the idle
            // sound after destruction begins.
            StopAllCoroutines();
            anim.SetBool("isWorking", false);

            if (soundManager != null)
            {
                soundManager.StopEvent(mechanicalSlaveIdleSound, true);
            }

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.ZythrallMechanicalSlavesDestroy, myTransform.position);
            }

            // The explosion is a child of this object and returns to the pool after 1.5 seconds.
            ParticleSystem explotionEffect = mechanicalSlavesPool.Spawn(settings.explosionPrefab, explosionReference.position, Quaternion.identity, transform).GetComponent<ParticleSystem>();
            explotionEffect.Play();
            mechanicalSlavesPool.Despawn(explotionEffect.transform, 1.5f);

            StartCoroutine(FadeDestruction());
        }

        IEnumerator FadeDestruction()
        {
            yield return SyncClock.Instance.WaitForRealSeconds(1.5f);

            // After a 1.5-second wait, the cutoff rises by 0.05 each frame, from 0 up to about
            // 0.95, over about 20 frames.
            for (float alpha = 0; alpha < 1; alpha += 0.05f)
            {
                AssignAlphaCutoffMeshes(alpha);
                yield return new WaitForEndOfFrame();
            }
            // The cutoff is set back to 0 before the object goes back to the pool.
            AssignAlphaCutoffMeshes(0);

            spawnPool.Despawn(myTransform);
        }

        void AssignAlphaCutoffMeshes(float alpha) {
            for (int i = 0; i < meshes.Length; ++i) {
                meshes[i].material.SetFloat("_Cutoff", alpha);
            }
        }

        void FixedUpdate()
        {
            if (initFixedUpdate)
            {
                if ((Time.time - lastHealTime) >= 0.5f)
                {
                    // The heal is scaled by the real gap since the last heal. A cure of 10 with a
                    // gap of 0.52 seconds sends 5.2.
                    match.MatchNetwork.SendAddHp(skillNatureParameters.team, skillNatureParameters.player, SkillData.SkillType.UltimateDefensive, mechanicalSlavesCure * (Time.time - lastHealTime));
                    lastHealTime = Time.time;
                }
            }
        }

        public void ManageEvent(SkillData skillData)
        {
            switch (skillData.eventType)
            {
                case SkillData.EventType.CancelInteract:
                    SendDestroySlave();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only the slave's own team number, and only the local player, starts the destruction.
        /// </summary>
        void GoalTeamScoreGoal(int team)
        {
            if (team == skillNatureParameters.team)
            {
                if (heroNetwork.isLocalPlayer)
                {
                    SendDestroySlave();
                }
            }
        }

        void SendDestroySlave()
        {
            SkillData cdata = new SkillData(skillNatureParameters.type, SkillData.EventType.Despawn);
            cdata.playerOwner = skillNatureParameters.player;
            cdata.teamOwner = skillNatureParameters.team;
            cdata.groupIndex.Add(skillNatureParameters.index);

            // The despawn goes through the server to every client. FinishAction then runs at once
            // on the sender, so healing and the goal handler stop without waiting for the
            // broadcast to return.
            heroNetwork.SendSkillEvent(cdata, PhotonTargets.AllViaServer);

            FinishAction(cdata);
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            // Double dispatch: the visitor receives this object as an IController along with the
            // skill data.
            iControllerVisitor.Visit((IController)this, skillData);
        }
    }
}
