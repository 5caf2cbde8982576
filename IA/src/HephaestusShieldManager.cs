using PathologicalGames;
using UnityEngine;
using KorbanSkills;

namespace HeroSkills
{
    /// <summary>
    /// Korban's basic defensive skill. Spawns one shield on the hero that sends enemy balls back
    /// faster and stronger for its duration; the hero is held while the cast animation plays.
    /// </summary>
    public class HephaestusShieldManager : IControllable, IControllableSimpleSpawn, IControllableTime, IControllableTimeBlocked, IControllableUnlimit, ISkill
    {
        private HephaestusShieldSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public HephaestusShieldManager(HephaestusShieldSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }

        public void CustomSend(SkillData skillData)
        {
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            // The controller moves itself onto the hero and parents itself to him in Initialize.
            HephaestusShieldController shield = spawnPool.Spawn(settings.shieldPrefab, Vector3.zero, Quaternion.identity).GetComponent<HephaestusShieldController>();
            shield.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return shield;
        }

        public float GetDuration()
        {
            return settings.duration;
        }

        public float GetTimeBlockedDuration()
        {
            return settings.animationDuration;
        }
    }
}
