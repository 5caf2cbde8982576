/*
 * Shows the Northern Curse cast on the hero. BeginCast spawns the cast effect at the hero's
 * position and starts its particles and light. It also sets the animator flag and plays the cast
 * sound when a sound manager exists. EndSkill clears the flag and calls FinishEffect, which
 * despawns the effect after 2 seconds. EndSkill relies on BeginCast having stored the effect.
 */
using UnityEngine;

namespace HeroSkills
{
    public class NorthernCurseVisual : ICasteableVisual, IFinishVisual, ISkillVisual
    {
        private Ylwa heroVisual;
        private NorthernCurseSettings settings;
        private SoundManager soundManager;
        private NorthernCurseCast northernCurseCast;
        public NorthernCurseVisual(Ylwa heroVisual, NorthernCurseSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
        }


        public void BeginCast(SkillData skillData)
        {
            northernCurseCast = heroVisual.spawnPool.Spawn(settings.castPrefab).GetComponent<NorthernCurseCast>();
            northernCurseCast.transform.position = heroVisual.transform.position;
            northernCurseCast.StartEffect();
            // The string must match the animator parameter exactly as spelled here, and EndSkill
            // resets the same name.
            heroVisual.anim.SetBool("NorthermCurse", true);
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(
                    SoundManager.SoundType.YlwaNorthernCurse,
                    heroVisual.myTransform.position,
                    string.Empty,
                    string.Empty);
            }

        }

        public void EndCast(SkillData skillData) { }

        public void EndSkill()
        {
            heroVisual.anim.SetBool("NorthermCurse", false);
            northernCurseCast.FinishEffect(heroVisual.spawnPool);
        }


    }
}
