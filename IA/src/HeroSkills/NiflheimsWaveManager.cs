/*
 * Manages the Niflheim's Wave skill. The cast step records the caster's position. CustomSend adds
 * a ball speed bonus for the owner's team and a penalty for the other team, then registers both as
 * an offline modifier. InitializeController spawns one NiflheimsWaveController at the origin and
 * passes it the ice arrow SkillController stored by AssignIceArrowkillController, so that method
 * must be called before any controller is initialized. At most one controller is allowed, and it
 * lasts settings.duration.
 */
using PathologicalGames;
using UnityEngine;
using YlwaSkills;

namespace HeroSkills
{
    public class NiflheimsWaveManager : ICasteable, IStopSkill, IControllable, IControllableSimpleSpawn,
        IControllableLimit, IControllableTime, IControllableResetTime, IControllablePreFinish, ISkill
    {

        private NifleimsWaveSettings settings;
        private HeroCharacter heroCharacter;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        /// <summary>
        /// Set from outside through AssignIceArrowkillController. The wave controller uses it to
        /// send extra arrow spawns while a talent is active.
        /// </summary>
        private SkillController iceArrowSkillController;

        public NiflheimsWaveManager(NifleimsWaveSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        //Aqui se asigna la referencia de la spellcard que se va a utilizar por dentro como arrow para mientras
        public void AssignIceArrowkillController(HeroSkills.SkillController iceArrowSkillController)
        {
            this.iceArrowSkillController = iceArrowSkillController;
        }

        #region LifeCycle Methods
        public float GetCastTime()
        {
            return settings.castTime;
        }

        public void SendCast(SkillData skillData)
        {
            skillData.sourcePosition = heroCharacter.myTransform.position;
        }

        public void ConfirmCast(SkillData skillData)
        {

        }

        #endregion

        #region Controllable interface methods
        public int NumberControllersSpawn(SkillData skillData)
        {
            return 1;
        }

        public void CustomSend(SkillData skillData)
        {
            skillData.AddSpeedModificator(skillData.teamOwner, settings.ballSpeedIncrement);
            // Picks the opposing team: owner 1 gives team 2, and any other owner value gives team
            // 1. The reduction is negated so the same AddSpeedModificator call slows that team.
            skillData.AddSpeedModificator(skillData.teamOwner != 1 ? 1 : 2, -settings.ballSpeedReduction);
            // The controller's FinishAction removes this modifier again on the local player.
            this.heroCharacter.heroNetwork.RegisterOfflineSkillModifier(skillData);
        }

        public bool IsAInstantSkill()
        {
            return false;
        }

        public IController InitializeController(SkillData skillData, int index)
        {
            YlwaSkills.NiflheimsWaveController controller = this.spawnPool.Spawn(this.settings.controllerPrefab, Vector3.zero, Quaternion.identity).GetComponent<YlwaSkills.NiflheimsWaveController>();
            controller.Initialize(skillData, this.heroCharacter, this.iceArrowSkillController, settings, soundManager, spawnPool);
            return controller;
        }


        public float GetDuration()
        {
            return settings.duration;
        }

        public int NumberControllersLimit()
        {
            return 1;
        }

        public void CustomResetTime() { }

        #endregion

        #region Stopable interface methods
        public void SendStopSkill(SkillData skillData) { }

        public void ConfirmStopSkill(SkillData skillData) { }
        #endregion

        #region IControllablePreFinish interface methods

        public float GetPreFinishTime()
        {
            // Fixed at 2 rather than read from settings.
            return 2;
        }

        #endregion
    }
}
