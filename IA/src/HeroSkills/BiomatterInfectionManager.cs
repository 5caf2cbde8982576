/*
 * Builds the ultimate offensive infected-floor skill for the hero. Its methods report one
 * controller per cast, a limit of one and a timed duration taken from the settings. Each
 * controller is a pooled floor object that receives the settings, the hero, the sound manager and
 * the pool. Before the skill data is sent, a talent flag can attach a life-steal modifier to it.
 */
using MendelaeSkills;
using UnityEngine;
using PathologicalGames;

namespace HeroSkills
{
    public class BiomatterInfectionManager : IControllable, IControllableSimpleSpawn, IControllableTime, IControllableLimit, IControllableResetTime, ISkill
    {
        BiomatterInfectionSettings settings;
        HeroCharacter heroCharacter;
        SpawnPool spawnPool;
        SoundManager soundManager;

        public BiomatterInfectionManager(BiomatterInfectionSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {            
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;

        }

        public void CustomSend(SkillData skillData)
        {
            // Life steal is added only with the second-build ultimate offensive talent. It is
            // keyed to the caster's team and uses settings.healPercentage, a value kept in the 0
            // to 1 range.
            if (heroCharacter.talentManager.build2UltimateOffensive)
            {
                skillData.AddLifeStealModificator(heroCharacter.GetTeam(),settings.healPercentage);
            }
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            // The pooled prefab must carry a BiomatterInfectionController component, or
            // GetComponent yields null and the Initialize call throws.
            BiomatterInfectionController biomatterController = spawnPool.Spawn(settings.biomatterPrefab).GetComponent<BiomatterInfectionController>();
            biomatterController.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);

            return biomatterController;
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        /// <summary>
        /// A cast spawns one floor, and NumberControllersLimit also reports 1.
        /// </summary>
        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }

        public int NumberControllersLimit()
        {
            return 1;
        }

        public float GetDuration()
        {
            return settings.duration;
        }

        public void CustomResetTime()
        {

        }
    }
}
