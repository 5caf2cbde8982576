/*
 * Sets up the skill that places one Zyhon Enhancers controller beside the enemy goal for a fixed
 * duration from settings. CustomSend computes the point, and InitializeController moves the
 * spawned controller there before initializing it. Spawn count and limit are both 1.
 */
using UnityEngine;
namespace HeroSkills
{
    public class ZyhonEnhancersManager : IControllable, IControllableSimpleSpawn, IControllableTime, IControllableLimit, IControllableResetTime, IControllableEvent, ISkill
    {
        ZyhonEnhancersSettings settings;
        HeroCharacter heroCharacter;
        PathologicalGames.SpawnPool spawnPool;
        SoundManager soundManager;

        Goal enemyGoal;

        public ZyhonEnhancersManager(ZyhonEnhancersSettings settings, HeroCharacter heroCharacter, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;

            // The enemy goal is found once, from the hero's enemy team at construction.
            this.enemyGoal = heroCharacter.match.GetGoal(heroCharacter.GetEnemyTeam());
        }

        public void CustomSend(SkillData skillData)
        {
            // The sign is the reverse of the mechanical slave offset: team 1 subtracts. With the
            // enemy goal at x 10 and an offset of 3, team 1 places it at x 7.
            float offsetXDir = (heroCharacter.GetTeam() == 1) ? -settings.xOffset : settings.xOffset;
            skillData.sourcePosition = new Vector3(enemyGoal.transform.position.x + offsetXDir, 0.0f, enemyGoal.transform.position.z);
        }

        public IController InitializeController(SkillData skillData, int index) {
            ZythrallSKills.ZyhonEnhancersController controller = spawnPool.Spawn(settings.controllerPrefab).GetComponent<ZythrallSKills.ZyhonEnhancersController>();
            // The position must be set before Initialize, because Initialize places the towers and
            // the shield relative to the controller's position.
            controller.myTransform.position = skillData.sourcePosition;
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
            return settings.duration;
        }

        public void CustomResetTime()
        {
        }
    }
}
