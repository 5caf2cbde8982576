/*
 * Supplies the vampiric strikes skill's setup to the hero skill system. Cast time comes from
 * settings, the skill is not instant, and one controller is spawned and one allowed.
 * InitializeController spawns the controller prefab at the hero's position with no rotation. It
 * then initialises it with the hero, settings, sound manager and pool, and that controller handles
 * the lifesteal launches and its own despawn request. The cast, send and stop hooks are empty.
 */
namespace HeroSkills
{
    using DarceySkills;
    using PathologicalGames;
    using UnityEngine;

    public class VampiricStrikesManager : ICasteable, IStopSkill, IControllable, IControllableSimpleSpawn, IControllableLimit , IControllableEvent, IControllableSubtitution, ISkill
    {
        private VampiricStrikesSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;



        public VampiricStrikesManager(VampiricStrikesSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager )
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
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
            // Only the spawn position is taken from the hero; the controller is not parented to
            // the hero here.
            VampiricStrikesController controller = spawnPool.Spawn(settings.vampiricStrikesController, heroCharacter.myTransform.position, Quaternion.identity).GetComponent<VampiricStrikesController>();
            controller.Initialize( skillData, heroCharacter, settings, soundManager, spawnPool);
            return controller;
        }

        public void SendStopSkill(SkillData skillData)
        {

        }

        public void ConfirmStopSkill(SkillData skillData)
        {
        }

        public int NumberControllersLimit()
        {
            return 1;
        }
    }
}
