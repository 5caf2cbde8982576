using HeroSkills;
using System.Collections;
using UnityEngine;

namespace RyunosukeSkills
{
    /// <summary>
    /// Pooled controller for the Saidai buff. Initialize runs on every spawn, and the Despawn
    /// coroutine returns it to the pool.
    /// </summary>
    public class SaidaiController : SkillsNature, IController
    {
        #region Componentes
        [SerializeField]
        private ParticleSystem auraEffect = null; //Efecto de aura
        SaidaiSettings settings;
        #endregion

        #region Propietario (Skill Information)
        //Jugador
        HeroCharacter heroCharacter;
        HeroCondition heroCondition;
        #endregion

        #region Estados
        //Id del modificador de atributos del Saidai
        int saidaiIDModified;
        #endregion

        #region Atributos
        private int saidaiStrengthBonification;
        private int saidaiAgilityBonification;
        private int saidaiIntellectBonification;
        private int saidaiEnduranceBonification;
        #endregion

        #region Altered State Values
        private FMOD.Studio.EventInstance saidaiSoundEvent;
        #endregion

        #region Initialize

        public void Initialize(SaidaiSettings settings, SkillData skillData, HeroCharacter heroCharacter, HeroCondition heroCondition,
            PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
        {
            //Inicializamos desde el motor de skills, con la data general
            base.Initialize(skillData, heroCharacter, soundManager, spawnPool);

            //Nos guardamos los datos como propietario de skill
            this.heroCharacter = heroCharacter;
            this.heroCondition = heroCondition;
            //Nos guardamos los settings
            this.settings = settings;


            //Seteamos el transform en el Ryunosuke
            myTransform.SetParent(heroCharacter.heroVisual.myTransform);


            //Stats modificadores que vamos a aplicar al sayin de ryu puesto que ser un buff
            saidaiStrengthBonification = Mathf.RoundToInt(heroCharacter.strength * settings.strengthBonificacion);
            saidaiAgilityBonification = Mathf.RoundToInt(heroCharacter.agility * settings.agilityBonificacion);
            saidaiIntellectBonification = Mathf.RoundToInt(heroCharacter.intellect * settings.intellectBonificacion);
            saidaiEnduranceBonification = Mathf.RoundToInt(heroCharacter.endurance * settings.enduranceBonificacion);


            //Si tenemos el talento que sube el critico
            if (heroCharacter.talentManager.build1UltimateDefensive)
            {
                //Nos suscribimos al evento de modificar el critico
                heroCharacter.OnHeroInitLaunch += SaidaiBuild1TalentImproveCritic;
            }
            //Si tenemos el talento que sube la velocidad y da un empower
            if (heroCharacter.talentManager.build2UltimateDefensive)
            {
                heroCharacter.OnHeroInitLaunch += SaidaiBuild2TalentImproveLaunchs;
            }



            //Activamos los modificadores
            saidaiIDModified = heroCondition.StateManager.EnableModified(
                false, true,
                saidaiStrengthBonification,
                saidaiAgilityBonification,
                saidaiIntellectBonification,
                saidaiEnduranceBonification,
                999f, false).id;
            //Activamos la inmunidad a ralentizaciones
            heroCondition.StateManager.SetInmune(StateData.Type.Slow, true);

        }

        #endregion

        public void StartEffect(SkillData skillData)
        {
            //Aparece el aura
            auraEffect.Play();
            //Play sound
            if (soundManager != null)
                saidaiSoundEvent = soundManager.PlayEvent(SoundManager.SoundType.RyunosukeSaidai, heroCharacter.myTransform.position);
        }
        /// <summary>
        /// Undoes everything Initialize applied: the stat modifier, slow immunity and the talent
        /// handlers.
        /// </summary>
        public void FinishAction(SkillData skillData)
        {
            //Indicamos que ya no queremos realizar modificadores
            heroCondition.StateManager.Disable(StateData.Type.Modified, saidaiIDModified);
            //Indicamos que ya no queremos ser inmunes a ralentizaciones
            heroCondition.StateManager.SetInmune(StateData.Type.Slow, false);

            //Nos desuscribimos del evento si habiamos tenido el talento que mejoraba el critico cuando se active la habilidad
            if (heroCharacter.talentManager.build1UltimateDefensive)
            {
                heroCharacter.OnHeroInitLaunch -= SaidaiBuild1TalentImproveCritic;
            }
            //Nos desuscribimos del evento si habiamos tenido el talento que mejoraba la velocidad y daba un empower
            if (heroCharacter.talentManager.build2UltimateDefensive)
            {
                heroCharacter.OnHeroInitLaunch -= SaidaiBuild2TalentImproveLaunchs;
            }
        }
        public void FinishVisualEffect(SkillData skillData)
        {
            //Iniciamos la corrutina de Despawn del efecto completo
            StartCoroutine(Despawn());
        }
        /// <summary>
        /// Stops the aura and sound first, so they fade during the wait rather than being cut off
        /// by the despawn.
        /// </summary>
        private IEnumerator Despawn()
        {
            //Paramos las particulas del aura
            auraEffect.Stop();
            //Stop sound
            if (soundManager != null)
                soundManager.StopEvent(saidaiSoundEvent, true);

            //Esperamos a que se disipe el efecto de partículas que coincide más o menos con el Loop
            yield return SyncClock.Instance.WaitForRealSeconds(1f);
            //Despawnamos el controller
            spawnPool.Despawn(myTransform);
            // Initialize parented this to the hero visual, so it goes back under the pool before
            // the next spawn.
            myTransform.SetParent(spawnPool.transform);
        }

        #region Visitor
        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit(this, skillData);
        }
        #endregion

        #region Talents

        /// <summary>
        /// Runs on every launch while the buff is subscribed, not only on the first one.
        /// </summary>
        void SaidaiBuild1TalentImproveCritic(HeroLaunchData launchData)
        {
            //Aplicamos el tanto por ciento de crítico que sube
            launchData.EnableCriticProbabilityModificator(settings.talentBuild1CriticSkillFactor);
        }
        void SaidaiBuild2TalentImproveLaunchs(HeroLaunchData launchData)
        {
            //Aplicamos el empower
            launchData.EnableDamageModifier(settings.talentBuild2IncrementEmpower);
            //Aplicamos el speedPower
            launchData.EnableSpeedModifier(settings.talentBuild2IncrementSpeed);
        }

        #endregion

    }
}
