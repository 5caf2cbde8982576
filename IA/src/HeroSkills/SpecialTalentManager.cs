/*
 * Holds two of Darcey's special talents, both tied to the hp of the hero's team goal. Each is
 * wired up in CustomConfirmAction and torn down in CustomEndRound. OmnipotentManager listens to
 * that goal's ScoreGoal event. On each call it replaces its energy and stamina regeneration
 * modifiers with new ones derived from the reported hp. PredatorManager adds a critic probability
 * modifier to each launch while the goal's hp is below a threshold. CustomSendAction is empty in
 * both classes.
 */
using System;

namespace HeroSkills
{
    #region Omnipotent
    public class OmnipotentManager : IAction, IEndRound, ISkill
    {
        private DarceySpecialTalentSettings settings;
        private GameSettings gameSettings;
        private HeroCharacter heroCharacter;
        private Match match;
        /// <summary>
        /// Ids of the currently applied regeneration modifiers. A value of 0 means none is active,
        /// which is why CustomEndRound resets them to 0.
        /// </summary>
        private int specialEnergyModRegID;
        private int specialStaminaModRegID;

        public OmnipotentManager(DarceySpecialTalentSettings settings, GameSettings gameSettings, HeroCharacter heroCharacter, Match match)
        {
            this.settings = settings;
            this.gameSettings = gameSettings;
            this.heroCharacter = heroCharacter;
            this.match = match;
        }

        public void CustomSendAction(SkillData skillData)
        {


        }

        public void CustomConfirmAction(SkillData skillData)
        {
            match.GetGoal(heroCharacter.GetTeam()).ScoreGoal += GoalScored;
        }

        private void GoalScored(float hp, float shield)
        {
            // hp is passed with 0 and initialHP as source bounds and the settings' min and max
            // percentages as target bounds, once for energy and once for stamina.
            float energyMod = WoRTools.ReMap(hp, 0, gameSettings.MatchSettings.initialHP, settings.minEnergyPercentage, settings.maxEnergyPercentage);
            float staminaMod = WoRTools.ReMap(hp, 0, gameSettings.MatchSettings.initialHP, settings.minStaminaPercentage, settings.maxStaminaPercentage);

            // The previous modifiers are disabled before new ones are enabled, so each goal
            // replaces the earlier pair instead of adding another.
            if (specialEnergyModRegID != 0)
            {
                heroCharacter.heroCondition.StateManager.Disable(StateData.Type.EnergyRegMod, specialEnergyModRegID, true);
            }
            if (specialStaminaModRegID != 0)
            {
                heroCharacter.heroCondition.StateManager.Disable(StateData.Type.StaminaRegMod, specialStaminaModRegID, true);
            }
            // The returned ids are kept so the next goal, or the end of the round, can disable
            // exactly these modifiers.
            specialEnergyModRegID = heroCharacter.heroCondition.StateManager.EnableEnergyRegMod(false, false, energyMod, 9999, true).id;
            specialStaminaModRegID = heroCharacter.heroCondition.StateManager.EnableStaminaRegMod(false, false, staminaMod, 9999, true).id;

        }

        public void CustomEndRound()
        {
            // Without this unsubscription, the handler would stay on the goal's event after the
            // round, and CustomConfirmAction would add another one next time.
            match.GetGoal(heroCharacter.GetTeam()).ScoreGoal -= GoalScored;
            if (specialEnergyModRegID != 0)
            {
                heroCharacter.heroCondition.StateManager.Disable(StateData.Type.EnergyRegMod, specialEnergyModRegID, true);
                specialEnergyModRegID = 0;
            }
            if (specialStaminaModRegID != 0)
            {
                heroCharacter.heroCondition.StateManager.Disable(StateData.Type.StaminaRegMod, specialStaminaModRegID, true);
                specialStaminaModRegID = 0;
            }
        }
    }
    #endregion

    #region Predator
    public class PredatorManager : IAction, IEndRound, ISkill
    {
        private DarceySpecialTalentSettings settings;
        private GameSettings gameSettings;
        private HeroCharacter heroCharacter;
        private Match match;


        public PredatorManager(DarceySpecialTalentSettings settings, GameSettings gameSettings, HeroCharacter heroCharacter, Match match)
        {
            this.settings = settings;
            this.gameSettings = gameSettings;
            this.heroCharacter = heroCharacter;
            this.match = match;
        }

        public void CustomSendAction(SkillData skillData)
        {


        }

        public void CustomConfirmAction(SkillData skillData)
        {
            heroCharacter.OnHeroInitLaunch += SetExtraCritic;
        }

        private void SetExtraCritic(HeroLaunchData heroLaunchData)
        {
            float hp = match.GetGoal(heroCharacter.GetTeam()).hp;
            // Launches get no modifier while hp is at or above lifeToStartCriticalModification.
            if (hp < settings.lifeToStartCriticalModification)
            {
                // The source bounds are in the opposite order to OmnipotentManager's call:
                // initialHP comes first and 0 second, with the same min and max target order.
                float criticMod = WoRTools.ReMap(hp, gameSettings.MatchSettings.initialHP, 0, settings.minCriticalPercentage, settings.maxCriticalPercentage);
                heroLaunchData.EnableCriticProbabilityModificator(criticMod);
            }
        }

        public void CustomEndRound()
        {
            // Removes the launch handler added in CustomConfirmAction, so the modifier stops
            // applying after the round.
            heroCharacter.OnHeroInitLaunch -= SetExtraCritic;

        }
    }
    #endregion
}
