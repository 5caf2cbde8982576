/*
 * Handles the visible and audible side of the Madness Core skill. BeginCast sets the animator
 * flag, spawns and starts the summon effect, and starts a looping idle sound. EndCast ends the
 * summon effect. Each launch plays a one-shot sound and an animation for one hand, chosen by index
 * parity. EndSkill undoes the cast state only while a summon effect is held, so calling it again
 * has no effect.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class MadnessCoreVisual : ICasteableVisual, ILaunchVisual, IFinishVisual, ISkillVisual
    {
        Zythrall heroVisual;
        MadnessCoreSettings settings;
        SoundManager soundManager;
        FMOD.Studio.EventInstance madnessCoreIdleSound;

        MadnessCoreCast madnessCoreCast;

        public MadnessCoreVisual(Zythrall heroVisual, MadnessCoreSettings settings, SoundManager soundManager) {
            this.heroVisual = heroVisual;
            this.soundManager = soundManager;
            this.settings = settings;
        }

        public void BeginCast(SkillData skillData)
        {
            heroVisual.anim.SetBool("MadnessCore", true);
            madnessCoreCast = heroVisual.spawnPool.Spawn(settings.summonEffect, heroVisual.myTransform.position, Quaternion.identity).GetComponent<MadnessCoreCast>();
            madnessCoreCast.StartCast();

            // The idle sound's handle is kept so EndSkill can stop the loop.
            madnessCoreIdleSound = soundManager.PlayEvent(SoundManager.SoundType.ZythrallMadnessCoreIdle, heroVisual.myTransform.position);
        }

        public void EndCast(SkillData skillData)
        {
            madnessCoreCast.EndCast();
        }

        public void BeginLaunch(SkillData skillData)
        {
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.ZythrallMadnessCoreLaunch, heroVisual.myTransform);
            }

            // This uses the same parity rule as MadnessCoreManager.CustomNewBall: even indexes
            // animate the first hand, odd indexes the second.
            if ((skillData.index % 2) == 0)
            {
                heroVisual.anim.Play("MadnessCoreLaunchFirstHand");
            }
            else
            {
                heroVisual.anim.Play("MadnessCoreLaunchSecondHand");
            }
        
        }

        public void EndLaunch()
        {
        }

        public void EndSkill()
        {
            // The summon effect acts as the marker that the skill is active. With no effect held,
            // EndSkill does nothing.
            if (madnessCoreCast != null)
            {
                heroVisual.anim.SetBool("MadnessCore", false);

                if (soundManager != null && madnessCoreIdleSound != null)
                {
                    soundManager.StopEvent(madnessCoreIdleSound, true);
                }

                madnessCoreCast.EndSkill(heroVisual.spawnPool);

                // Clearing the reference makes any later EndSkill call return without touching the
                // animator, the sound or the pool.
                madnessCoreCast = null;
            }
        
        }
    }
}
