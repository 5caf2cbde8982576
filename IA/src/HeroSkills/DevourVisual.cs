/*
 * Plays Devour's cast feedback on the hero visual. BeginCast plays the launch sound at the hero
 * and spawns one cast effect per entry in skillData.groupPositions, returning each to the pool
 * after 1.5 seconds. EndCast and EndSkill do nothing.
 */
namespace HeroSkills
{
    public class DevourVisual : ICasteableVisual, IFinishVisual, ISkillVisual
    {
        private Darcey heroVisual;
        private DevourSettings settings;
        private SoundManager soundManager;

        public DevourVisual(Darcey heroVisual, DevourSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
        }

        public void BeginCast(SkillData skillData)
        {
            this.soundManager.PlayOneShotSound(SoundManager.SoundType.DarceyDevourLaunch, this.heroVisual.myTransform.position, string.Empty, string.Empty);

            // For a cast built by DevourManager.SendCast, this produces two effects, one at each
            // bat origin.
            for (int i = 0; i < skillData.groupPositions.Length; i++)
            {
                UnityEngine.Transform effect = this.heroVisual.spawnPool.Spawn(this.settings.castEffect, skillData.groupPositions[i], UnityEngine.Quaternion.identity);
                this.heroVisual.spawnPool.Despawn(effect, 1.5f);
            }
        }

        public void EndCast(SkillData skillData)
        {
        }

        public void EndSkill()
        {
        }
    }
}
