/*
 * Sets up the Northern Curse skill as a timed cast that creates a single controller. The cast
 * lasts castTime from the settings. InitializeController then spawns one NorthernCurseController
 * at the hero's current position and initializes it with the hero, settings, sound and pool. The
 * skill system is told to spawn one controller and allow at most one at a time, each lasting the
 * configured duration. The send, confirm, stop and reset-time hooks are empty, so all behaviour
 * sits in the controller.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class NorthernCurseManager :
    ICasteable,
    IStopSkill,
    IControllable,
    IControllableSimpleSpawn,
    IControllableLimit,
    IControllableTime,
    IControllableResetTime,
    ISkill
    {
        private YlwaSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;



        public NorthernCurseManager(YlwaSettings settings,
            HeroCharacter heroCharacter,
            SpawnPool spawnPool,
            SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public float GetCastTime()
        {
            // Read from the shared YlwaSettings, so it changes together with any other user of
            // those settings.
            return settings.northernCurseSettings.castTime;
        }

        public void SendCast(SkillData skillData) { }

        public void ConfirmCast(SkillData skillData) { }

        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }
        public void CustomSend(SkillData skillData) { }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            // Spawned at the hero's position at the moment of initialization. The controller's
            // hand effect is later placed on the hero's hands separately.
            var northernCurseController = spawnPool.Spawn(
            settings.northernCurseSettings.prefabController,
            heroCharacter.myTransform.position, Quaternion.identity).GetComponent<YlwaSkills.NorthernCurseController>();
            northernCurseController.Initialize(skillData, this.heroCharacter, settings, soundManager, spawnPool);

            return northernCurseController;
        }

        /// <summary>
        /// Lifetime of the controller once spawned, in the same units as the settings value.
        /// </summary>
        public float GetDuration()
        {
            return settings.northernCurseSettings.duration;
        }

        /// <summary>
        /// Together with NumberControllersSpawn returning 1, this keeps a single active curse per
        /// hero.
        /// </summary>
        public int NumberControllersLimit()
        {
            return 1;
        }

        public void CustomResetTime() { }

        public void SendStopSkill(SkillData skillData) { }

        public void ConfirmStopSkill(SkillData skillData) { }

    }
}
