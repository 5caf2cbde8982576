/*
 * Sets up the skill that drops one mechanical slave controller near the hero's own goal. The skill
 * can be used only when the goal's local heal check passes. CustomSend computes the spawn point,
 * and InitializeController spawns and initializes the single controller. Spawn count and limit are
 * both 1. The duration comes from settings, unless the build1 defensive ultimate talent makes it
 * unlimited.
 */
using UnityEngine;
namespace HeroSkills
{
    public class MechanivalSlaveManager : IControllable, ISpecificCheck, IControllableSimpleSpawn, IControllableTime, IControllableLimit, IControllableResetTime, IControllableEvent, ISkill
    {
        MechanicalSlavesSettings settings;
        HeroCharacter heroCharacter;
        PathologicalGames.SpawnPool spawnPool;
        SoundManager soundManager;
        Goal goal;

        public MechanivalSlaveManager(MechanicalSlavesSettings settings, HeroCharacter heroCharacter, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
            this.goal = heroCharacter.match.GetGoal(heroCharacter.GetTeam());
        }

        public bool SpecificCheck()
        {
            // The skill may be used only when the goal's CheckLocalAddHP accepts 0.01. Otherwise
            // SpecificCheck returns false.
            if (goal.CheckLocalAddHP(0.01f))
            {
                return true;
            }

            return false;
        }

        public void CustomSend(SkillData skillData)
        {

            // Team 1 adds the offset and the other team subtracts it. With a goal at x -10 and an
            // offset of 2, team 1 spawns at x -8.
            float offsetXDir = (heroCharacter.GetTeam() == 1) ? settings.xOffset : -settings.xOffset;
            // The slave starts at settings.height. The controller's fall coroutine later lowers it
            // to y 0. Its z position is measured inward from the upper wall.
            skillData.sourcePosition= new Vector3(goal.transform.position.x + offsetXDir, settings.height, heroCharacter.match.WallUp.z - settings.zOffset);
        }

        public IController InitializeController(SkillData skillData, int index) {
            // No position is given at spawn. The controller's Initialize moves itself to the
            // source position.
            ZythrallSKills.MechanicalSlaveController controller = spawnPool.Spawn(settings.controllerPrefab).GetComponent<ZythrallSKills.MechanicalSlaveController>();
            controller.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return controller;
        }

        public bool IsAInstantSkill() {
            return false;
        }

        public int NumberControllersSpawn(SkillData skillData) {
            return 1;
        }
        public int NumberControllersLimit() {
            return 1;
        }

        //Time
        public float GetDuration()
        {
            if (heroCharacter.talentManager.build1UltimateDefensive)
            {
                // float.MaxValue keeps the duration from ever ending the slave. It then ends only
                // through the controller's own despawn events.
                return float.MaxValue;
            }
            return settings.duration;
        }

        public void CustomResetTime()
        {
        }
    }
}
