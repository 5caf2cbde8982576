/*
 * Supplies the seduction skill's timing and controller setup to the hero skill system. Cast time
 * and duration come from settings, the skill is not instant, and one controller is both spawned
 * and allowed at a time. Before the skill data is sent, CustomSend picks the target as the first
 * entry of the match's nearest-enemy list for the hero's team and position. The cast and
 * stop-skill hooks are empty, so they add nothing beyond what the caller does.
 */
using System.Linq;
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class SeductionManager : ICasteable, IStopSkill, IControllable, IControllableLimit, IControllableDeny, IControllableTime, IControllableSimpleSpawn, ISkill
    {
        private SeductionSettings settings;
        private HeroCharacter heroCharacter;
        private Match match;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public SeductionManager(SeductionSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.match = heroCharacter.match;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }
        public float GetCastTime()
        {
            return settings.castTime;
        }

        public void SendCast(SkillData skillData)
        {

        }

        public void ConfirmCast(SkillData skillData)
        {

        }

        public void SendStopSkill(SkillData skillData)
        {

        }

        public void ConfirmStopSkill(SkillData skillData)
        {
        }

        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }

        public void CustomSend(SkillData skillData)
        {

            // First() throws on an empty list, so this needs at least one enemy to be present. The
            // chosen player travels in skillData.playerAffected.
            skillData.playerAffected = match.GetListNearestEnemys(heroCharacter.GetTeam(), heroCharacter.myTransform.position).First();


        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public int NumberControllersLimit()
        {
            return 1;
        }

        public float GetDuration()
        {
            return settings.duration;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            // The spawned prefab's SeductionController is initialised with the hero, settings,
            // sound manager and pool before it is returned.
            SeductionController controller = spawnPool.Spawn(settings.controllertPrefab).GetComponent<SeductionController>();
            controller.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool);
            return controller;
        }
    }
}
