/*
 * Sets up the Fenrir swipe skill for the caster. CustomSend fills the skill data with the caster's
 * position and the nearest enemy players, then lets heroNetwork filter that list against
 * untraceable enemies. InitializeController spawns one FenrirSwipeController from the pool and
 * gives it the same settings, hero, sound manager and pool. SpecificCheck refuses a new cast while
 * FenrirActive is set; the controller sets that flag on the local player and clears it in
 * FinishAction.
 */
using PathologicalGames;
using YlwaSkills;

namespace HeroSkills
{
    public class FenrirSwipeManager : IControllable, IControllableTimeBlocked, IControllableSimpleSpawn,
        IControllableUnlimit, IControllableEvent, ISpecificCheck, ISkill
    {
        private FenrirSwipeSettings settings;
        private YlwaController heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public FenrirSwipeManager(FenrirSwipeSettings settings, YlwaController heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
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
            skillData.groupTargetPlayerNumber = heroCharacter.match.GetListNearestEnemys(heroCharacter.GetTeam(), heroCharacter.myTransform.position);
            skillData.sourcePosition = heroCharacter.myTransform.position;
            heroCharacter.heroNetwork.FilterNearestUntraceable(skillData);
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            YlwaSkills.FenrirSwipeController controller = this.spawnPool.Spawn(settings.prefabController).GetComponent<YlwaSkills.FenrirSwipeController>();

            controller.Initialize(skillData, this.heroCharacter, this.settings, this.soundManager, this.spawnPool);

            return controller;
        }

        public float GetTimeBlockedDuration()
        {
            // This follows the controller's sequence of travel out, swipe, then travel back. For
            // example, travelTime 0.3 and swipeTime 0.5 give 0.3 * 2 + 0.5 = 1.1.
            return settings.travelTime * 2 + settings.swipeTime;
        }

        public bool SpecificCheck()
        {
            return !heroCharacter.FenrirActive && heroCharacter.match.CheckUntraceableEnemys(this.heroCharacter.GetTeam());
        }
    }
}
