/*
 * Plays the Shunpo teleport's visuals: an optional one-shot sound at the hero's position and two
 * particle bursts marking the start and end of the jump. The particle positions come from the
 * skill data, so they appear where the action started and where it aimed, not where the hero
 * stands when this runs.
 */
using HeroSkills;
using PathologicalGames;
using UnityEngine;
using RyunosukeSkills;

namespace HeroSkills
{
    public class ShunpoVisual : IActionVisual, ISkillVisual
    {
        #region External
        Ryunosuke heroVisual;

        #region Settings
        ShunpoSettings settings;
        #endregion

        //Spawn
        SpawnPool spawnPool;

        SoundManager soundManager;

        #endregion

        #region Constructor
        public ShunpoVisual(Ryunosuke heroVisual, ShunpoSettings settings, SpawnPool spawnPool, SoundManager soundManager)
        {
            //Datos iniciales
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }
        #endregion

        #region IAction Logic
        /// <summary>
        /// Each particle is taken from the pool, moved into place and scheduled to despawn after 2
        /// seconds; the sound is skipped when no sound manager was given.
        /// </summary>
        public void CustomActionEffect(SkillData skillData)
        {
            //Efectos sonoros
            if (soundManager != null)
                soundManager.PlayOneShotSound(SoundManager.SoundType.RyunosukeShunpo, heroVisual.myTransform.position);

            //Spawnear las partículas de desvanecimiento de inicio
            Transform fadeIn = spawnPool.Spawn(settings.fadeInParticle);
            fadeIn.position = skillData.sourcePosition;
            //Y despswnearlas a los 2 segundos
            spawnPool.Despawn(fadeIn, 2f);

            //Spawnear las partículas de desvanecimiento de final
            Transform fadeOut = spawnPool.Spawn(settings.fadeOutParticle);
            fadeOut.position = skillData.targetPosition;
            //Y despswnearlas a los 2 segundos
            spawnPool.Despawn(fadeOut, 2f);
        }

        #endregion

    }
}
