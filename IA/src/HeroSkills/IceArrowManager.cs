/*
 * Serves the ice arrow skill by spawning one projectile controller per spawn request.
 * InitializeController pins the source height to 1.5, takes an IceArrowController from the pool at
 * that point, and hands it settings, sound and pool. The arrow returns itself to the pool on
 * impact. No cast time, no custom send step, and the skill does not fire instantly.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class IceArrowManager
    : IControllable, IControllableSimpleSpawn, IControllableEvent,
    IControllableUnlimit, ISkill
    {
        private YlwaSettings settings;
        private SpawnPool spawnPool;
        private SoundManager soundManager;
        private HeroCharacter heroCharacter;

        public IceArrowManager(YlwaSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public void CustomSend(SkillData skillData) { }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            // Overwrites the height on the shared skillData, so the arrow and anything reading
            // this data later see y = 1.5, whatever height came in.
            skillData.sourcePosition = new Vector3(skillData.sourcePosition.x, 1.5f, skillData.sourcePosition.z);
            var iceArrow = spawnPool.Spawn(
                            settings.iceArrowSettting.arrowPrefab,
                            skillData.sourcePosition, Quaternion.identity)
                            .GetComponent<YlwaSkills.IceArrowController>();
            // Detaches the arrow from the pool's hierarchy so it moves in world space.
            // IceArrowController.VisualDestroy parents it back to the pool transform before
            // despawning.
            iceArrow.transform.SetParent(null);
            iceArrow.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return iceArrow;
        }

        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }
    }
}
