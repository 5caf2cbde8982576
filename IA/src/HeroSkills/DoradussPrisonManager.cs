/*
 * Builds the basic offensive prison-trap skill. Before sending, it picks random spots on the rival
 * team's side and records whether the ultimate offensive is active. One trap controller is then
 * spawned from the pool at each spot, by index. Each trap receives the Zurg skill controller so a
 * talent can summon a Zurg from it. AssignZurgSkillController has to run before any trap spawns,
 * or the traps get a null controller.
 */
using MendelaeSkills;
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class DoradussPrisonManager : IControllable, IControllableSimpleSpawn, IControllableEvent, IControllableUnlimit, IControllableTime, ISkill
    {
        DoradusPrisonSettings settings;
        HeroCharacter heroCharacter;
        SpawnPool spawnPool;
        SoundManager soundManager;

        SkillController zurgSkillController;

        public DoradussPrisonManager(DoradusPrisonSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public void AssignZurgSkillController(SkillController zurgSkillController)
        {
            this.zurgSkillController = zurgSkillController;
        }

        public void CustomSend(SkillData skillData)
        {
            // Teams are numbered 1 and 2. Any team other than 1 yields rival 1, so a team-1 caster
            // aims at team 2 and every other caster aims at team 1.
            int rivalTeam = 1;
            if (heroCharacter.GetTeam() == 1)
            {
                rivalTeam = 2;
            }
            // Asks the match for settings.prisonNumber positions on the rival side, passing 3f as
            // the last argument. InitializeController reads this list by index, so it must hold at
            // least that many entries.
            skillData.groupPositions = heroCharacter.match.GetRandomPositionsByTeam(rivalTeam, settings.prisonNumber,3f);

            // Decides whether each trap uses combinationsBonus or combinationsNormal: the bonus
            // applies when the ultimate offensive is active at send time.
            skillData.customActivated = heroCharacter.IsSkillActive(SkillData.SkillType.UltimateOffensive);
        } 

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData,int index)
        {
            var p = spawnPool.Spawn(settings.prisonPrefab, skillData.groupPositions[index],Quaternion.identity);
            DoradussPrisonController prison = p.GetComponent<DoradussPrisonController>();
            // sourcePosition is overwritten for each index, so each trap's Initialize sees its own
            // spot.
            skillData.sourcePosition = skillData.groupPositions[index];
            prison.Initialize(skillData, heroCharacter, zurgSkillController,settings, soundManager, spawnPool);

            return prison;
        }

        public int NumberControllersSpawn(SkillData skillData)
        {
            return settings.prisonNumber;
        }

        public float GetDuration()
        {
            return settings.duration;
        }
    }
}
