/*
 * Drives the visuals of the Niflheim's Wave skill. BeginCast plays the cast sound when a sound
 * manager exists, then spawns the cast prefab from the hero's pool. It places the prefab at
 * skillData.sourcePosition and enables it with the skill data. EndSkill hands the same instance
 * back through Disable with the pool, so it relies on BeginCast having run first. The remaining
 * visual callbacks are empty.
 */
using UnityEngine;

namespace HeroSkills
{
    public class NiflheimsWaveVisual : ICasteableVisual, IControllableVisual, IFinishVisual, ISkillVisual
    {
        private Ylwa heroVisual;
        private NifleimsWaveSettings settings;
        private SoundManager soundManager;
        /// <summary>
        /// Set only in BeginCast and read in EndSkill.
        /// </summary>
        private NiflheimsWaveCast niflheimsWaveCast;


        public NiflheimsWaveVisual(Ylwa heroVisual, NifleimsWaveSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
        }


        public void BeginCast(SkillData skillData)
        {

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(
                    SoundManager.SoundType.YlwaNiflheimsWaveCast,
                    heroVisual.myTransform.position,
                    string.Empty,
                    string.Empty);
            }
            // Spawned with no position argument, so the position is set on the next line before
            // Enable runs.
            niflheimsWaveCast = heroVisual.spawnPool.Spawn(settings.castPrefab).GetComponent<NiflheimsWaveCast>();
            niflheimsWaveCast.transform.position = skillData.sourcePosition;
            niflheimsWaveCast.Enable(skillData);
        }

        public void EndCast(SkillData skillData) { }

        public void BeginHeroEffectController(SkillData skillData) { }

        public void EndHeroEffectController(SkillData skillData) { }

        public void EndSkill() 
        {
            niflheimsWaveCast.Disable(heroVisual.spawnPool);
        }

    }
}
