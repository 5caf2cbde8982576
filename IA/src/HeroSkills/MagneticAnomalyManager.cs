/*
 * Builds the magnetic anomaly skill. CustomSend first stores the hero's ground position in the
 * SkillData, and InitializeController then spawns one anomaly prefab there. The number of
 * anomalies is capped by maxMagneticAnomalyNumber, and the cast time and duration come straight
 * from MagneticAnomalySettings. The full settings object is passed to each anomaly, so its own
 * behaviour reads the slow and talent fields.
 */
using UnityEngine;
using PryckonSkills;

namespace HeroSkills {
    public class MagneticAnomalyManager : IControllable, IActionActivator {

        private MagneticAnomalySettings settings;
        private HeroCharacter heroCharacter;              
        private PathologicalGames.SpawnPool spawnPool;
        private SoundManager soundManager;
        private GameSettings gameSettings;

        public MagneticAnomalyManager(MagneticAnomalySettings settings, HeroCharacter heroCharacter, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager, GameSettings gameSettings)  {
            this.settings = settings;
            this.heroCharacter = heroCharacter;           
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
            this.gameSettings = gameSettings;
        }

        /// <summary>
        /// Keeps the hero's x and z but fixes y at 0.05, so the anomaly sits just above the ground
        /// wherever the hero stands or jumps.
        /// </summary>
        public void CustomSend(SkillData skillData) {     
            skillData.sourcePosition = new Vector3(heroCharacter.myTransform.position.x, 0.05f, heroCharacter.myTransform.position.z);
        }

        /// <summary>
        /// Depends on CustomSend having filled sourcePosition; a default SkillData would spawn the
        /// anomaly at whatever position it already holds.
        /// </summary>
        public IController InitializeController(SkillData skillData, int index) {

            MagneticAnomaly ma = spawnPool.Spawn(settings.anomalyPrefab, skillData.sourcePosition, Quaternion.identity).GetComponent<MagneticAnomaly>();            
            ma.Initialize(skillData, heroCharacter, settings,soundManager,spawnPool);
            return ma;
        }

        public bool IsAInstantSkill() {
            return false;
        }

        /// <summary>
        /// Up to maxMagneticAnomalyNumber anomalies may coexist, so a value of 2 lets two casts
        /// stay active together.
        /// </summary>
        public int NumberControllersLimit() {
            return settings.maxMagneticAnomalyNumber;
        }

        public int NumberControllersSpawn(SkillData skillData) {
            return 1;
        }

        public float GetCastTime() {
            return settings.castTime;
        }

        public float GetDuration() {                      
            return settings.duration;
        }
        
    }
}
