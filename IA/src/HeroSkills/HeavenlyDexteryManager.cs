using UnityEngine;

namespace HeroSkills
{
    /// <summary>
    /// Talent that adds critical damage to launches while the skill lasts.
    /// </summary>
    public class HeavenlyDexteryManager : IAction, IEndRound, ISkill
    {
        #region Settings
        RyunosukeSpecialTalentsSettings settings;
        #endregion

        #region External
        HeroCharacter heroCharacter;
        #endregion

        #region Constructor
        public HeavenlyDexteryManager(RyunosukeSpecialTalentsSettings settings, HeroCharacter heroCharacter)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
        }
        #endregion

        #region IAction Logic

        public void CustomSendAction(SkillData skillData)
        {

        }
        /// <summary>
        /// Every confirm adds one handler. CustomEndRound removes one per call, so repeated
        /// confirms within a round stack the bonus handlers.
        /// </summary>
        public void CustomConfirmAction(SkillData skillData)
        {
            //Nos suscribimos al evento de preinicio de lanzamiento del personaje por el que añadiremos el bonus de damage crítico a los ataques 
            //(se activará solo durante la duración de la habilidad, por lo que ya se encargará la parte de los metodos de control "CustomEndRound" o cuando la habilidad acabe)
            heroCharacter.OnHeroInitLaunch += SpecialTalentCritiDamageBonus;
        }
        #endregion

        #region Finish Logic
        public void CustomEndRound()
        {
            //En caso de que quede alguien suscrito al final de la round por culpa de dar una patada a lado que nadie toque correctamente entonces corregimos la groseria
            heroCharacter.OnHeroInitLaunch -= SpecialTalentCritiDamageBonus;
        }
        #endregion

        #region Special Talent Logic
        /// <summary>
        /// Applied on each launch for as long as the handler stays subscribed.
        /// </summary>
        void SpecialTalentCritiDamageBonus(HeroLaunchData launchData)
        {
            launchData.EnableCriticDamageModificator(settings.build2CriticalDamageBonification);
        }
        #endregion
    }
}
