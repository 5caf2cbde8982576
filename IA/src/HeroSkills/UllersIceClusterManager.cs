/*
 * Sets up the Ulle's Ice Cluster skill, which fires ice arrows through the ice arrow skill's own
 * controller. The ice arrow SkillController must be given through AssignIceArrowkillController
 * before InitializeController runs, because the cluster controller receives it to send arrow
 * spawns. SendCast writes the hero's position into the skill data. InitializeController spawns one
 * cluster controller, which moves itself onto the hero visual. The skill allows one controller at
 * a time for the configured duration, after the configured cast time. The confirm, stop and reset
 * hooks are empty.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class UllersIceClusterManager :
        ICasteable,
        IStopSkill,
        IControllable,
        IControllableSimpleSpawn,
        IControllableLimit,
        IControllableTime,
        IControllableResetTime,
        ISkill
    {
        private UllersIceClusterSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        /// <summary>
        /// Handed unchanged to every cluster controller created here. It stays null until assigned.
        /// </summary>
        private SkillController iceArrowSkillController;

        public UllersIceClusterManager(UllersIceClusterSettings settings,
            HeroCharacter heroCharacter,
            SpawnPool spawnPool,
            SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }
        /// <summary>
        /// Must be called before the first InitializeController, or the controller gets a null
        /// arrow controller.
        /// </summary>
        public void AssignIceArrowkillController(SkillController iceArrowSkillController)
        {
            this.iceArrowSkillController = iceArrowSkillController;
        }
        public float GetCastTime()
        {
            return settings.castTime;
        }

        public void SendCast(SkillData skillData)
        {
            // Stamps the caster's position at send time into the skill data that travels with the
            // cast.
            skillData.sourcePosition = heroCharacter.myTransform.position;
        }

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
            // Spawned at the origin because UllersIceClusterController.Initialize sets its
            // position to the hero visual and parents it there.
            var ullersIceClusterController = spawnPool.Spawn(
            settings.prefabController,
            Vector3.zero, Quaternion.identity).GetComponent<YlwaSkills.UllersIceClusterController>();
            ullersIceClusterController.Initialize(
                skillData,
                this.heroCharacter,
                iceArrowSkillController,
                settings,
                soundManager,
                spawnPool);

            return ullersIceClusterController;
        }

        public float GetDuration()
        {
            // Taken from this skill's own settings object, not from YlwaSettings.
            return settings.duration;
        }

        public int NumberControllersLimit()
        {
            return 1;
        }

        public void CustomResetTime() { }

        public void SendStopSkill(SkillData skillData) { }

        public void ConfirmStopSkill(SkillData skillData) { }

    }
}
