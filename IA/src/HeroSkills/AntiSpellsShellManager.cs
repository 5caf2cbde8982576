/*
 * Builds the anti-spells shell skill: each cast spawns one shell from the prefab in
 * PryckonSpecialTalentSettings and hands it the hero, pool, sound and game settings. The limit and
 * spawn count are both one, so only one shell is managed at a time. The skill is not instant, and
 * its delayed start duration is the configured shield time. The spawned AntiSpellsShellController
 * then places itself on the hero and handles immunity and despawn.
 */
namespace HeroSkills {
    using PathologicalGames;
    using PryckonSkills;
    using UnityEngine;

    public class AntiSpellsShellManager : IControllable, IDelayedStart, IControllableSimpleSpawn, IControllableEvent, IControllableLimit, IControllableDeny, ISkill {

        private PryckonSpecialTalentSettings settings;
        private GameSettings gameSettings;
        private HeroCharacter heroCharacter;        
        private SoundManager soundManager;
        private SpawnPool spawnPool;

        public AntiSpellsShellManager(PryckonSpecialTalentSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager, GameSettings gameSettings) {
            this.settings = settings;
            this.gameSettings = gameSettings;
            this.heroCharacter = heroCharacter;         
            this.soundManager = soundManager;
            this.spawnPool = spawnPool;
        }

       

        public int NumberControllersSpawn(SkillData skillData) {
            return 1;
        }

        public void CustomSend(SkillData skillData) {

        }

        public bool IsAInstantSkill() {
            return false;
        }

    

        /// <summary>
        /// The spawn call passes no position or rotation; AntiSpellsShellController.Initialize
        /// moves the shell onto the hero's visual transform and parents it there.
        /// </summary>
        public IController InitializeController(SkillData skillData,int index) {

            AntiSpellsShellController asc = spawnPool.Spawn(settings.specialShield).GetComponent<AntiSpellsShellController>();
            asc.Initialize(skillData, heroCharacter, spawnPool, soundManager, gameSettings);
            return asc;
        }

        public int NumberControllersLimit() {

            return 1;
        }

        /// <summary>
        /// The delay is the shield time from settings, for example 3 seconds when shieldTime is 3.
        /// </summary>
        public float delayedStartDuration() {
          
            return settings.shieldTime;
        }
    }
}
