/*
 * Shows the seduction cast on Darcey. BeginCast plays a sound and attaches a pooled effect to the
 * hero, EndCast sets a despawn delay, and EndSkill moves the effect back under the pool and
 * despawns it after that delay. EndSkill needs BeginCast to have run first, since
 * castSeductionEffect is assigned only there.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class SeductionVisual : ICasteableVisual, IFinishVisual, ISkillVisual
    {
        private Darcey heroVisual;
        private SeductionSettings settings;
        private SoundManager soundManager;
        private Transform castSeductionEffect;
        private float timeDespawn;

        public SeductionVisual(Darcey heroVisual, SeductionSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
        }

        public void BeginCast(SkillData skillData)
        {
            soundManager.PlayOneShotSound(SoundManager.SoundType.DarceySeduction, heroVisual.myTransform.position, string.Empty, string.Empty);
            castSeductionEffect = heroVisual.spawnPool.Spawn(settings.castPrefab);
            castSeductionEffect.position = heroVisual.myTransform.position;
            castSeductionEffect.SetParent(heroVisual.myTransform);
            // Stays zero until EndCast runs. Ending the skill before EndCast despawns the effect
            // at once, while ending it afterwards lets the effect remain for 3 seconds.
            timeDespawn = 0f;
        }

        public void EndCast(SkillData skillData)
        {
            timeDespawn = 3f;
        }

        public void EndSkill()
        {
            castSeductionEffect.SetParent(heroVisual.spawnPool.transform);
            heroVisual.spawnPool.Despawn(castSeductionEffect, timeDespawn);
        }
    }
}
