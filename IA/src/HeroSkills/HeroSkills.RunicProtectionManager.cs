/*
 * Sets up the runic protection skill: one controller per use, with at most one alive at a time.
 * The send, confirm and custom-send hooks are empty. All the work happens in
 * RunicProtectionController, which adds the goal shield and handles its visual.
 */
using UnityEngine;
namespace HeroSkills
{
    public class RunicProtectionManager : IControllable, IControllableSimpleSpawn, IControllableLimit, IControllableDeny, IControllableEvent, ISkill
    {
        ZythrallSpecialTalentSettings settings;
        HeroCharacter heroCharacter;
        Match match;
        PathologicalGames.SpawnPool spawnPool;

        public RunicProtectionManager(ZythrallSpecialTalentSettings settings, HeroCharacter heroCharacter, Match match, PathologicalGames.SpawnPool spawnPool) {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.match = match;
            this.spawnPool = spawnPool;
        }

        public void CustomSendAction(SkillData skillData)
        {
        }

        public void CustomConfirmAction(SkillData skillData) {
        }

        public int NumberControllersSpawn(SkillData skillData) {
            return 1;
        }

        public void CustomSend(SkillData skillData) {
        }

        public bool IsAInstantSkill() {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index) {
            // The controller is spawned at the origin. Its StartEffect places the shield visual at
            // the goal.
            ZythrallSkills.RunicProtectionController controller = spawnPool.Spawn(settings.prefabController, Vector3.zero, Quaternion.identity).GetComponent<ZythrallSkills.RunicProtectionController>();
            controller.Initialize(skillData, heroCharacter, settings, spawnPool);
            return controller;
        }

        public int NumberControllersLimit() {
            return 1;
        }
    }
}
