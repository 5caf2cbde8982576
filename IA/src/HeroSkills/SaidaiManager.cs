/*
 * Manages the Saidai buff skill as a timed controllable: each cast spawns one controller, and at
 * most one may exist at a time. Each time a controller is initialized or its timer is reset, the
 * hero regains settings.staminaRecharge stamina. The spawned SaidaiController is placed at the
 * hero visual's position and rotation. It receives the same settings, hero, condition, pool and
 * sound references this manager was built with.
 */
using PathologicalGames;
using RyunosukeSkills;
using UnityEngine;

namespace HeroSkills
{
    public class SaidaiManager : IControllable, IControllableSimpleSpawn, IControllableTime, IControllableLimit, IControllableResetTime, ISkill
    {
        #region Settings
        SaidaiSettings settings;
        #endregion

        #region External
        //Jugador
        HeroCharacter heroCharacter;
        HeroCondition heroCondition;
        //Spawn
        SpawnPool spawnPool;

        SoundManager soundManager;

        #endregion

        #region Constructor
        public SaidaiManager(SaidaiSettings settings, HeroCharacter heroCharacter, HeroCondition heroCondition,
            SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.heroCondition = heroCondition;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }
        #endregion

        #region IControllableSimpleSpawn

        /// <summary>
        /// Always one controller per cast, whatever the skill data holds.
        /// </summary>
        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }
        #endregion

        #region IControllableLimit

        /// <summary>
        /// Caps the active Saidai controllers at one.
        /// </summary>
        public int NumberControllersLimit()
        {
            return 1;
        }

        #endregion

        #region IControllableTime

        public bool IsAInstantSkill()
        {
            return false;
        }

        /// <summary>
        /// Base duration minus a talent reduction; for example, a duration of 10 with
        /// build2UltimateDefensive and a reduction of 2 gives 8.
        /// </summary>
        public float GetDuration()
        {
            //Durará el tiempo normal
            float duration = settings.duration;

            //A no ser que tenga una reducción de tiempo por talento
            if (heroCharacter.talentManager.build2UltimateDefensive)
                duration -= settings.talentBuild2ReductionTime;

            //Y devolvemos el tiempo
            return duration;
        }

        #endregion

        public void CustomSend(SkillData skillData)
        {
        }

        /// <summary>
        /// Stamina is charged first; then the pooled prefab is spawned at the hero visual and
        /// initialized before being returned to the caller.
        /// </summary>
        public IController InitializeController(SkillData skillData, int index)
        {
            //Cargamos la stamina que corresponde
            ChargeStamina();

            //Obtenemos el controlador
            SaidaiController controller = spawnPool.Spawn(settings.saidaiController, heroCharacter.heroVisual.myTransform.position,
            heroCharacter.heroVisual.myTransform.rotation).GetComponent<SaidaiController>();

            //Lo inicializamos y devolvemos
            controller.Initialize(settings, skillData, heroCharacter, heroCondition,
                spawnPool, soundManager);

            //Devolvemos el controller
            return controller;
        }

        /// <summary>
        /// A duration reset grants the same stamina recharge as a fresh cast.
        /// </summary>
        public void CustomResetTime()
        {
            //Cargamos la stamina que corresponde
            ChargeStamina();
        }

        private void ChargeStamina()
        {
            //Cargamos la stamina
            heroCharacter.ChargeStamina(settings.staminaRecharge);
        }
    }
}
