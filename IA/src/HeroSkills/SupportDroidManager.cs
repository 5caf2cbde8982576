/*
 * Builds the support droid skill: one droid spawns per cast at the hero's ground position, up to
 * supportDroidMaxNumber at once, lasting droidDuration. CustomSend must run before
 * InitializeController, because the spawn point is read from the sourcePosition it writes. Among
 * the interfaces it implements are substitution, time and no-despawn-in-time. MustApply reports
 * whether the build 1 ultimate defensive talent is active. SupportDroidController then owns the
 * droid's turret, launch and wall behaviour.
 */
namespace HeroSkills {
    using PathologicalGames;
    using PryckonSkills;
    using UnityEngine;

    public class SupportDroidManager : IControllable, IControllableSimpleSpawn, IControllableEvent, IControllableTime, IControllableLimit, IControllableSubtitution, IControllableNoDespawnInTime, ISkill {

        private SupportDroidSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public SupportDroidManager(SupportDroidSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager) {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public void CustomSend(SkillData skillData) {
            // Pins y to 0.05 while keeping the hero's x and z, so the droid spawns on the floor
            // under the hero.
            skillData.sourcePosition = new Vector3(heroCharacter.myTransform.position.x, 0.05f, heroCharacter.myTransform.position.z);
        }

        /// <summary>
        /// Per the settings tooltip, this total includes the droid's activation time.
        /// </summary>
        public float GetDuration() {
            return settings.droidDuration;
        }

        public IController InitializeController(SkillData skillData, int index) {
            SupportDroidController supportDroid = spawnPool.Spawn(settings.droidPrefab, skillData.sourcePosition, Quaternion.identity).GetComponent<SupportDroidController>();
            supportDroid.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return supportDroid;
        }

        public bool IsAInstantSkill() {
            return false;
        }

        

        public int NumberControllersLimit() {
            return settings.supportDroidMaxNumber;
        }

        public int NumberControllersSpawn(SkillData skillData) {
            return 1;
        }

        /// <summary>
        /// Returns true only when the hero's talent manager has build1UltimateDefensive set; with
        /// any other build it returns false.
        /// </summary>
        public bool MustApply() {
            if (heroCharacter.talentManager.build1UltimateDefensive) {
                return true;
            }

            return false;
        }
    }
}
