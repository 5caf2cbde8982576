using PathologicalGames;
using UnityEngine;
using KorbanSkills;

namespace HeroSkills
{
    /// <summary>
    /// Korban's ultimate defensive skill. Makes a hand appear where the hero stands that bounces
    /// enemy balls back for the skill's duration (longer with talent 2); the hero is held while
    /// the summoning animation plays, and the hand's fade-out starts preFinishTime before it stops
    /// bouncing.
    /// </summary>
    public class AthenaHandManager : IControllable, IControllableSimpleSpawn, IControllableTime, IControllableTimeBlocked, IControllablePreFinish, IControllableUnlimit, ISkill
    {
        private AthenaHandSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public AthenaHandManager(AthenaHandSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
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
            // The hero's position on send, so the hand appears at the same spot on every peer.
            skillData.sourcePosition = heroCharacter.myTransform.position;
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            AthenaHandController hand = spawnPool.Spawn(settings.handPrefab, skillData.sourcePosition, Quaternion.identity).GetComponent<AthenaHandController>();
            hand.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return hand;
        }

        public float GetDuration()
        {
            // Talent 2 extends the skill, e.g. 8 s plus 3 s gives 11 s.
            float duration = settings.duration;
            if (heroCharacter.talentManager.build2UltimateDefensive)
            {
                duration += settings.durationExtensionTalent;
            }
            return duration;
        }

        public float GetTimeBlockedDuration()
        {
            return settings.animationDuration;
        }

        public float GetPreFinishTime()
        {
            return settings.preFinishTime;
        }
    }
}
