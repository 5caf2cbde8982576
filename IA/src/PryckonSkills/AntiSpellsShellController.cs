/*
 * Runs one anti-spells shell instance. Initialize attaches the pooled shell to the hero's visual.
 * StartEffect makes the hero immune to everything and waits for the first immune collision. That
 * collision, or the end of the round, sends a Despawn event to all clients through the server.
 * FinishAction removes immunity, and FinishVisualEffect plays the shield-down animation and sound,
 * then returns the shell to the pool after 0.4 real seconds.
 */
namespace PryckonSkills {

    using PathologicalGames;
    using HeroSkills;
    using System.Collections;
    using UnityEngine;

    public class AntiSpellsShellController : SkillsNature, IController, IEndRound, ISkill {

        public Animator animationShield;

        private HeroCharacter heroCharacter;          
        private int index = 0;

        /// <summary>
        /// The shared Initialize must run before myTransform and spawnPool are used, since they are
        /// read afterwards.
        /// </summary>
        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager, GameSettings gameSettings) {           

            this.index = skillData.index;

            Initialize(skillData, heroCharacter, soundManager, spawnPool);

            this.heroCharacter = heroCharacter;           

            myTransform.position = heroCharacter.heroVisual.myTransform.position;
            // Parenting makes the shell follow the hero's visual as it moves.
            myTransform.SetParent(heroCharacter.heroVisual.myTransform);
        
        }

        public void StartEffect(SkillData skillData) {

            soundManager.PlayOneShotSound(SoundManager.SoundType.PryckonShellIn, myTransform.position);

            SetInmune(true);          
            // The handler unsubscribes itself on its first call, so a single collision ends the
            // shell.
            heroCharacter.heroCondition.OnInmuneCollision += ShieldCollision;
        }

        private void ShieldCollision() {

            // Removing the handler before notifying keeps a second collision from sending another
            // despawn event.
            heroCharacter.heroCondition.OnInmuneCollision -= ShieldCollision;
            NotifyDespawn();
        }

        private void NotifyDespawn() {
            // The despawn is tagged as Special1 and carries this shell's index in groupIndex,
            // along with the owner's player, team and local delay.
            SkillData skillData = new SkillData(SkillData.SkillType.Special1, SkillData.EventType.Despawn);
            skillData.playerOwner = heroCharacter.GetPlayerNumber();
            skillData.teamOwner = heroCharacter.GetTeam();            
            skillData.localDelay = SyncClock.Instance.GetDelayTime();
            skillData.groupIndex.Add(skillNatureParameters.index);

            heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
        }

        public void FinishAction(SkillData skillData) {
            SetInmune(false);
        }

        private void SetInmune(bool isActive) {
            // The same flag both grants and removes immunity, so StartEffect and FinishAction must
            // pair up.
            heroCharacter.heroCondition.StateManager.SetInmuneAll(isActive, true);
          
        }

        public void FinishVisualEffect(SkillData skillData) {
            animationShield.SetBool("ShielDown", true);
            SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.PryckonShellOut, myTransform.position);
            StartCoroutine(DestroyEffectAfterDelay());
        }

        /// <summary>
        /// Waits in real seconds, then resets the ShielDown flag so a reused pooled shell starts
        /// raised, and reparents to the pool before despawning, because the shell was still a child
        /// of the hero.
        /// </summary>
        IEnumerator DestroyEffectAfterDelay() {
            yield return SyncClock.Instance.WaitForRealSeconds(0.4f);
            animationShield.SetBool("ShielDown", false);           
            myTransform.SetParent(spawnPool.transform);
            spawnPool.Despawn(myTransform);
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData) {
            iControllerVisitor.Visit(this, skillData);
        }

        /// <summary>
        /// Ending the round takes the same path as a collision: unsubscribe, then broadcast the
        /// despawn.
        /// </summary>
        public void CustomEndRound() {

            ShieldCollision();
        }
    }
}
