/*
 * Shows the vampiric strikes cast on Darcey. BeginCast spawns the wings object, attaches it to the
 * chest reference and fades it over the cast time, and plays a sound only when a sound manager
 * exists. EndCast and EndSkill both hand the wings back to the pool through the same Despawn call.
 */
namespace HeroSkills
{
    using DarceySkills;
    using PathologicalGames;
    using UnityEngine;

    public class VampiricStrikesVisual : ICasteableVisual, IFinishVisual, ISkillVisual
    {
        private Darcey heroVisual;
        private VampiricStrikesSettings settings;
        private SoundManager soundManager;

        private VampiricStrikesCast vampiricStrikesCast;

        public VampiricStrikesVisual(Darcey heroVisual, VampiricStrikesSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
        }

        public void BeginCast(SkillData skillData)
        {

            vampiricStrikesCast = heroVisual.spawnPool.Spawn(settings.wingsPrefab).GetComponent<VampiricStrikesCast>();
            // Passing castTime makes the reveal take the first half of the cast and the fade-out
            // the second half.
            vampiricStrikesCast.StartEffect(heroVisual.chestReference, settings.castTime);

            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.DarceyVampiricStrikes, heroVisual.myTransform.position);
            }
        }

        public void EndCast(SkillData skillData)
        {
            vampiricStrikesCast.Despawn(heroVisual.spawnPool);
        }

        public void EndSkill()
        {
            vampiricStrikesCast.Despawn(heroVisual.spawnPool);
        }
    }
}
