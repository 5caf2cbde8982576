/*
 * Drives the hero's animator for the infected-floor skill: the "BiomatterInfection" bool is set
 * true when the hero effect begins and false when it ends, so the two calls have to pair up.
 */
using UnityEngine;

namespace HeroSkills
{
    public class BiomatterInfectionVisual : IControllableVisual, ISkillVisual
    {
        Mendelae heroVisual;

        public BiomatterInfectionVisual(Mendelae heroVisual)
        {
            this.heroVisual = heroVisual;
        }

        public void BeginHeroEffectController(SkillData skillData)
        {
            heroVisual.anim.SetBool("BiomatterInfection", true);
        }

        public void EndHeroEffectController(SkillData skillData)
        {
            heroVisual.anim.SetBool("BiomatterInfection", false);
        }
    }
}
