using PathologicalGames;
using UnityEngine;
using HeroSkills;

namespace KorbanSkills
{
    /// <summary>
    /// The shield of Hephaestus Shield, carried on the hero. Enemy balls it reflects go back with
    /// the settings' speed and damage bonuses (raised by talent 2); talent 1 makes it bigger.
    /// </summary>
    public class HephaestusShieldController : SkillsNature, IController
    {
        private float speedIncrement;
        private float empowerIncrement;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, HephaestusShieldSettings settings, SoundManager soundManager, SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);

            // Bonuses are extra fractions: 0.5 plus a talent 2 extra of 0.25 sends the ball back
            // 75% faster.
            speedIncrement = settings.speedIncrement;
            empowerIncrement = settings.empowerIncrement;
            if (talentManager.build2BasicDefensive)
            {
                speedIncrement += settings.extraAmountSpeedIncrement;
                empowerIncrement += settings.extraAmountEmpowerIncrement;
            }

            // Parented to the hero's visual so the shield follows and turns with him. The scale is
            // taken from the prefab each time, because pooled instances are reused.
            myTransform.SetParent(heroCharacter.heroVisual.transform);
            myTransform.localPosition = Vector3.zero;
            myTransform.localRotation = Quaternion.identity;
            Vector3 scale = settings.shieldPrefab.transform.localScale;
            if (talentManager.build1BasicDefensive)
            {
                scale *= settings.shieldSizeMultiplier;
            }
            myTransform.localScale = scale;
        }

        public void StartEffect(SkillData skillData)
        {
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.KorbanHephaestusShield, myTransform.position);
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
        }

        public void FinishAction(SkillData skillData)
        {
            // Back under the pool, no longer carried by the hero.
            spawnPool.Despawn(myTransform);
        }

        protected override void Reflect(BallController ballController, ModifierData data)
        {
            data.AddSpeedIncrement(speedIncrement);
            data.AddDamageIncrement(empowerIncrement);
            base.Reflect(ballController, data);
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit((IController)this, skillData);
        }
    }
}
