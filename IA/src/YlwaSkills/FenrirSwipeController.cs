/*
 * Runs one Fenrir swipe on each machine that spawns it. The caster is made immune, loses its
 * collisions and is frozen in place; its visual dashes to the target, swipes, gains stolen
 * attributes and dashes back, and FinishAction undoes the freeze. At the end of each leg the local
 * caster sends a skill event; an Interact event starts the swipe through ManageEvent, and the
 * swipe then starts the return leg. Enemy states and random rolls are handled only on the machine
 * that controls the hero involved.
 */
using System;
using System.Collections;
using UnityEngine;

namespace YlwaSkills
{
    public class FenrirSwipeController : SkillsNature, HeroSkills.IController, HeroSkills.ICustomEvent
    {
        #region Internal Vars
        private FenrirSwipeSettings settings;
        private YlwaController heroCharacter;
        private HeroCondition heroCondition;
        private HeroMovement heroMovement;
        private HeroVisual heroVisual;
        /// <summary>
        /// Id of the untraceable state placed on the caster when the target is local; FinishAction
        /// disables it.
        /// </summary>
        private int untraceableID;
        /// <summary>
        /// Id of the root placed on the target. ApplyEnemyStates removes it when called with active
        /// false.
        /// </summary>
        private int enemyIdRootState;

        private Transform swipeEffect;
        /// <summary>
        /// Ground marker at the target. It is spawned in StartEffect and despawned at the end of
        /// the swipe.
        /// </summary>
        private Transform currentCastTargetEffect;
        private HeroCondition enemySelected;
        #endregion

        #region Unity Methods
        public void Initialize(SkillData skillData,
            YlwaController heroCharacter,
            FenrirSwipeSettings settings,
            SoundManager soundManager,
            PathologicalGames.SpawnPool spawnPool)
        {
            // Runs the SkillsNature initializer before anything here reads the inherited
            // heroNetwork, match or spawnPool.
            this.Initialize(skillData, heroCharacter, soundManager, spawnPool);

            this.settings = settings;

            this.heroCharacter = heroCharacter;
            this.heroCondition = heroCharacter.heroCondition;
            this.heroMovement = heroCharacter.heroMovement;
            this.heroVisual = heroCharacter.heroVisual;
            

            // On a remote copy of the caster, prediction is switched off and the network view is
            // blocked. FinishAction unblocks it and restarts prediction.
            if (this.heroNetwork.isLocalPlayer == false)
            {
                this.heroNetwork.SetPredictionActive(false);
                this.heroNetwork.SetBlocked(true);
            }
            else
            {
                // On the local caster, FenrirActive makes FenrirSwipeManager.SpecificCheck fail,
                // so the skill cannot be cast again until FinishAction clears the flag.
                heroCharacter.FenrirActive = true;
                this.heroCharacter.heroController.FreeVisual(true);
            }

            this.enemySelected = match.GetHeroCharacter(skillData.playerAffected).heroCondition;
            
            // Only the machine that controls the target roots it and makes the caster untraceable.
            // Both state ids are kept so they can be removed later.
            if (enemySelected.heroNetwork.isLocalPlayer == true)
            {
                untraceableID = this.heroCharacter.heroCondition.StateManager.EnableUntraceable(false, null).id;
                ApplyEnemyStates(enemySelected, true);
            }

            // FinishAction undoes each change from here one for one, except the move to the source
            // position: immunity, the body collider, the visual body, both kinematic rigidbodies
            // and the movement block.
            this.heroCharacter.heroCondition.StateManager.SetInmuneAll(true, true);
            this.heroCharacter.myTransform.position = skillData.sourcePosition;
            this.heroCharacter.EnableBodyCollider(false);
            this.heroVisual.body.enabled = false;
            this.heroVisual.myRigidbody.isKinematic = true;
            this.heroMovement.BlockMove(true, true);
            this.heroCharacter.myRigidBody.isKinematic = true;

        }
        #endregion

        public void StartEffect(SkillData skillData)
        {
            if (this.soundManager != null)
                this.soundManager.PlayOneShotSound(SoundManager.SoundType.YlwaFenrirSwipe, this.heroVisual.myTransform.position, string.Empty, string.Empty);

            // The target point is read from the enemy's visual position at this moment, at height
            // 1.25. Both travel legs use this point.
            skillData.targetPosition = new Vector3(enemySelected.heroVisual.myTransform.position.x, 1.25f, enemySelected.heroVisual.myTransform.position.z);
            currentCastTargetEffect = spawnPool.Spawn(settings.swipeCastEffect.transform);
            currentCastTargetEffect.position = skillData.targetPosition;

            var castDirection = skillData.targetPosition - heroVisual.myTransform.position;
            // The cast marker is turned to face from the caster's visual toward the target, then
            // dropped to ground height while keeping that rotation.
            currentCastTargetEffect.transform.rotation = Quaternion.LookRotation(castDirection);
            
            currentCastTargetEffect.position = new Vector3(skillData.targetPosition.x, 0, skillData.targetPosition.z);

            StartCoroutine(VisualTravel(skillData, true));
        }

        public void FinishAction(SkillData skillData)
        {
            heroCondition.StateManager.SetInmuneAll(false, true);
            heroMovement.UnblockMove();
            heroCharacter.EnableBodyCollider(true);
            heroCharacter.myRigidBody.isKinematic = false;
            heroVisual.body.enabled = true;
            heroVisual.myRigidbody.isKinematic = false;
            heroCondition.StateManager.Disable(StateData.Type.Untraceable, untraceableID, false);

            if (this.heroNetwork.isLocalPlayer == false)
            {
                this.heroNetwork.SetBlocked(false);
                this.heroNetwork.RestartPrediction();
            }
            else
            {
                heroCharacter.heroController.FreeVisual(false);
                heroCharacter.FenrirActive = false;
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
        }

        #region Visual Travel
        /// <summary>
        /// Moves the caster's visual in fixed steps, from source to target when forward is true and
        /// from target back to source otherwise. The local caster then announces that the leg is
        /// finished.
        /// </summary>
        private IEnumerator VisualTravel(SkillData skillData, bool forward)
        {
            Vector3 sourcePosition = Vector3.zero;

            {
                var targetPosition = Vector3.zero;

                if (forward)
                {
                    sourcePosition = skillData.sourcePosition;
                    targetPosition = skillData.targetPosition;
                }
                else
                {
                    sourcePosition = skillData.targetPosition;
                    targetPosition = skillData.sourcePosition;
                }

                var direction = (targetPosition - sourcePosition).normalized;

                // The forward leg stops one unit short of the target along the travel direction,
                // so the caster ends beside the enemy rather than on it.
                if(forward) targetPosition -= direction;
                var distance = Vector3.Distance(sourcePosition, targetPosition);
                var time = settings.travelTime + skillData.delayCompensation;
                // Distance per fixed step. For example, a 6 unit leg with travelTime 0.3,
                // delayCompensation 0.05 and fixedDeltaTime 0.02 moves 6 / 0.35 * 0.02 ≈ 0.343 per
                // step.
                var speed = (distance / time) * Time.fixedDeltaTime;
                // Scaling by 1000 before clamping gives a vector of length speed along the
                // direction. The vector stays zero if source and target are the same point.
                direction = Vector3.ClampMagnitude(direction * 1000, speed);

                heroVisual.myTransform.position = sourcePosition;

                // The loop runs whole fixed steps until time drops to 0 or below. With time 0.35
                // and step 0.02 that is 18 steps, about 6.17 units, so the assignment after the
                // loop snaps the visual back to the exact target.
                while (time > 0)
                {
                    heroVisual.myTransform.position += direction;
                    yield return new WaitForFixedUpdate();
                    time -= Time.fixedDeltaTime;
                }
                heroVisual.myTransform.position = targetPosition;
            }

            // Only the local caster sends the event, so each leg produces a single event for all
            // clients: Interact after the outward leg and Despawn after the return.
            if (heroNetwork.isLocalPlayer)
            {
                if (forward)
                {
                    skillData.eventType = SkillData.EventType.Interact;
                }
                else
                {
                    skillData.eventType = SkillData.EventType.Despawn;
                }
                heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
            }
        }
        #endregion

        public void ManageEvent(SkillData skillData)
        {
            // Only Interact is handled here; any other event type passes through the switch with
            // no effect.
            switch (skillData.eventType)
            {
                case SkillData.EventType.Interact:
                    StartCoroutine(Swipe(skillData));
                    break;
            }
        }

        #region LastInteraction
        private IEnumerator Swipe(SkillData skillData)
        {
            // Team 2 gets swipeLeft and any other team gets swipeRight. The pool despawns the
            // effect 1.5 seconds later.
            this.swipeEffect = this.spawnPool.Spawn(
            this.skillNatureParameters.team != 2
            ? this.settings.swipeRight
            : this.settings.swipeLeft
            , skillData.targetPosition, Quaternion.identity);


            this.spawnPool.Despawn(swipeEffect, 1.5f);
            this.heroVisual.anim.Play("FenrirSwipe");

            // Only the local caster rolls the random stat values, so a single machine decides how
            // much is stolen.
            if (this.heroNetwork.isLocalPlayer)
            {
                StealAttributtes();
            }

            // The wait lasts settings.swipeTime, the middle term of
            // FenrirSwipeManager.GetTimeBlockedDuration.
            yield return SyncClock.Instance.WaitForRealSeconds(this.settings.swipeTime);

            // A remote copy of the target gets its prediction restarted. The machine that controls
            // the target removes the root instead, and may add the talent's confusion.
            if (enemySelected.heroNetwork.isLocalPlayer == false)
            {
                enemySelected.heroNetwork.RestartPrediction();
            }
            else
            {
                 ApplyEnemyStates(enemySelected, false);
            }

            spawnPool.Despawn(currentCastTargetEffect);

            StartCoroutine(VisualTravel(skillData, false));
        }
        #endregion

        //Metodo para evaluar estados de ambos personajes
        private void ApplyEnemyStates(HeroCondition enemyCondition, bool active)
        {
            if (active)
            {
                // The root's id is kept so that the later call with active false removes this same
                // state.
                enemyIdRootState = enemyCondition.StateManager.EnableRoot(false, false, 9999, true, null).id;
            }
            else
            {
                enemyCondition.StateManager.Disable(StateData.Type.Root, enemyIdRootState, true);

                // With the build 1 defensive ultimate talent, confusion for
                // talentConfusionDuration follows once the root is removed.
                if (heroCharacter.talentManager.build1UltimateDefensive)
                {
                    enemyCondition.StateManager.EnableConfused(false, true,settings.talentConfusionDuration, true, null);
                }
            }
        }

        /// <summary>
        /// Rolls each enabled stat within its settings range, scales it and rounds it, then applies
        /// all four values as one modified state on the caster for stoleDuration. Stats that are
        /// disabled stay 0.
        /// </summary>
        public void StealAttributtes()
        {
            int stolenStrength = 0;
            int stolenAgility = 0;
            int stolenIntellect = 0;
            int stolenEndurance = 0;


            float multiply = 1;

            if (heroCharacter.talentManager.build2UltimateDefensive)
            {
                // With the build 2 defensive ultimate talent, every roll is scaled by
                // talentIncrementCoeficent.
                multiply *= settings.talentIncrementCoeficent;
            }

            if (settings.stealStrength)
            {
                // Float Random.Range includes both ends. For example, range (2, 4), a roll of 3.3
                // and a coefficient of 1.5 give 4.95, which rounds to 5. RoundToInt sends exact
                // halves to the even integer, so 2.5 becomes 2.
                stolenStrength = Mathf.RoundToInt((UnityEngine.Random.Range(settings.randomStoleStrength.x, settings.randomStoleStrength.y) * multiply));
            }

            if (settings.stealAgility)
            {
                stolenAgility = Mathf.RoundToInt((UnityEngine.Random.Range(settings.randomStoleAgility.x, settings.randomStoleAgility.y) * multiply));
            }

            if (settings.stealIntellect)
            {
                stolenIntellect = Mathf.RoundToInt((UnityEngine.Random.Range(settings.randomStoleIntellect.x, settings.randomStoleIntellect.y) * multiply));
            }

            if(settings.stealEndurance)
            {
                stolenEndurance = Mathf.RoundToInt((UnityEngine.Random.Range(settings.randomStoleEndurance.x, settings.randomStoleEndurance.y) * multiply));
            }
            
            heroCondition.StateManager.EnableModified(false, settings.stoleRemovable, stolenStrength, stolenAgility, stolenIntellect,
                                                                 stolenEndurance, settings.stoleDuration, true, null);
        }

        public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            // Hands this controller to the visitor, which picks its Visit overload from this
            // class's type.
            iControllerVisitor.Visit(this, skillData);
        }
    }
}
