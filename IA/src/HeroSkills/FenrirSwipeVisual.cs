/*
 * Drives the caster's animation for the Fenrir swipe. Begin resets the hero visual to its default
 * rotation and sets the animator bool FenrirSwipe to true, and End sets the same bool to false.
 * The bool therefore stays true until End is called for that skill.
 */
using UnityEngine;
using PathologicalGames;
using YlwaSkills;

namespace HeroSkills
{
    public class FenrirSwipeVisual : IControllableVisual, ISkillVisual
    {
        private Ylwa heroVisual;
        private Match match;
        private FenrirSwipeSettings settings;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public FenrirSwipeVisual(Ylwa heroVisual, FenrirSwipeSettings settings, Match match, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.match = match;
            this.settings = settings;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public void BeginHeroEffectController(SkillData skillData)
        {
            heroVisual.SetDefaultRotation();
            heroVisual.anim.SetBool("FenrirSwipe", true);
        }

        public void EndHeroEffectController(SkillData skillData)
        {
            heroVisual.anim.SetBool("FenrirSwipe", false);
        }
    }
}
