/*
 * Toggles the "UllersIceCluster" animator flag on when the cast begins and off when the skill
 * ends. The other visual callbacks do nothing.
 */
using UnityEngine;

namespace HeroSkills
{
    public class UllersIceClusterVisual : ICasteableVisual, IControllableVisual, IFinishVisual, ISkillVisual
    {
        private Ylwa heroVisual;


        public UllersIceClusterVisual(Ylwa heroVisual)
        {
            this.heroVisual = heroVisual;
        }

        public void BeginCast(SkillData skillData)
        {
            heroVisual.anim.SetBool("UllersIceCluster", true);
        }

        public void EndCast(SkillData skillData) { }

        public void BeginHeroEffectController(SkillData skillData) { }

        public void EndHeroEffectController(SkillData skillData) { }

        public void EndSkill()
        {
            heroVisual.anim.SetBool("UllersIceCluster", false);
        }


    }
}
