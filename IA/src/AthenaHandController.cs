using PathologicalGames;
using UnityEngine;
using HeroSkills;

namespace KorbanSkills
{
    /// <summary>
    /// The hand of Athena Hand. It stays where it appeared, facing the enemy side, and bounces
    /// enemy balls back until its action ends; with talent 1 they go back with the settings' speed
    /// and damage bonuses.
    /// </summary>
    public class AthenaHandController : SkillsNature, IController
    {
        private AthenaHandSettings settings;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, AthenaHandSettings settings, SoundManager soundManager, SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);

            this.settings = settings;

            // Team 1 defends the -x side, so its hand faces +x; team 2's faces -x. The team, not
            // the hero's facing, decides it, so every peer turns it the same way.
            myTransform.rotation = Quaternion.LookRotation(skillNatureParameters.team == 1 ? Vector3.right : Vector3.left);
        }

        public void StartEffect(SkillData skillData)
        {
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.KorbanAthenaHand, myTransform.position);
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            // The hand keeps bouncing through the pre-finish time; FinishAction removes it.
        }

        public void FinishAction(SkillData skillData)
        {
            spawnPool.Despawn(myTransform);
        }

        protected override void Reflect(BallController ballController, ModifierData data)
        {
            if (talentManager.build1UltimateDefensive)
            {
                data.AddSpeedIncrement(settings.speedIncrement);
                data.AddDamageIncrement(settings.damageIncrement);
            }
            base.Reflect(ballController, data);
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit((IController)this, skillData);
        }
    }
}
