using HeroStates;
using Newtonsoft.Json;
using UnityEngine;
using System;

/// <summary>
/// Base component for a concrete hero; the abstract queries must be implemented, and the Check*
/// gates, HaveBall, Block, Dash, GodBlessing and EndPossesion may be overridden.
/// </summary>
public abstract class HeroCharacter : MonoBehaviour
{
    #region Classes and Serializable

    /// <summary>
    /// Tuning values read through gameSettings.HeroSettings. InitParameters turns them into
    /// per-hero stats, and each paired 1vs1/2vs2 field is chosen by the selector methods at the end
    /// of this class.
    /// </summary>
    [Serializable]
    public class Settings
    {
        //Variables estáticas
        [Header("--> Launchs")]
        [Tooltip("Altura a la que se fuerzan todos los lanzamientos normales.")]
        [Range(1f, 3f)]
        public float normalLaunchHeight;
        /// <summary>
        /// LoadLaunchData copies this into correctLaunchHeight for parabolic launches and parabolic
        /// passes; normalLaunchHeight, just above, is used for normal and effect launches and for
        /// normal passes.
        /// </summary>
        [Tooltip("Altura a la que se fuerzan todos los lanzamientos parabólicos.")]
        [Range(1f, 3f)]
        public float parabolicLaunchHeight;
        [Tooltip("Ángulo máximo de lanzamiento para evitar rebotes en la pared muy perpendiculares.")]
        [Range(0f, 90)]
        public float maxLaunchAngle;
        [Tooltip("Ángulo máximo para lanzamiento del efecto abierto. En caso de superarse lanzará el cerrado")]
        [Range(0f, 90)]
        public float maxEffectOpenAngle;
        [Tooltip("Ángulo que se le resta o suma a 90 para que el pase no sea perpendicular.")]
        [Range(0f, 20)]
        public float angleToPerpendicular;
        [Tooltip("Ratio de conversión del ángulo del mando al ángulo de lanzamiento.\nEjemplo: 1.5 \nÁngulo de mando: 90º \nÁngulo de lanzamiento final 60º")]
        [Range(1f, 5f)]
        public float ratioConversionLaunchAngle;
        [Tooltip("Duración estandarizada de la animación de lanzamiento normal.")]
        [Range(0.15f, 0.8f)]
        public float normalLaunchAnimationDuration;
        [Tooltip("Duración estandarizada de la animación de lanzamiento crítico.")]
        [Range(0.15f, 0.8f)]
        public float criticLaunchAnimationDuration;
        [Tooltip("Tiempo minimo de la animación base")]
        [Range(0.1f, 0.3f)]
        public float minBaseAnimationTime;
        [Tooltip("Duración estandarizada de la animación de lanzamiento crítico.")]
        [Range(1f, 15f)]
        public float releaseBallSpeed;
        [Tooltip("Duración estandarizada de la animación de lanzamiento crítico.")]
        [Range(1f, 5f)]
        public float releaseBallDamage;

        [Header("--> Actions")]
        [Tooltip("Cuanto se amplía la altura del collider para algunas acciones. Ahora mismo se usa para jump y dash.\nEjemplo 1.2 = 120%")]
        [Range(0.5f, 3f)]
        public float heightHandsColliderMultiplier;
        [Tooltip("Cuanto se amplía el radio del collider para algunas acciones. Ahora mismo se usa para jump y dash.\nEjemplo 1.2 = 120%")]
        [Range(0.5f, 3f)]
        public float radiusHandsColliderMultiplier;

        /// <summary>
        /// InitParameters copies this unchanged into the hero's blockDuration.
        /// </summary>
        [Header("        Block")]
        [Tooltip("Duración del block en segundos.")]
        [Range(0, 1f)]
        public float blockDuration;
        /// <summary>
        /// Copied into the private blockCooldown; CheckBlock refuses a new block until this many
        /// seconds after blockTime.
        /// </summary>
        [Tooltip("Tiempo hasta el siguiente block.")]
        [Range(0.5f, 3f)]
        public float blockCooldown;

        /// <summary>
        /// Becomes finalDashSpeed unchanged for every hero; Dash then passes it through the
        /// condition speed modifiers.
        /// </summary>
        [Header("        Dash")]
        [Tooltip("Velocidad de desplazamiento en el dash.")]
        [Range(0, 60f)]
        public float dashSpeed;
        [Tooltip("Distancia que recorre el dash en metros.")]
        [Range(1, 6f)]
        public float dashDistance;
        [Tooltip("Velocidad minima en el Dash del heroe. Disminuye con slow")]
        [Range(0f, 80f)]
        public float dashMinSpeed;
        [Tooltip("Velocidad máxima en el Dash del heroe. Aumenta con slow")]
        [Range(0f, 80f)]
        public float dashMaxSpeed;
        [Tooltip("Prefab para el efecto de Dash")]
        public GameObject dashPrefab;


        [Header("        Jump")]
        [Tooltip("Fuerza que se aplica al salto de los personajes.")]
        [Range(1000f, 2000f)]
        public float jumpForce;


        /// <summary>
        /// Initialize copies this count into blessings; each GodBlessing spends one, and
        /// CheckGodBlessing needs at least one left.
        /// </summary>
        [Header("        God Blessing")]
        [Tooltip("Número de godBlessings de inicio")]
        [Range(0, 3)]
        public int blessingsNumber;
        /// <summary>
        /// InitParameters subtracts blessingReduction from this to get the cooldown used by
        /// RefreshStats and CheckGodBlessing.
        /// </summary>
        [Tooltip("Tiempo de recarga del god blessing en segundos.")]
        [Range(1, 50)]
        public float blessingCooldown;
        /// <summary>
        /// Passed as a percentage to both ChargeStamina and ChargeEnergy, so 30 restores 30% of
        /// each maximum, capped at the maximum.
        /// </summary>
        [Tooltip("Cantidad de stamina y energía que recarga el god blessing.")]
        [Range(0, 100f)]
        public float blessingRecharge;

        /// <summary>
        /// Together with maxAttribute it bounds base plus bonus in ClampAttribute; InitParameters
        /// copies both into the hero.
        /// </summary>
        [Header("Attributes")]
        [Tooltip("Mínimo valor que puede tener un atributo")]
        public int minAttribute;
        [Tooltip("Máximo valor que puede tener un atributo")]
        public int maxAttribute;

        /// <summary>
        /// Speed of passes sent with normal launch data; pass speeds are not scaled by attributes
        /// or by the possession coefficient.
        /// </summary>
        [Header("--> Strenght")]
        [Header("        --> Pase <--")]
        [Tooltip("Velocidad del pase en m/s.")]
        [Range(5f, 30f)]
        public float passSpeed;
        [Range(5f, 30f)]
        [Tooltip("Velocidad del pase parabolico en m/s.")]
        public float passParabolicSpeed;
        /// <summary>
        /// LoadLaunchData gives this damage to every pass, whatever its launch data type.
        /// </summary>
        [Range(1, 10)]
        [Tooltip("Daño del pase.")]
        public float passDamage;
        /// <summary>
        /// InitParameters adds (strength / 100) * BallSpeedCoef to this base; a base of 10 with
        /// coefficient 8 and strength 150 gives 10 + 1.5 * 8 = 22 m/s.
        /// </summary>
        [Header("        --> Normal <--")]
        [Tooltip("Velocidad base del lanzamiento en m/s.")]
        [Range(0, 50f)]
        public float normalSpeedBase1vs1;
        [Tooltip("Velocidad base del lanzamiento en m/s.")]
        [Range(0, 50f)]
        public float normalSpeedBase2vs2;
        /// <summary>
        /// InitParameters multiplies this by strength / 100 only, and adds the result to the
        /// selected base.
        /// </summary>
        [Range(0, 50f)]
        [Tooltip("Incremento de velocidad en m/s por cada 100 de fuerza.\nNOTA: también se tiene en cuenta el coeficiente de intelecto y se dividen ambos por 2.")]
        public float normalSpeedCoef1vs1;
        [Range(0, 50f)]
        [Tooltip("Incremento de velocidad en m/s por cada 100 de fuerza.\nNOTA: también se tiene en cuenta el coeficiente de intelecto y se dividen ambos por 2.")]
        public float normalSpeedCoef2vs2;
        /// <summary>
        /// normalLaunchDamage = normalDamageBase + (strength / 100) * normalDamageCoef, the same
        /// shape as the speed formula.
        /// </summary>
        [Tooltip("Daño base del lanzamiento.")]
        [Range(0, 10)]
        public float normalDamageBase;
        [Tooltip("Incremento de daño por cada 100 de fuerza.\nNOTA: también se tiene en cuenta el coeficiente de intelecto y se dividen ambos por 2.")]
        [Range(0, 10)]
        public float normalDamageCoef;
        /// <summary>
        /// Open and closed effect launches share one damage value, built from strength in the same
        /// way as normal damage.
        /// </summary>
        [Header("        --> Effect <--")]
        [Tooltip("Daño base del lanzamiento con efecto.")]
        [Range(0, 10)]
        public float effectDamageBase;
        [Tooltip("Incremento de daño por cada 100 de fuerza para el tiro con efecto.")]
        [Range(0f, 10f)]
        [SerializeField]
        public float effectDamageCoef;
        /// <summary>
        /// Open effect speed grows with strength, while the closed effect speed below grows with
        /// intellect.
        /// </summary>
        [Tooltip("Velocidad base del lanzamiento con efecto abierto.")]
        [Range(1, 50f)]
        public float effectOpenSpeedBase1vs1;
        [Tooltip("Velocidad base del lanzamiento con efecto abierto.")]
        [Range(1, 50f)]
        public float effectOpenSpeedBase2vs2;
        [Tooltip("Incremento de velocidad por cada 100 de fuerza para el tiro con efecto abierto para 1vs1.")]
        [Range(1, 50f)]
        public float effectOpenSpeedCoef1vs1;
        [Tooltip("Incremento de velocidad por cada 100 de fuerza para el tiro con efecto abierto para 2vs2.")]
        [Range(1, 50f)]
        public float effectOpenSpeedCoef2vs2;
        /// <summary>
        /// closedEffectSpeed = EffectClosedSpeedBase + (intellect / 100) * EffectClosedSpeedCoef;
        /// LoadLaunchData picks it when isClosedEffect is set.
        /// </summary>
        [Tooltip("Velocidad base del lanzamiento con efecto cerrado.")]
        [Range(1, 50f)]
        public float effectClosedSpeedBase1vs1;
        [Tooltip("Velocidad base del lanzamiento con efecto cerrado.")]
        [Range(1, 50f)]
        public float effectClosedSpeedBase2vs2;
        [Tooltip("Incremento de velocidad por cada 100 de intelecto para el tiro con efecto cerrado.")]
        [Range(1, 50f)]
        public float effectClosedSpeedCoef1vs1;
        [Tooltip("Incremento de velocidad por cada 100 de intelecto para el tiro con efecto cerrado.")]
        [Range(1, 50f)]
        public float effectClosedSpeedCoef2vs2;
        /// <summary>
        /// finalParabolicSpeed = ParabolicSpeedBase + (intellect / 100) * ParabolicSpeedCoef;
        /// strength does not enter.
        /// </summary>
        [Header("        --> Parabolic <--")]
        [Tooltip("Incremento de velocidad en m/s por cada 100 de intelecto para el tiro parabólico.\nNOTA: también se tiene en cuenta el coeficiente de intelecto")]
        [Range(0f, 10)]
        public float parabolicSpeedCoef1vs1;
        [Tooltip("Incremento de velocidad en m/s por cada 100 de intelecto para el tiro parabólico.\nNOTA: también se tiene en cuenta el coeficiente de intelecto")]
        [Range(0f, 10)]
        public float parabolicSpeedCoef2vs2;
        [Tooltip("Velocidad base en m/s del lanzamiento con efecto.")]
        [Range(0, 50f)]
        public float parabolicSpeedBase1vs1;
        [Tooltip("Velocidad base en m/s del lanzamiento con efecto.")]
        [Range(0, 50f)]
        public float parabolicSpeedBase2vs2;
        [Tooltip("Daño base del lanzamiento parabólico.")]
        [Range(0, 10)]
        public float parabolicDamageBase;
        /// <summary>
        /// parabolicLaunchDamage adds intellect / 100 times this to parabolicDamageBase.
        /// </summary>
        [Tooltip("Incremento de daño por cada 100 de intelecto para el tiro parabólico.\nNOTA: también se tiene en cuenta el coeficiente de fuerza")]
        [Range(0f, 10)]
        public float ParabolicDamageCoef;

        /// <summary>
        /// intelectComboIncrement = (intellect / 100) ^ comboIncrementPow * comboIncrementCoef;
        /// with the defaults and intellect 150 that is 2.25 * 0.08 = 0.18.
        /// </summary>
        [Range(0f, 1f)]
        [Tooltip("Cuanto incrementa el daño del combo por intelecto.")]
        public float comboIncrementCoef = 0.08f;
        [Range(0f, 1f)]
        [Tooltip("Potencia aplicado a la fórmula del incremento por combo")]
        public float comboIncrementPow = 2;

        /// <summary>
        /// InitParameters computes exactly the tooltip formula; base 6, coefficient 5 and agility
        /// 120 give (6 + 1.44 * 5) / 2.5 = 5.28.
        /// </summary>
        [Header("--> Agility")]
        [Tooltip("Velocidad base en m/s para la fórmula: \n (velocidadBase + ((agilidad/100) ^ 2) * coeficienteVelocidad ) / 2.5 ")]
        [Range(0, 12f)]
        public float movementSpeedBase;
        [Tooltip("Coeficiente de velocidad para la fórmula: \n (velocidadBase + ((agilidad/100) ^ 2) * coeficienteVelocidad ) / 2.5 ")]
        [Range(3, 12f)]
        public float movementSpeedCoef;
        [Tooltip("Velocidad minima del heroe. Disminuye al aplicar el Slow.")]
        [Range(0, 20f)]
        public float movementMinSpeed;
        [Tooltip("Velocidad máxima del heroe. Aumenta al aplicar el Accelerate.")]
        [Range(0, 20f)]
        public float movementMaxSpeed;
        /// <summary>
        /// Copied straight into finalSpeedRotation, so rotation speed does not depend on
        /// attributes.
        /// </summary>
        [Tooltip("Velocidad de rotación del personaje.")]
        [Range(500, 2000f)]
        public float speedRotationCoef;
        /// <summary>
        /// criticProbability = (agility / 100) * criticCoef, passed into each non-pass launch as
        /// basicCriticProbability; agility 150 with 0.2 gives 0.3.
        /// </summary>
        [Tooltip("Probabilidad de crítico por cada 100 de agilidad.")]
        [Range(0, 1)]
        public float criticCoef;

        /// <summary>
        /// InitState copies this into maxEnergy; energy charges and consumptions are percentages of
        /// it.
        /// </summary>
        [Header("--> Intellect")]
        [Range(0, 200f)]
        [Tooltip("Energía máxima que tienen los heroes.")]
        public float maxEnergy;
        [Tooltip("Regeneración base de energía por segundo")]
        [Range(0f, 30f)]
        public float energyRecoveryBase;
        /// <summary>
        /// Applied to (intellect - 100) / 100, so an intellect below 100 lowers regeneration under
        /// energyRecoveryBase; a negative total is clamped to zero.
        /// </summary>
        [Tooltip("Energía que se recupera cada segundo por cada 100 de (intelecto - 100).")]
        [Range(0, 30f)]
        public float energyRecoveryCoef;
        /// <summary>
        /// Multiplied by the incoming ball speed on each local reception, and the result is added
        /// straight to currentEnergy.
        /// </summary>
        [Tooltip("Energía que se recupera en una recepción, según la velocidad de la bola.")]
        [Range(0, 1)]
        public float energyRecoveryReceptionCoef1vs1;
        [Tooltip("Energía que se recupera en una recepción, según la velocidad de la bola.")]
        [Range(0, 1)]
        public float energyRecoveryReceptionCoef2vs2;

        /// <summary>
        /// InitState copies this into maxStamina; stamina charges and consumptions are percentages
        /// of it.
        /// </summary>
        [Header("--> Endurance")]
        [Range(0, 200f)]
        [Tooltip("Stamina máxima que tienen los heroes.")]
        public float staminaMax;
        /// <summary>
        /// Stamina per second before CalculateStaminaRegeneration applies the StaminaRegMod state
        /// total.
        /// </summary>
        [Tooltip("Regeneración de stamina por segundo.")]
        [Range(0.1f, 40f)]
        public float regenerationCoef;
        /// <summary>
        /// With coefficient 1 and endurance 200 the formula gives 1 / (1 * 2) = 0.5; Tenacity can
        /// lower it further in InitParameters.
        /// </summary>
        [Tooltip("Coeficiente que se aplica al retroceso por cada 100 de aguante.\nA mayor valor menor retroceso de los personajes.\n La fórmula es 1 / (coef * ( aguante / 100 ))")]
        [Range(0.1f, 3f)]
        public float recoilCoef1vs1;
        [Tooltip("Coeficiente que se aplica al retroceso por cada 100 de aguante.\nA mayor valor menor retroceso de los personajes.\n La fórmula es 1 / (coef * ( aguante / 100 ))")]
        [Range(0.1f, 3f)]
        public float recoilCoef2vs2;
        /// <summary>
        /// LoadHeroReceptionData divides the recoil by this while the hero is in block position.
        /// </summary>
        [Tooltip("Reducción que se aplica al estar en block.\nEjemplo 2 reduce el retroceso a la mitad")]
        [Range(1, 3f)]
        public float recoilReductionBlockPosition;
        [Tooltip("A que velocidad se concidera que el recoil ha terminado")]
        [Range(1, 10f)]
        public float recoilStopCoef;
        [Tooltip("Prefab del efecto de retroceso cuando los heroes capturan la bola")]
        public Transform heroBallImpactFloor;
        /// <summary>
        /// Scaled by 100 / endurance and then by the incoming ball speed; the result is a
        /// percentage of maxStamina taken on each reception outside block position.
        /// </summary>
        [Tooltip("Consumo de stamina al recibir una bola.")]
        [Range(0, 5f)]
        public float consumptionReception;
        /// <summary>
        /// InitParameters subtracts (endurance / 100) * consumptionReductionDash, scaled by (1 -
        /// staminaConsumptReduction), from this base; 20 - 1.5 * 10 = 5 at endurance 150 with no
        /// reduction.
        /// </summary>
        [Tooltip("Consumo de stamina al realizar un dash.")]
        [Range(0, 50f)]
        public float consumptionDash;
        [Tooltip("Consumo de stamina al realizar un salto.")]
        [Range(0, 50f)]
        public float consumptionJump;
        [Tooltip("Consumo de stamina al realizar un block.")]
        [Range(0, 50f)]
        public float consumptionBlock;
        [Tooltip("Coeficiente de reducción de stamina por cada 100 de aguante para el dash.")]
        [Range(3, 30f)]
        public float consumptionReductionDash;
        [Tooltip("Coeficiente de reducción de stamina por cada 100 de aguante para el salto.")]
        [Range(3, 30f)]
        public float consumptionReductionJump;
        [Tooltip("Coeficiente de reducción de stamina por cada 100 de aguante para el block.")]
        [Range(3, 30f)]
        public float consumptionReductionBlock;

        [Header("--> States")]
        [SerializeField]
        [Tooltip("Altura a la que aparece la UI de los estados sobre el personaje")]
        public float heroUIHeight;
        [SerializeField]
        [Tooltip("Referencia externa a la particula de Slow de la maldición")]
        public GameObject slowCurseParticle;
        [SerializeField]
        [Tooltip("Referencia externa a la particula de Root de la maldición")]
        public ParticleSystem rootCurseParticle;
        [Range(1, 4)]
        [Tooltip("Tiempo de aplicación del efecto para cuando no se indica tiempo.\nDe momento se aplica en stun y en felled.")]
        public float stateDefaultTime;
        [Tooltip("Define la capa de collision para los estados del heroe")]
        public int playerBodyMask;
		[Tooltip("Define las capas que colisionan con la naturaleza destructible.")]
		public LayerMask whatCollidesWithDestructible;
		[Tooltip("Define las capas que colisionan con la naturaleza fake.")]
		public LayerMask whatCollidesWithFake;
		[Tooltip("Define las capas que colisionan con la naturaleza hardy.")]
		public LayerMask whatCollidesWithHardy;

        [Tooltip("Referencia del prefab de prediction que se utiliza para las skills de proyectil")]
        public GameObject predictionSkillPrefab;

        #region Methods

        /// <summary>
        /// Each selector here returns the 1vs1 field when singleMode is true and the 2vs2 field
        /// otherwise; InitParameters passes GameNetworkSettings.singleMode.
        /// </summary>
        public float NormalLaunchSpeedBase(bool singleMode)
        {
            if (singleMode)
                return normalSpeedBase1vs1;
            else
                return normalSpeedBase2vs2;

        }

        public float BallSpeedCoef(bool singleMode)
        {
            if (singleMode)
                return normalSpeedCoef1vs1;
            else
                return normalSpeedCoef2vs2;

        }

        public float EffectOpenSpeedBase(bool singleMode)
        {
            if (singleMode)
                return effectOpenSpeedBase1vs1;
            else
                return effectOpenSpeedBase2vs2;
        }

        public float EffectOpenSpeedCoef(bool singleMode)
        {
            if (singleMode)
                return effectOpenSpeedCoef1vs1;
            else
                return effectOpenSpeedCoef2vs2;

        }

        public float EffectClosedSpeedBase(bool singleMode)
        {
            if (singleMode)
                return effectClosedSpeedBase1vs1;
            else
                return effectClosedSpeedBase2vs2;

        }

        public float EffectClosedSpeedCoef(bool singleMode)
        {
            if (singleMode)
                return effectClosedSpeedCoef1vs1;
            else
                return effectClosedSpeedCoef2vs2;

        }

        public float ParabolicSpeedCoef(bool singleMode)
        {
            if (singleMode)
                return parabolicSpeedCoef1vs1;
            else
                return parabolicSpeedCoef2vs2;

        }
        public float ParabolicSpeedBase(bool singleMode)
        {
            if (singleMode)
                return parabolicSpeedBase1vs1;
            else
                return parabolicSpeedBase2vs2;

        }

        public float EnergyRecoveryReceptionCoef(bool singleMode)
        {
            if (singleMode)
                return energyRecoveryReceptionCoef1vs1;
            else
                return energyRecoveryReceptionCoef2vs2;

        }

        /// <summary>
        /// Chooses the coefficient that finalRecoilCoef divides by in InitParameters.
        /// </summary>
        public float RecoilCoef(bool singleMode)
        {
            if (singleMode)
                return recoilCoef1vs1;
            else
                return recoilCoef2vs2;
        }

        #endregion Methods
    }

    #region event Class
    /// <summary>
    /// Raised from LoadLaunchData after speed, damage and streak are filled, before
    /// heroCondition.PrepareLaunch, and only when launchData.CanBeModified(); handlers therefore
    /// see and can change the launch before it is used.
    /// </summary>
    public delegate void EventInitLaunch(HeroLaunchData launchData);
    public event EventInitLaunch OnHeroInitLaunch;

    /// <summary>
    /// Raised with no data by the parameterless FinishLaunch.
    /// </summary>
    public delegate void EventFinishLaunch();
    public event EventFinishLaunch OnHeroFinishLaunch;

    #endregion event Class

    /// <summary>
    /// Tuning for computer-controlled heroes: a range pair per level, switches for which launches,
    /// skills and moves may be used, and curves keyed from 0 to 4.
    /// </summary>
    [Serializable]
    public class IASettings
    {
        //Name of the gameSettings
        public const string gameSettingsFile = "GameSettings";

        [Header("God")]
        public float godMinRange = 0.0f;

        [Header("IA Level")]
        public HeroController.EntityTypes ControllingEntity = HeroController.EntityTypes.AIEasy;

        
        /// <summary>
        /// The min/max range pairs narrow from easy to hard, and God runs from godMinRange 0 to
        /// godMaxRange 0.1.
        /// </summary>
        [Header("Easy")]
        public float easyMinRange = 0.4f;
        public float easyMaxRange = 0.7f;
        [Header("Normal")]
        public float normalMinRange = 0.2f;
        public float normalMaxRange = 0.4f;
        [Header("Hard")]
        public float hardMinRange = 0.1f;
        public float hardMaxRange = 0.3f;
        public float godMaxRange = 0.1f;


        [Header("Launch")]
        public bool canUseParabolicLaunch = true;
        public bool canUseEfectLaunch = true;
        public bool canUseNormalLaunch = true;

        [Header("Skills")]
        public bool canUseBasicOffensive = true;
        public bool canUseBasicDeffensive = true;
        public bool canUseUltimateOffensive = true;
        public bool canUseUltimateDeffensive = true;

        [Header("Jump")]
        public bool canUseJump = true;
        public float minJumpFrequency = 0.4f;

        [Header("Block")]
        public bool canUseBlock = true;
        public float minBlockFrequency = 0.4f;

        [Header("Dash")]
        public bool canUseDash = true;
        public float minDashFrequency = 0.4f;

        /// <summary>
        /// Each default curve is a straight line between keys 0 and 4: the minimum percentages rise
        /// from 0 to 100, while the error margins, release times and defense distance fall to their
        /// key-4 values.
        /// </summary>
        [Header("LinealDifficulty")]
        public AnimationCurve minPercentageAction = new AnimationCurve(new Keyframe(0, 0), new Keyframe(4, 100));
        public AnimationCurve minPercentageSkill = new AnimationCurve(new Keyframe(0, 0), new Keyframe(4, 100));
        public AnimationCurve minPercentageSpecialShoot = new AnimationCurve(new Keyframe(0, 0), new Keyframe(4, 100));
        public AnimationCurve maxMarginError = new AnimationCurve(new Keyframe(0, 40), new Keyframe(4, 0));
        public AnimationCurve marginErrorAtServe = new AnimationCurve(new Keyframe(0, 20), new Keyframe(4, 0));
        public AnimationCurve minTimeToReleaseRoot = new AnimationCurve(new Keyframe(0, 1.2f), new Keyframe(4, 0.1f));
        public AnimationCurve maxTimeToReleaseRoot = new AnimationCurve(new Keyframe(0, 2.2f), new Keyframe(4, 0.3f));
        public AnimationCurve distanceToCenterAtDefense = new AnimationCurve(new Keyframe(0, 5f), new Keyframe(4, 0.2f));
        public float secondsToRefreshMargin = 1.5f;
    }


    #endregion Classes

    // --- Public Variables --- //

    public int strength { get; private set; }
    /// <summary>
    /// strength, agility, intellect and endurance are base plus bonus, recomputed by
    /// InitParameters; only this class writes them.
    /// </summary>
    public int agility { get; private set; }
    public int intellect { get; private set; }
    public int endurance { get; private set; }

    /// <summary>
    /// Energy costs of the four skill slots, loaded from the hero's settings asset for the local
    /// hero only; writable from outside.
    /// </summary>
    public float energyOffensiveBasicSkill { get; set; }
    public float energyDefensiveBasicSkill { get; set; }
    public float energyOffensiveUltimateSkill { get; set; }
    public float energyDefensiveUltimateSkill { get; set; }

    /// <summary>
    /// Derived movement values written by InitParameters; finalDashSpeed can also be set from
    /// outside, and the next InitParameters run overwrites it.
    /// </summary>
    public float finalSpeedMovement { get; protected set; }
    public float finalSpeedRotation { get; protected set; }
    public float finalDashSpeed { get; set; }
    public float blockDuration { get; protected set; }
    /// <summary>
    /// Time of the last block; Initialize sets -10 so the cooldown does not hold back the first
    /// block.
    /// </summary>
    public float blockTime { get; private set; }


    /// <summary>
    /// Stamina costs per action in percent of maxStamina, recomputed from endurance by
    /// InitParameters.
    /// </summary>
    public float staminaConsumptionDash { get; private set; }
    public float staminaConsumptionJump { get; private set; }
    public float staminaConsumptionBlock { get; private set; }

    /// <summary>
    /// The charge, consume and refresh methods keep these within 0 and the maximum;
    /// SetCurrentStamina and SetCurrentEnergy write them unchecked.
    /// </summary>
    public float currentStamina { get; private set; }
    public float currentEnergy { get; private set; }

    /// <summary>
    /// Written by InitParameters from intellect; also writable from outside.
    /// </summary>
    public float intelectComboIncrement { get; set; }


    /// <summary>
    /// Set by ConsumeEnergy; this class does not clear it.
    /// </summary>
    public bool isEnergyConsumedOnce { get; set; }
    /// <summary>
    /// True between a local reception and its confirm or cancel; while set, CheckBallImpact ignores
    /// every ball.
    /// </summary>
    public bool waitingActionConfirm { get; set; }

    /// <summary>
    /// SkillData.SkillType.Disabled means no skill is running; see IsSkilling.
    /// </summary>
    public SkillData.SkillType skilling { get; private set; }

    public GameSettings gameSettings { get; protected set; }
    public Match match { get; protected set; }

    // --- Protected Variables --- //
    protected Vector2 lastDirection = Vector2.zero;
    /// <summary>
    /// Both directions start at heroCondition.GetDefaultDirection() in Initialize; Dash reads
    /// lastDirection and may reverse it.
    /// </summary>
    protected Vector2 secondarylastDirection = Vector2.zero;

    // --- Private Variables --- //

    //Init settings
    [Range(1, 4)]
    [SerializeField]
    protected int playerNumber;
    /// <summary>
    /// Team 1 or 2; GetEnemyTeam, LoadHeroReceptionData and CheckBodyActivation treat any value
    /// other than 1 like team 2.
    /// </summary>
    protected int team;

    /// <summary>
    /// Set by InitState; RefreshStats does nothing until then.
    /// </summary>
    protected bool init;

    /// <summary>
    /// Gates regeneration in RefreshStats; InitState turns it off.
    /// </summary>
    protected bool statsGenerationEnabled;

    /// <summary>
    /// Attributes as loaded from the settings asset or from remote data; InitState copies them into
    /// the base values.
    /// </summary>
    private int initStrength;
    private int initAgility;
    private int initIntellect;
    private int initEndurance;

    /// <summary>
    /// Attributes that ClampAttribute measures the bonuses against.
    /// </summary>
    private int baseStrength;
    private int baseAgility;
    private int baseIntellect;
    private int baseEndurance;

    /// <summary>
    /// Set by ChangeAttributes and reset to zero by Initialize; InitState keeps them.
    /// </summary>
    protected int strengthBonus;
    protected int agilityBonus;
    protected int intellectBonus;
    protected int enduranceBonus;

    /// <summary>
    /// Bounds for base plus bonus, refreshed from settings by each InitParameters run.
    /// </summary>
    protected int minAttribute;
    protected int maxAttribute;

    /// <summary>
    /// Launch speed and damage before the possession coefficient; InitParameters writes them and
    /// LoadLaunchData reads them.
    /// </summary>
    protected float finalBallSpeed;
    protected float normalLaunchDamage;

    /// <summary>
    /// Recoil applied on reception, from endurance, the mode coefficient and Tenacity.
    /// </summary>
    private float finalRecoilCoef;
    protected float criticProbability;
    private float maxStamina;
    private float blockCooldown;
    private float recoilReductionBlockPosition;

    private float finalStaminaRgeneration;

    private float staminaConsumptionReceptionCoef;

    private float maxEnergy;
    private float effectLaunchDamage;

    private float parabolicLaunchDamage;

    private float energyRecoveryReceptionCoef;
    private float closedEffectSpeed;
    private float openEffectSpeed;
    private float finalEnergyRegeneration;
    /// <summary>
    /// Fraction set by ModifyStaminaConsumption that scales the stamina cost terms in
    /// InitParameters.
    /// </summary>
    private float staminaConsumptReduction;

    private float finalParabolicSpeed;

    /// <summary>
    /// Time of the last blessing or of InitState; the blessing cooldown runs from here.
    /// </summary>
    private float blessingTime;
    private float blessingCooldown;
    private float blessingRecharge;
    private float blessingPercentage;
    /// <summary>
    /// Seconds taken off the settings cooldown in InitParameters.
    /// </summary>
    private float blessingReduction;
    private float passSpeed;
    private float passDamage;
    private float parabolicPassSpeed;

    /// <summary>
    /// Recomputed by RefreshStats during active gameplay and sent to the GUI.
    /// </summary>
    private bool blessingReady;
    /// <summary>
    /// Raw possession flag behind HaveBall(); ResetPlayer reads both because HaveBall() can be
    /// overridden.
    /// </summary>
    private bool haveBall;
    /// <summary>
    /// Set by Block and cleared by UnBlockPosition or by an unblockable ball in BallReception;
    /// while set, a contact becomes a clearance instead of a reception.
    /// </summary>
    private bool blockPosition;

    /// <summary>
    /// True from InitLaunch until FinishLaunch(type), BreakLaunch or ResetPlayer.
    /// </summary>
    public bool launching;

    private Coroutine recoilCoroutine;

    /// <summary>
    /// Remaining blessings; starts at blessingsNumber and GodBlessing lowers it by one.
    /// </summary>
    private int blessings;

    protected SoundManager soundManager;
    protected ScoreManager scoreManager;
    protected GUIControlller guiController;
    private TestLauncherController testLauncherController;
    private MetricsController metricsController;
    private ExternalAPISManager externalAPISManager;

    //Contructor vars
    private Transform MyTransform;
    /// <summary>
    /// Backing fields for the lazily cached myTransform and myRigidBody properties.
    /// </summary>
    private Rigidbody MyRigidbody;

    //variables
    private Vector3 goalPosition;

    /// <summary>
    /// Collider switched by EnableBodyCollider; it is set outside this class, unlike actionRadio,
    /// which Awake fetches.
    /// </summary>
    public CapsuleCollider body;
    protected CapsuleCollider actionRadio;


    //sounds
    private bool maxEnergySound;

    //Stats
    private bool isPlayingLowStaminaSentence;

    //shield
    protected Transform blockShield;

    
    //Network
    protected Vector3 lastHeroPosition;
    /// <summary>
    /// The last* fields store the latest local reception so ConfirmHeroReception can replay it with
    /// the right frame delay and CancelHeroReception can restore the position.
    /// </summary>
    protected Vector3 lastBallVelocity;
    protected float lastTime;
    protected int lastDelay;
    protected float lastRecoil;
    protected bool lastJumping;
    //Network

    //Json
    protected JsonSerializerSettings jsonSettings;
	/// <summary>
	/// Time of the last clearance, -10 after Initialize; BallReception ignores contacts within
	/// minClearanceTime of it.
	/// </summary>
	protected float clearanceTime;

    // --- Public Methods --- //
    #region Scripted Requirements

    public abstract bool MyBasicOffensiveTakesHP();

    /// <summary>
    /// Capability flags that each concrete hero provides about its skills.
    /// </summary>
    public abstract bool MyUltimateOffensiveTakesHP();

    public abstract bool IsBasicOffensiveAutoTarget();

    public abstract bool HasHealBasicDefensive();

    public abstract bool HasHealUltimateDefensive();

    public abstract bool HasEmpoweringUltimateDefensiveSkill();

    public abstract bool HasFieldControlBasicDefensiveSkill();

    public abstract bool HasFieldControlUltimateDefensiveSkill();

    public abstract bool HasFieldControlBasicOffensiveSkill();

    public abstract bool HasFieldControlUltimateOfensiveSkill();

    public abstract bool CanInterceptBallWithBasicSkill();

    public abstract bool CanInterceptBallWithUltimateSkill();

    public abstract bool CanTeleportToBallWithBasicSkill();

    public abstract bool CanTeleportToBallWithUltimateSkill();

    public abstract bool CanBlockBallWithBasicSkill();

    public abstract bool CanBlockBallWithUltimateSkill();

    public abstract bool MyBasicDefensiveStopSkills();

    public abstract bool MyUltimateDefensiveStopSkills();

    public abstract bool MyBasicDefensiveRemoveEffects();

    public abstract bool AIMUltimateOffensiveToPlayer();

    public abstract bool AIMUltimateOffensiveToGoal();
    public abstract bool AIMBasicOffensiveToPlayer();
    public abstract bool AIMBasicOffensiveToGoal();

    /// <summary>
    /// The name is used for sounds, the GUI avatar, metrics and the remote initialization data.
    /// </summary>
    public abstract string GetCharacterName();

    public abstract string GetCharacterNameNormal();

    /// <summary>
    /// Mapped through HeroNames.GetHeroByIndex to choose which settings asset
    /// InitializeInitSettings loads, and sent with metrics and remote data.
    /// </summary>
    public abstract int GetCharacterNumber();

    /// <summary>
    /// InitState calls this last, after all stats are derived, so overrides can read them.
    /// </summary>
    protected abstract void CustomInitializeHero();

    public abstract void SkillsControllersInitialization();

    #endregion Scripted Requirements

    // --- Public Variables --- //

    public HeroSkills.Skills Skills { get; protected set; }

    public TalentManager talentManager { get; set; }

    public HeroController heroController { get; private set; }
    public HeroMovement heroMovement { get; protected set; }
    public HeroCondition heroCondition { get; protected set; }
    public HeroNetwork heroNetwork { get; protected set; }
    public HeroVisual heroVisual { get; protected set; }
    /// <summary>
    /// Looks the component up on first use and caches it in MyTransform; myRigidBody below works
    /// the same way.
    /// </summary>
    public Transform myTransform { get { if (MyTransform == null) { MyTransform = GetComponent<Transform>(); } return MyTransform; } }
    public Rigidbody myRigidBody { get { if (MyRigidbody == null) { MyRigidbody = GetComponent<Rigidbody>(); } return MyRigidbody; } }
    public BallController ballController { get; set; }

    public bool launchSkillInCurrentPosesion { get; set; }

    #region Awake
    /// <summary>
    /// actionRadio takes the first CapsuleCollider found on this GameObject.
    /// </summary>
    private void Awake()
    {
        actionRadio = GetComponent<CapsuleCollider>();
    }

    #endregion Awake

    /// <summary>
    /// Must run before anything else: it stores the collaborators that almost every method
    /// dereferences, then derives stats through InitState. The optional managers may be null and
    /// each use checks for it; ballController is used directly by reception and launch code.
    /// heroNet must carry a HeroVisual, and this object a HeroMovement, HeroCondition and
    /// HeroController.
    /// </summary>
    public void Initialize(int playerNumber, int currentTeam, HeroNetwork heroNet, GameSettings gameSettings,
                                  Match match, BallController ballController = null, GUIControlller guiController = null, SoundManager soundManager = null,
                                  ScoreManager scoreManager = null, MetricsController metricsController = null, TestLauncherController testLauncherController = null,
                                  ExternalAPISManager externalAPISManager = null, InitializeRemoteData remoteData = null,
                                  SkinData skinData = null, int pose = -1)
    {
        // Initializes default values on properties
        launching = false;
        // Energy and stamina start at zero here; InitState below then fills stamina.
        currentEnergy = 0;
        currentStamina = 0;
        blockPosition = false;
        haveBall = false;
        // -10 puts the last block and the last clearance far enough in the past that neither
        // window stops the first action.
        blockTime = -10;
        clearanceTime = -10;

        strengthBonus = 0;
        agilityBonus = 0;
        intellectBonus = 0;
        enduranceBonus = 0;

        launchSkillInCurrentPosesion = false;

        this.match = match;
        this.gameSettings = gameSettings;
        this.guiController = guiController;
        this.soundManager = soundManager;
        this.scoreManager = scoreManager;
        this.metricsController = metricsController;
        this.testLauncherController = testLauncherController;
        this.externalAPISManager = externalAPISManager;
        this.ballController = ballController;

        team = currentTeam;

        // playerNumber must be set before GetPlayerNumber, AssignMatchHero and the metrics below
        // use it.
        SetPlayerNumber(playerNumber);


        // heroNetwork and heroVisual get a back-reference to this hero before they are used below.
        heroNetwork = heroNet;
        heroNetwork.heroCharacter = this;
        heroVisual = heroNet.GetComponent<HeroVisual>();
        heroVisual.heroCharacter = this;
        heroMovement = GetComponent<HeroMovement>();
        heroMovement.Initialize(gameSettings, match, scoreManager, heroNet.isLocalPlayer, heroVisual, heroNet);

        // heroCondition has to be assigned before InitState, because InitParameters reads its
        // StateManager.
        heroCondition = GetComponent<HeroCondition>();
        heroCondition.Initialize(heroNet, gameSettings, match, soundManager, testLauncherController, metricsController, externalAPISManager);

        SetLastDirection(heroCondition.GetDefaultDirection());
        SetSecondaryLastDirection(heroCondition.GetDefaultDirection());
        heroController = GetComponent<HeroController>();

        // Only the local hero loads attributes and skill energies from its settings asset. A
        // remote hero takes attributes, talents and name from remoteData, and keeps its previous
        // values when remoteData is null.
        if (heroNetwork.isLocalPlayer)
        {
            InitializeInitSettings();
            // A talentManager set before Initialize is kept; otherwise test mode with skipped
            // selection loads a stored build for index playerNumber - 1, and any other case gets a
            // new TalentManager.
            if (talentManager == null)
            {
                if (gameSettings.GameNetworkSettings.testMode && gameSettings.GameNetworkSettings.skipTalentSelection)
                    talentManager = TalentManager.GetBuild(GetCharacterName(), playerNumber-1);
                else
                    talentManager = new TalentManager();

            }

        }
        else
        {
            //Cuando viene de red
            if (remoteData != null)
            {
                initStrength = remoteData.Strength;
                initAgility = remoteData.Agility;
                initIntellect = remoteData.Intellect;
                initEndurance = remoteData.Endurance;

                talentManager = remoteData.TalentData;

                SetCharacterName(remoteData.CharacterName);

            }
        }

        if (guiController != null)
        {
            this.guiController.InitAvatar(GetPlayerNumber(), GetCharacterName());
        }

        // Blessings are reset here and not in InitState, so rerunning InitState does not give them
        // back.
        blessings = this.gameSettings.HeroSettings.blessingsNumber;

        // Match slots are zero-based, so player 1 goes to slot 0.
        match.AssignMatchHero(playerNumber - 1, heroNetwork);

        //Call the function to init the state
        InitState();

        // InitState has run by now, so metrics receive the hero after its stats and talents are in
        // place.
        if (this.metricsController != null)
        {
            this.metricsController.InitializePlayer(playerNumber, GetCharacterNumber(), GetCharacterName(), team, talentManager);
        }

        // goalPosition keeps its default when the match has no goal for this team;
        // CheckBodyActivation compares against it.
        if (this.match.GetGoal(team) != null)
        {
            goalPosition = this.match.GetGoal(team).transform.position;
        }

        // Only the local hero announces itself online, after InitState, so strength, speeds,
        // stamina and energy in the data are already derived; the timestamp is 0 while Photon is
        // disconnected.
        if (this.gameSettings.GameNetworkSettings.onlineMode && heroNetwork.isLocalPlayer)
        {
            float timeStamp;
            if (PhotonNetwork.connected == false)
                timeStamp = 0;
            else
                timeStamp = PhotonNetwork.timeFloat;

            InitializeRemoteData data = new InitializeRemoteData(timeStamp, this.myTransform.position, GetCharacterNumber(), GetCharacterName(),
                                                                 GetPlayerNumber(), team, strength, agility, intellect, endurance,
                                                                 this.finalSpeedMovement, this.finalDashSpeed, this.currentStamina, this.currentEnergy,
                                                                 heroCondition.normalLaunchDistance, heroCondition.criticLaunchDistance, heroCondition.parabolicLaunchDistance,
                                                                 this.talentManager, skinData, pose);

            heroNetwork.SendInitializeRemote(data);

        }

    }

    #region Init state

    /// <summary>
    /// Returns the hero to its starting values and can run more than once: it resets skill
    /// controllers, restores the loaded attributes, rederives stats, empties energy, fills stamina
    /// and restarts the blessing cooldown.
    /// </summary>
    public void InitState()
    {
        waitingActionConfirm = false;

        if (Skills != null)
            Skills.ResetSkillControllers();

        // Base attributes go back to the loaded values, but the bonuses are kept, so
        // InitParameters reapplies any bonus from ChangeAttributes.
        baseStrength = initStrength;
        baseAgility = initAgility;
        baseIntellect = initIntellect;
        baseEndurance = initEndurance;

        InitParameters();

        // maxEnergy and maxStamina must be set before ChargeStamina, which works in percent of
        // maxStamina.
        maxEnergy = gameSettings.HeroSettings.maxEnergy;
        maxStamina = gameSettings.HeroSettings.staminaMax;
        currentEnergy = 0;
        // ChargeStamina(100) adds one full maxStamina and clamps, so stamina ends full from any
        // level; 30 of 100 becomes 130 and is clamped to 100.
        ChargeStamina(100);

        // The first blessing therefore becomes available one full cooldown after this.
        blessingTime = Time.time;

        init = true;

        // Regeneration stays off until SetStatsgeneration(true) is called.
        this.SetStatsgeneration(false);
        this.SkillingOff();

        this.CustomInitializeHero();
    }

    /// <summary>
    /// Loads the hero's settings asset from Resources by character number and copies its attributes
    /// and skill energy costs.
    /// </summary>
    private void InitializeInitSettings()
    {
        InitHeroSettings initHeroSettings = new InitHeroSettings();

        switch (HeroNames.GetHeroByIndex(GetCharacterNumber()))
        {
            case HeroNames.Names.Korban:
                initHeroSettings = ((KorbanSettings)Resources.Load("Hero/KorbanSettings", typeof(KorbanSettings))).initSettings;
                break;
            case HeroNames.Names.Ryunosuke:
                initHeroSettings = ((RyunosukeSettings)Resources.Load("Hero/RyunosukeSettings", typeof(RyunosukeSettings))).initSettings;
                break;
            case HeroNames.Names.Mendelae:
                initHeroSettings = ((MendelaeSettings)Resources.Load("Hero/MendelaeSettings", typeof(MendelaeSettings))).initSettings;
                break;
            case HeroNames.Names.Pryckon:
                initHeroSettings = ((PryckonSettings)Resources.Load("Hero/PryckonSettings", typeof(PryckonSettings))).initSettings;
                break;
            case HeroNames.Names.Ylwa:
                initHeroSettings = ((YlwaSettings)Resources.Load("Hero/YlwaSettings", typeof(YlwaSettings))).initSettings;
                break;
            case HeroNames.Names.Zythrall:
                initHeroSettings = ((ZythrallSettings)Resources.Load("Hero/ZythrallSettings", typeof(ZythrallSettings))).initSettings;
                break;
            case HeroNames.Names.Darcey:
                initHeroSettings = ((DarceySettings)Resources.Load("Hero/DarceySettings", typeof(DarceySettings))).initSettings;
                break;
            case HeroNames.Names.Sakara:
                initHeroSettings = ((SakaraSettings)Resources.Load("Hero/SakaraSettings", typeof(SakaraSettings))).initSettings;
                break;
            // An unknown hero only logs a message and keeps the defaults of a new
            // InitHeroSettings.
            default:
                EditorTools.EditorDebug.Log("Se ha intentado iniciar un heroe sin configuración de settings");
                break;


        }


        initStrength = initHeroSettings.strength;
        initAgility = initHeroSettings.agility;
        initIntellect = initHeroSettings.intellect;
        initEndurance = initHeroSettings.endurance;

        energyOffensiveBasicSkill = initHeroSettings.energyBasicOffensiveSkill;
        energyDefensiveBasicSkill = initHeroSettings.energyBasicDefensiveSkill;
        energyOffensiveUltimateSkill = initHeroSettings.energyUltimateOffensiveSkill;
        energyDefensiveUltimateSkill = initHeroSettings.energyUltimateDefensiveSkill;
    }

    #endregion Init state

    #region Public Methods

    /// <summary>
    /// Projects the projectile in the X/Z plane (its y is world z) to the hero's x and picks a side
    /// to step to. Example: hero at x 0, projectile at (10, 2) with velocity (-5, 1) gets there
    /// after 10 / 5 = 2 s at z 4; with minDistance 1 and walls far away, a hero at z 3 gets
    /// Vector2.down, away from the impact.
    /// </summary>
    public Vector2 GetEvadeDirection(Vector2 projectilePosition, Vector2 velocity, float minDistance)
    {
        // Wall checks come first: an impact within minDistance of the lower wall returns down and
        // one near the upper wall returns up, whatever the hero's own z.
        float wallDownZ = match.WallDown.z;
        float wallUpZ = match.WallUp.z;

        float dist = Mathf.Abs(myTransform.position.x - projectilePosition.x);
        // Only the x speed matters here, and dist is an absolute value, so whether the projectile
        // moves toward or away from the hero along x is not checked.
        float timeToImpact = dist / Mathf.Abs(velocity.x);


        float yImpact = projectilePosition.y + (velocity.y * timeToImpact);
        //Control de las paredes del campo

        if (yImpact - minDistance < wallDownZ)
        {
            return Vector2.down;
        }
        else
        {
            if (yImpact + minDistance > wallUpZ)
            {
                return Vector2.up;
            }

        }
        // Fin control de las pareces del campo

        if (myTransform.position.z > yImpact) { return Vector2.up; }
        else { return Vector2.down; }
    }

    /// <summary>
    /// Per-frame update: regenerates energy and stamina while enabled, refreshes the blessing timer
    /// during active gameplay and pushes the values to the GUI.
    /// </summary>
    public void RefreshStats()
    {
        // Skipped until InitState and until a HeroVisual has been assigned.
        if (!init) { return; }
        if (heroVisual == null) { return; }


        if (statsGenerationEnabled)
        {
            //Recuperar Energía
            if (currentEnergy < maxEnergy)
            {
                // Regeneration is multiplied by Time.deltaTime, so finalEnergyRegeneration is per
                // second; one step may overshoot maxEnergy and is clamped below.
                currentEnergy += this.finalEnergyRegeneration * Time.deltaTime;

            }

            //Sonido cuando se llena la energía
            if (currentEnergy > maxEnergy)
            {
                // The full-energy sound plays once when energy first exceeds the maximum;
                // ConsumeEnergy clears maxEnergySound so it can play again.
                if (!maxEnergySound)
                {
                    if (soundManager != null)
                        soundManager.PlayOneShotSound(SoundManager.SoundType.EnergyFull, myTransform.position, GetCharacterName(), string.Empty);

                    maxEnergySound = true;
                }

                currentEnergy = maxEnergy;
            }

            // Stamina follows the same grow-then-clamp pattern as energy, without a sound.
            if (currentStamina < maxStamina)
            {
                currentStamina += finalStaminaRgeneration * Time.deltaTime;
            }


            if (currentStamina > maxStamina)
            {
                currentStamina = maxStamina;
            }

        }

        // Outside active gameplay the blessing flags keep their last values.
        if (match.IsGameplayActive())
        {
            //Calcular semáforo blessing
            blessingReady = Time.time > (blessingTime + blessingCooldown);
            // Elapsed time over cooldown, not clamped; with a 20 s cooldown and 5 s elapsed it is
            // 0.25, and it passes 1 once the blessing is ready.
            blessingPercentage = ((Time.time - blessingTime) / (blessingCooldown));
        }

        if (guiController != null)
        {
            guiController.RefreshHeroStats(playerNumber, currentStamina, maxStamina, currentEnergy, maxEnergy, blessings, blessingReady, blessingPercentage, myTransform.position, heroCondition.StateManager.GetPriorityState());
        }
    }

    /// <summary>
    ///    On Fixed Update Ticks tun soem functions
    /// </summary> 
    public void FixedUpdateTick()
    {
        // Skill timers tick only on the machine that controls this hero.
        if (heroNetwork.isLocalPlayer)
        {
            Skills.TimerTick();
        }
    }

    /// <summary>
    /// Sends the maxima so the GUI can redraw this player's bars.
    /// </summary>
    public void CleanHeroStats()
    {
        if (guiController != null)
        {
            guiController.CleanHeroStats(playerNumber, maxStamina, maxEnergy);
        }

    }

    public void SetStatsgeneration(bool active)
    {
        statsGenerationEnabled = active;
    }

    /// <summary>
    /// Turn off or on the player body collider
    /// </summary>
    /// <param name="opc">Opc it can be turn on or off</param>
    public void EnableBodyCollider(bool opc)
    {
        // Only the local hero switches its body collider; switching it on also releases any wall
        // blocking in HeroMovement.
        if (heroNetwork.isLocalPlayer)
        {
            body.enabled = opc;

            if (opc)
            {
                heroMovement.UnBlockWalls();
            }
        }

    }



    #region Reception

    /// <summary>
    /// First control that the player can receive the ball from the ball when collider
    /// </summary>
    /// <param name="needConfirm">it needs to be confirm if not will be executed it automatically</param>
    public void BallReception(bool needConfirm)
    {
        // An unblockable ball cancels the block stance before the decision below, so it always
        // takes the reception branch.
        if (ballController.ballCondition.IsUnblockable()) 
        {
            blockPosition = false;            
        }

        // In block position the contact becomes a clearance, unless the ball is already a
        // clearance.
        if (blockPosition && !ballController.IsClearance())
        {
            if (scoreManager != null)
            {
                scoreManager.SetBallParam(ballController.myRigidbody.velocity.magnitude, ballController.GetDamage());
                scoreManager.StopBall(playerNumber, team, myTransform.position.x);
            }

            DoClearance(heroMovement.IsDashingForCombo());
        }
        else
        {
            // Contacts within minClearanceTime of the last clearance are dropped; with 0.5 s, a
            // contact 0.3 s after SetClearanceTime does nothing.
            if (Time.time - clearanceTime > gameSettings.BallSettings.minClearanceTime)
            {
                HeroReceptionData heroReceptionData = LoadHeroReceptionData(ballController);
                heroReceptionData.needConfirm = needConfirm;

                //To apply the reception
                HeroReception(heroReceptionData);
            }
        }

    }

    /// <summary>
    /// Builds the reception record sent over the network and handed to the ball; the ball's own
    /// position read first is replaced below.
    /// </summary>
    public HeroReceptionData LoadHeroReceptionData(BallController ballController)
    {
        Vector3 ballPosition = ballController.myTransform.position;

        // The ball is placed goalRecoilOffset along x from the hero: toward +x for team 1 and
        // toward -x for any other team.
        if (team == 1)
        {
            ballPosition = myTransform.position + new Vector3(gameSettings.BallSettings.goalRecoilOffset, 0, 0);
        }
        else
        {
            ballPosition = myTransform.position - new Vector3(gameSettings.BallSettings.goalRecoilOffset, 0, 0);
        }


        // A jumping hero gets no recoil; in block position the recoil is divided, so coefficient
        // 0.5 with reduction 2 gives 0.25.
        float recoil = 0;

        if (!heroMovement.IsJumping())
        {
            recoil = finalRecoilCoef;
            if (blockPosition)
            {
                recoil = finalRecoilCoef / recoilReductionBlockPosition;
            }
        }

        // confirmationDelay starts at 0 and fixedPosition is set, so a remote copy receiving this
        // snaps to heroPosition.
        HeroReceptionData heroReceptionData = new HeroReceptionData
        {
            playerNumber = playerNumber,
            team = team,
            ballPosition = ballPosition,
            ballVelocity = ballController.myRigidbody.velocity,
            heroPosition = myTransform.position,
            recoil = recoil,

            confirmationDelay = 0,
            fixedPosition = true,
            jumping = heroMovement.IsJumping(),
            idBall = ballController.idBall

        };




        return heroReceptionData;

    }

    #endregion Reception

    /// <summary>
    /// Aborts a launch in progress: visuals, movement and condition are told first, then
    /// FinishLaunch(none) clears launching without recording a shot type, and the ball's last
    /// player is set to 0.
    /// </summary>
    public void BreakLaunch()
    {
        heroVisual.BreakingLaunch();
        heroMovement.BreakLaunch();
        heroCondition.FinishLaunch(null, HeroLaunchData.LaunchType.breakLaunch);
        heroCondition.BreakLaunch();
        FinishLaunch(HeroLaunchData.LaunchType.none);
        ballController.SetLastPlayer(0);
    }

    /// <summary>
    /// Replaces, rather than adds to, the four bonuses, clamps each so base plus bonus stays within
    /// minAttribute and maxAttribute, then rederives every stat; the bounds used are those stored
    /// by the previous InitParameters run.
    /// </summary>
    public void ChangeAttributes(int strengthAdded, int agilityAdded, int intellectAdded, int enduranceAdded)
    {
        strengthBonus = strengthAdded;
        agilityBonus = agilityAdded;
        intellectBonus = intellectAdded;
        enduranceBonus = enduranceAdded;

        strengthBonus = ClampAttribute(baseStrength, strengthBonus);
        agilityBonus = ClampAttribute(baseAgility, agilityBonus);
        intellectBonus = ClampAttribute(baseIntellect, intellectBonus);
        enduranceBonus = ClampAttribute(baseEndurance, enduranceBonus);
        InitParameters();
    }

    /// <summary>
    /// Returns the bonus adjusted so the sum stays in range. Example: base 80, bonus -30 and
    /// minimum 60 sum to 50, below 60, so the bonus becomes 60 - 80 = -20.
    /// </summary>
    private int ClampAttribute(int baseAttribute, int bonusattribute)
    {
        if (baseAttribute + bonusattribute < minAttribute)
        {
            bonusattribute = minAttribute - baseAttribute;
        }
        else if (baseAttribute + bonusattribute > maxAttribute)
        {
            bonusattribute = maxAttribute - baseAttribute;
        }
        return bonusattribute;
    }


    /// <summary>
    /// Execute the clearance on the player
    /// </summary>
    /// <param name="isDashing"></param>
    public void DoClearance(bool isDashing)
    {
        // The ball's sphere collider is switched off and its remote values reset before the
        // clearance is sent; the clearance time itself is recorded by SetClearanceTime.
        ballController.EnableSphereCollider(false);
        ballController.SetRemoteValues(0, 0, false);

        heroNetwork.SendClearance(LoadClearanceData(ballController, isDashing));
    }

    public ClearanceData LoadClearanceData(BallController ballController, bool isDashing)
    {
        // Carries the parabolic launch the ball computes for this team.
        ClearanceData clearanceData = new ClearanceData
        {
            playerNumber = playerNumber,
            team = team,
            isDashing = isDashing,
            parabolicLaunchData = ballController.GetParabolicLaunchData(team)

        };

        return clearanceData;
    }

	/// <summary>
	/// Starts the window in which BallReception ignores contacts.
	/// </summary>
	public void SetClearanceTime()
	{
		clearanceTime = Time.time;
	}

    /// <summary>
    /// When the ball felled the player 
    /// </summary>
    /// <param name="objectVelocity">Speed of the object who felled the player</param>
    /// <param name="objectPosition">Position of the object who felled the player</param>
    public void Felled(Vector3 objectVelocity, Vector3 objectPosition)
    {
        // The ball records the impact for this player, then the Felled state is enabled with the
        // ball's transform.
        ballController.FelledImpact(playerNumber);
        heroCondition.StateManager.EnableFelled(false, true, ballController.transform, 0, true);
    }

    /// <summary>
    /// Ends the launching state; any real type is recorded on the ball as its last shot, while none
    /// leaves the ball's record alone.
    /// </summary>
    public void FinishLaunch(HeroLaunchData.LaunchType type)
    {
        if (type != HeroLaunchData.LaunchType.none)
            ballController.SetLastTypeShot(type);

        launching = false;
    }

    /// <summary>
    /// Drops possession only; launching is left as it is.
    /// </summary>
    public void FinishLaunchLocked()
    {
        SetHaveBall(false);
    }

    /// <summary>
    /// Applies a reception on either side of the network. The hero always takes the ball, clears
    /// the per-possession skill flag, is locked in place and gets the ball attached. The local copy
    /// then gains energy, spends stamina, starts recoil and confirms now or waits, while a remote
    /// copy snaps to the sent position and plays the visuals.
    /// </summary>
    public void HeroReception(HeroReceptionData heroReceptionData)
    {

        SetHaveBall(true);
        launchSkillInCurrentPosesion = false;
        heroMovement.BlockMove(true,true);
        ballController.ReceivedBall(heroReceptionData, myTransform);

        if (heroNetwork.isLocalPlayer)
        {
            // Holds off further ball contacts until ConfirmHeroReception or CancelHeroReception.
            waitingActionConfirm = true;

            //Just locat player energy
            currentEnergy += energyRecoveryReceptionCoef * heroReceptionData.ballVelocity.magnitude;

            // Energy gain is coefficient times ball speed, so 0.5 at 20 m/s adds 10 and is not
            // clamped here; the stamina cost is a percentage of maxStamina and is skipped while
            // blocking.
            if(!blockPosition)
                ConsumeStamina(staminaConsumptionReceptionCoef * heroReceptionData.ballVelocity.magnitude);

            // Recoil and the scoring ball values are applied only when the hero is not jumping.
            if (!heroMovement.IsJumping())
            {
                if (scoreManager != null)
                {
                    scoreManager.SetBallParam(heroReceptionData.ballVelocity.magnitude, ballController.GetDamage());

                }
                StartCoroutine(heroMovement.Recoil(heroReceptionData.ballVelocity, heroReceptionData.recoil));
            }
            
            // Only contacts that need confirmation are sent over the network.
            if (heroReceptionData.needConfirm)
            {
                heroNetwork.SendBallReception(heroReceptionData);
            }


            // These snapshots feed ConfirmHeroReception and CancelHeroReception.
            lastTime = heroReceptionData.localClock;
            lastDelay = ballController.ballControllerParameters.launchApplyFrameDelay;
            lastHeroPosition = heroReceptionData.heroPosition;
            lastBallVelocity = heroReceptionData.ballVelocity;
            lastRecoil = heroReceptionData.recoil;
            lastJumping = heroReceptionData.jumping;

            // Offline, or when no confirmation is needed, the reception is confirmed at once;
            // otherwise it waits for the answer.
            if (!heroReceptionData.needConfirm || !this.gameSettings.GameNetworkSettings.onlineMode)
            {
                ConfirmHeroReception();


                
            }

            match.NewPossesion(team);


        }
        else
        {

            // Only x and z of the sent position are applied; the remote hero keeps its own height.
            if (heroReceptionData.fixedPosition)
            {
                // Hero at your position when receives the ball                
                myTransform.position = new Vector3(heroReceptionData.heroPosition.x, myTransform.position.y, heroReceptionData.heroPosition.z);

                if (!heroReceptionData.jumping)
                {
                    StartCoroutine(heroMovement.Recoil(heroReceptionData.ballVelocity, heroReceptionData.recoil));
                    // The recoil effect is played only if the recoil coroutine has put the hero
                    // into receding.
                    if (heroMovement.IsReceding())
                    {
                        heroVisual.EffectRecoilCoroutine = StartCoroutine(heroVisual.EffectRecoil(true, heroReceptionData.ballVelocity, 0));
                    }
                }
                StartCoroutine(heroVisual.HeroReception(heroReceptionData.confirmationDelay));

            }
            //anims
            ballController.ReceivedVisualBall(heroVisual.hands.transform, heroReceptionData.confirmationDelay);
        }

        // Runs for both local and remote receptions.
        SyncClock.Instance.SetLocalDelay(playerNumber);
    }

    /// <summary>
    /// Undoes an unconfirmed local reception: position back to the snapshot, ball dropped, recoil
    /// stopped, movement unlocked and stacked actions discarded; does nothing when no confirmation
    /// is pending.
    /// </summary>
    public void CancelHeroReception()
    {
        if (waitingActionConfirm)
        {
            myTransform.position = this.lastHeroPosition;
            SetHaveBall(false);
            heroMovement.RecoilCancel();
            heroMovement.UnblockMove();
            waitingActionConfirm = false;
            heroController.ClearStackActions();
        }
    }

    public void ConfirmHeroReception()
    {
        // Subtracts the fixed steps already elapsed since the reception from the configured delay
        // so visuals line up. Example: launchApplyFrameDelay 6 and 0.06 s elapsed at a 0.02 s step
        // give 3 frames, so confirmDelay is 3; a late answer can make it negative.
        int loadDelayFrames = Mathf.RoundToInt((PhotonNetwork.timeFloat - lastTime) / Time.fixedDeltaTime);

        int confirmDelay = ballController.ballControllerParameters.launchApplyFrameDelay - loadDelayFrames;

        waitingActionConfirm = false;
        if (!lastJumping)
        {
            // The recoil effect gets true unless the hero is rooted.
            heroVisual.EffectRecoilCoroutine = StartCoroutine(heroVisual.EffectRecoil(!heroCondition.StateManager.IsActive(StateData.Type.Root), lastBallVelocity, confirmDelay));
        }

        StartCoroutine(heroVisual.HeroReception(confirmDelay));
        ballController.ReceivedVisualBall(heroVisual.hands.transform, confirmDelay);
        // Actions stacked while waiting are applied last, after the visuals are scheduled.
        heroController.ApplyStackActions();

    }

    #region Launchs

    /// <summary>
    /// Control if the hero can launch the ball
    /// </summary>
    /// <param name="launchData">Data of the launch </param>
    /// <returns></returns>
    public bool CheckLaunch(HeroLaunchData launchData)
    {
        // Needs the ball and no launch in progress; while a skill runs, only launches marked
        // isSkill get through.
        if (HaveBall() && !IsLauching())
        {
            if ((!IsSkilling() || launchData.isSkill))
            {
                // && binds tighter than ||, so this reads as not rooted, or an automatic normal
                // launch; only data whose exact type is HeroNormalLaunchData qualifies.
                if(!heroCondition.StateManager.IsActive(StateData.Type.Root) || launchData.GetType() == typeof(HeroNormalLaunchData) && ((HeroNormalLaunchData)launchData).automatic)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Base heroes never allow a single pass; subclasses may override.
    /// </summary>
    public virtual bool CheckSinglePass()
    {
        return false;
    }

    /// <summary>
    /// Prepare the launch in online mode, confirm it after
    /// </summary>
    /// <param name="launchData">Data of the launch</param>
    public void PrepareLaunch(HeroLaunchData launchData)
    {
        // InitLaunch runs first, marking ball and hero as launching and pausing possession, then
        // the data is filled and handed to heroCondition.
        InitLaunch();
        LoadLaunchData(launchData);
        heroCondition.PrepareLaunch(launchData);
    }

    /// <summary>
    /// Confirm the launch in online mode
    /// </summary>
    /// <param name="launchData">Data of the launch</param>
    public void ConfirmLaunch(HeroLaunchData launchData)
    {
        // Runs InitLaunch again on the confirming side; ContinueLaunch does the pass bookkeeping
        // and sound before heroCondition confirms.
        InitLaunch();
        ContinueLaunch(launchData);
        heroCondition.ConfirmLaunch(launchData);
    }

    /// <summary>
    /// Add the special alteredvalues of the hero launch
    /// </summary>
    /// <param name="launchData">Data of the launch</param>
    private void LoadLaunchData(HeroLaunchData launchData)
    {
        // Player and ball id are stamped on every launch, pass or not.
        launchData.player = playerNumber;
        launchData.idBall = ballController.idBall;

        // Passes use fixed speed and damage and lose all modificators; speed is only set for
        // normal and parabolic pass data, so a pass of any other type keeps the speed it arrived
        // with.
        if (launchData.isPass)
        {
            launchData.type = HeroLaunchData.LaunchType.pass;
            launchData.team = team;
            // Type checks compare GetType() exactly, so a subclass of these data types matches
            // none of the branches.
            if (launchData.GetType() == typeof(HeroNormalLaunchData))
            {
                launchData.correctLaunchHeight = gameSettings.HeroSettings.normalLaunchHeight;
                launchData.speed = passSpeed;
            }
            else if (launchData.GetType() == typeof(HeroParabolicLaunchData))
            {
                launchData.correctLaunchHeight = gameSettings.HeroSettings.parabolicLaunchHeight;
                launchData.speed = parabolicPassSpeed;
            }
            launchData.damage = passDamage;
            launchData.ClearModificators();

        }
        else
        {
            // Non-pass launches take the attribute-derived speed and damage for their type; an
            // unmatched type leaves both at 0.
            launchData.team = team;
            float speed = 0;
            float damage = 0;
            if (launchData.GetType() == typeof(HeroNormalLaunchData))
            {
                launchData.correctLaunchHeight = gameSettings.HeroSettings.normalLaunchHeight;
                speed = finalBallSpeed;
                damage = normalLaunchDamage;
            }
            else if (launchData.GetType() == typeof(HeroEffectLaunchData))
            {
                launchData.correctLaunchHeight = gameSettings.HeroSettings.normalLaunchHeight;
                if (((HeroEffectLaunchData)launchData).isClosedEffect)
                {
                    speed = closedEffectSpeed;

                }
                else
                {
                    speed = openEffectSpeed;
                }

                damage = effectLaunchDamage;

            }
            else if (launchData.GetType() == typeof(HeroParabolicLaunchData))
            {
                launchData.correctLaunchHeight = gameSettings.HeroSettings.parabolicLaunchHeight;
                speed = finalParabolicSpeed;
                damage = parabolicLaunchDamage;

            }

            // Speed and damage are both scaled by match.GetPossesionCoef; speed 20 with
            // coefficient 1.1 becomes 22.
            launchData.speed = CalculatePossesionCoef(speed, launchData.isSkill);
            launchData.damage = CalculatePossesionCoef(damage, launchData.isSkill);

            launchData.basicCriticProbability = criticProbability;

            // The streak is only computed here when offline and when the data does not carry one
            // yet.
            if (!gameSettings.GameNetworkSettings.onlineMode && launchData.currentStreak == 0)
            {
                launchData.CalcNewStreak(ballController.GetCurrentStreak(), gameSettings.BallSettings.maxStreakSpeed);
            }
        }

        // Only hero launches record whether the hero was jumping.
        if (launchData.isLaunchHero)
        {
            launchData.isJumping = heroMovement.IsJumping();
        }


        //Invocar Eventos
        if (OnHeroInitLaunch != null && launchData.CanBeModified())
        {
            OnHeroInitLaunch.Invoke(launchData);
        }

    }

    /// <summary>
    /// Continue the launch throw the controllers
    /// </summary>
    /// <param name="launchData">Data of the launch</param>
    public void ContinueLaunch(HeroLaunchData launchData)
    {
        // A pass records the passer and the passing team on the match, then its own team is set to
        // 0 and the match takes the pass count from the data.
        if (launchData.isPass)
        {
            match.AddPlayerPass(launchData.player);
            match.lastTeamPass = team;
            launchData.team = 0;
            match.currentCountPass = launchData.currentCountPass;

        }

        // The test launcher receives the base values and the streak bonuses, and critic
        // probability is reported as 0.
        if (testLauncherController != null)
        {
            testLauncherController.NewLaunch((int)launchData.type, launchData.direction);
            testLauncherController.SetBaseSpeedDamage(launchData.speed, launchData.damage);
            testLauncherController.SetSpeedStreak(launchData.speed, launchData.GetCurrentStreakSpeedBonification(gameSettings.BallSettings.streakSpeedBonificacion));
            testLauncherController.SetDamageStreak(launchData.damage, ballController.GetCurrentStreakDamageBonification());
            testLauncherController.SetCriticProbability(0);

        }

        if (launchData.isLaunchHero)
        {

            if (launchData.playSound && soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.LaunchVoice, myTransform.position, GetCharacterName(), String.Empty);
            }
        }


    }

    /// <summary>
    /// Finish the launch, invokes the event to finish it
    /// </summary>
    public void FinishLaunch()
    {
        //Invocar Eventos
        if (OnHeroFinishLaunch != null)
        {
            // Only raises the event; launching stays set until FinishLaunch(type).
            OnHeroFinishLaunch.Invoke();
        }
    }


    #endregion Launchs

    // --- Private Methods --- //

    /// <summary>
    /// Reset the players position and stop it. Used after goals.
    /// </summary>
    public void ResetPlayer()
    {
        // Used after goals: receding, the recoil effect and launching are cleared and movement is
        // unlocked before possession is handled.
        heroMovement.receding = false;
        heroVisual.CancelEffectRecoil();
        launching = false;

        heroMovement.UnblockMove();

        // HaveBall() is virtual, so the raw flag is checked again to make sure possession ends up
        // cleared.
        if (HaveBall())
        {
            BreakLaunch();
        }

        if (haveBall)
        {
            SetHaveBall(false);
        }

        StartCoroutine(heroVisual.ResetPlayer());

        // Skill time expansion and the reset message happen on one machine only: offline, or where
        // this hero is local.
        if (!gameSettings.GameNetworkSettings.onlineMode || heroNetwork.isLocalPlayer)
        {
            Skills.ExpandTime();
            if (gameSettings.GameNetworkSettings.onlineMode)
                heroNetwork.SendResetPlayer();

        }


    }

    /// <summary>
    /// Change the have ball status of the hero
    /// </summary>
    /// <param name="haveBall"></param>
    public void SetHaveBall(bool haveBall)
    {
        // Every possession change ends the launch effect; on the local hero the controller's
        // directions are also reset for holding or not holding.
        this.haveBall = haveBall;
        heroVisual.FinishLaunchEffect();

        if (heroNetwork.isLocalPlayer)
        {
            heroController.resetDirections(haveBall);
        }

    }

    /// <summary>
    /// Change the player number for one determinated
    /// </summary>
    /// <param name="number">Number of the player</param>
    private void SetPlayerNumber(int number)
    {
        playerNumber = number;
    }

    /// <summary>
    /// Change the name of the character game object
    /// </summary>
    /// <param name="name">Name of the character</param>
    private void SetCharacterName(string name)
    {
        // Renames the GameObject; Initialize uses it for remote heroes.
        this.name = name;
    }

    /// <summary>
    /// Establish the state is skilling 
    /// </summary>
    /// <param name="type">Type of the skill activated</param>
    public void Skilling(SkillData.SkillType type)
    {
        // Any type other than Disabled makes IsSkilling true.
        skilling = type;
    }

    /// <summary>
    /// Establish the state is not skilling
    /// </summary>
    public void SkillingOff()
    {
        // Disabled is the value that means no skill; InitState also sets it.
        skilling = SkillData.SkillType.Disabled;
    }

    /// <summary>
    /// Control if the character is skilling or not
    /// </summary>
    /// <returns></returns>
    public bool IsSkilling()
    {
        if (skilling == SkillData.SkillType.Disabled)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Leave the block position
    /// </summary>
    public void UnBlockPosition()
    {
        // Only clears the flag; HeroMovement is not told here.
        blockPosition = false;
    }

    #region Charge/Consume player

    /// <summary>
    /// Recharge a percent of the max energy, returns the amount really charged
    /// </summary>
    /// <param name="percent">Percent of the amount</param>
    public float ChargeEnergy(float percent)
    {
        // percent is of maxEnergy, and the return is what was actually added. Example: max 100,
        // current 90 and percent 20 add 20 to reach 110, so 10 is taken back and 10 is returned.
        float chargedEnergy = maxEnergy * percent / 100;

        currentEnergy += chargedEnergy;

        if (currentEnergy > maxEnergy)
        {
            chargedEnergy -= currentEnergy - maxEnergy;
            currentEnergy = maxEnergy;
        }

        return chargedEnergy;
    }

    /// <summary>
    /// Recharge a percent of the max stamina, returns the amount really charged
    /// </summary>
    /// <param name="percent">Percent of the amount</param>
    public float ChargeStamina(float percent)
    {
        // Same shape as ChargeEnergy, on maxStamina; InitState and GodBlessing rely on the clamp
        // to stay within the maximum.
        float chargedStamina = maxStamina * (percent / 100);

        currentStamina += chargedStamina;

        if (currentStamina > maxStamina)
        {
            chargedStamina -= currentStamina - maxStamina;
            currentStamina = maxStamina;
        }

        return chargedStamina;
    }

    /// <summary>
    /// Update the energy of the hero when it have consumed in intellect
    /// </summary>
    /// <param name="percent">Procent of the amount</param>
    public void ConsumeEnergy(float percent)
    {
        // Rearms the full-energy sound and marks that energy has been spent; the cost is percent
        // of maxEnergy, and energy never drops below 0.
        maxEnergySound = false;
        float consumptionEnergy = maxEnergy * percent / 100;

        currentEnergy -= consumptionEnergy;

        if (currentEnergy < 0)
        {
            currentEnergy = 0;
        }

        isEnergyConsumedOnce = true;
    }

    /// <summary>
    /// Update the stamina of the hero when it have consumed in endurance
    /// </summary>
    /// <param name="percent">Percent of the amount</param>
    public void ConsumeStamina(float percent)
    {
        // Takes percent of maxStamina, floored at 0; with maxStamina 150, percent 10 removes 15.
        float consumptionStamina = maxStamina * (percent / 100);

        currentStamina -= consumptionStamina;

        if (currentStamina < 0)
        {
            currentStamina = 0;
        }

    }

    #endregion Charge/Consume player

    #region CALC

    /// <summary>
    /// Initial save and control of the launch
    /// </summary>
    /// <param name="isPass">If the launch is a pass</param>
    protected void InitLaunch(bool isPass = false)
    {
        // Marks ball and hero as launching; possession time is paused unless isPass is true, and
        // PrepareLaunch and ConfirmLaunch use the default false.
        ballController.SetLaunching(true);
        launching = true;
        if (!isPass)
        {
            match.PausePossesion();
        }

    }

    /// <summary>
    /// Rederives every stat from attributes, settings, state coefficients and
    /// staminaConsumptReduction; InitState, ChangeAttributes and ModifyStaminaConsumption call it,
    /// and it needs gameSettings and heroCondition to be set.
    /// </summary>
    public void InitParameters()
    {
        //Integración de los bonus logos y estados en atributos
        this.strength = this.baseStrength + this.strengthBonus;
        this.agility = this.baseAgility + this.agilityBonus;
        this.intellect = this.baseIntellect + this.intellectBonus;
        this.endurance = this.baseEndurance + this.enduranceBonus;
        // The bounds are refreshed after the sums above, so these sums are not clamped by the new
        // bounds; ChangeAttributes clamps with the values stored here.
        this.minAttribute = gameSettings.HeroSettings.minAttribute;
        this.maxAttribute = gameSettings.HeroSettings.maxAttribute;

        // blessingReduction is subtracted on each run, so a change to it takes effect at the next
        // InitParameters.
        blessingCooldown = gameSettings.HeroSettings.blessingCooldown - blessingReduction;

        blessingRecharge = gameSettings.HeroSettings.blessingRecharge;
        //_____________________________________________________________________________________________________
        finalBallSpeed = gameSettings.HeroSettings.NormalLaunchSpeedBase(gameSettings.GameNetworkSettings.singleMode) + ((strength / 100f) * gameSettings.HeroSettings.BallSpeedCoef(gameSettings.GameNetworkSettings.singleMode));
        normalLaunchDamage = gameSettings.HeroSettings.normalDamageBase + ((strength / 100f) * gameSettings.HeroSettings.normalDamageCoef);
        openEffectSpeed = gameSettings.HeroSettings.EffectOpenSpeedBase(gameSettings.GameNetworkSettings.singleMode) + ((strength / 100f) * gameSettings.HeroSettings.EffectOpenSpeedCoef(gameSettings.GameNetworkSettings.singleMode));
        closedEffectSpeed = gameSettings.HeroSettings.EffectClosedSpeedBase(gameSettings.GameNetworkSettings.singleMode) + ((intellect / 100f) * gameSettings.HeroSettings.EffectClosedSpeedCoef(gameSettings.GameNetworkSettings.singleMode));
        effectLaunchDamage = gameSettings.HeroSettings.effectDamageBase + ((strength / 100f) * gameSettings.HeroSettings.effectDamageCoef);
        finalParabolicSpeed = gameSettings.HeroSettings.ParabolicSpeedBase(gameSettings.GameNetworkSettings.singleMode) + ((intellect / 100f) * gameSettings.HeroSettings.ParabolicSpeedCoef(gameSettings.GameNetworkSettings.singleMode));
        parabolicLaunchDamage = gameSettings.HeroSettings.parabolicDamageBase + ((intellect / 100f) * gameSettings.HeroSettings.ParabolicDamageCoef);
        // Stamina regeneration is refreshed here, energy regeneration further down, after the
        // attributes are summed.
        CalculateStaminaRegeneration();
        //_____________________________________________________________________________________________________
        finalRecoilCoef = 1 / (gameSettings.HeroSettings.RecoilCoef(gameSettings.GameNetworkSettings.singleMode) * (endurance / 100f));

        // Tenacity divides recoil again by 1 plus its summed coefficient, so 0.5 with Tenacity
        // 0.25 becomes 0.4.
        if (heroCondition.StateManager.IsActive(StateData.Type.Tenacity))
        {
            finalRecoilCoef = finalRecoilCoef /(1 + heroCondition.StateManager.GetSumStates(StateData.Type.Tenacity).coef);
        }

        // Clamping between 0 and the value itself only replaces a negative value with 0.
        finalRecoilCoef = Mathf.Clamp(finalRecoilCoef, 0, finalRecoilCoef);
        recoilReductionBlockPosition = gameSettings.HeroSettings.recoilReductionBlockPosition;
        // Reception cost per m/s falls with endurance: endurance 200, consumptionReception 2 and
        // no reduction give (100 / 200) * 2 = 1 percent per m/s.
        staminaConsumptionReceptionCoef = ((100f / endurance) * gameSettings.HeroSettings.consumptionReception) * (1 - staminaConsumptReduction);
        // For dash, jump and block, (1 - staminaConsumptReduction) scales only the endurance
        // discount, not the base cost: base 20, endurance 150 and coefficient 10 give 20 - 15 = 5
        // with no reduction and 20 - 7.5 = 12.5 with a reduction of 0.5.
        staminaConsumptionDash = gameSettings.HeroSettings.consumptionDash - ((endurance / 100f) * gameSettings.HeroSettings.consumptionReductionDash) * (1 - staminaConsumptReduction);
        staminaConsumptionJump = gameSettings.HeroSettings.consumptionJump - ((endurance / 100f) * gameSettings.HeroSettings.consumptionReductionJump) * (1 - staminaConsumptReduction);
        staminaConsumptionBlock = gameSettings.HeroSettings.consumptionBlock - ((endurance / 100f) * gameSettings.HeroSettings.consumptionReductionBlock) * (1 - staminaConsumptReduction);
        blockDuration = gameSettings.HeroSettings.blockDuration;
        blockCooldown = gameSettings.HeroSettings.blockCooldown;
        //_____________________________________________________________________________________________________
        finalSpeedMovement = (gameSettings.HeroSettings.movementSpeedBase + Mathf.Pow((agility / 100f), 2) * gameSettings.HeroSettings.movementSpeedCoef) / 2.5f;
        finalSpeedRotation = gameSettings.HeroSettings.speedRotationCoef; //Todos los personajes tienen el mismo valor por ahora
        // Agility 150 with criticCoef 0.2 gives 1.5 * 0.2 = 0.3.
        criticProbability = (agility / 100f) * gameSettings.HeroSettings.criticCoef;
        finalDashSpeed = gameSettings.HeroSettings.dashSpeed; //Todos los personajes tienen el mismo valor por ahora
        //_____________________________________________________________________________________________________
        CalculateEnergyRegeneration();
        energyRecoveryReceptionCoef = gameSettings.HeroSettings.EnergyRecoveryReceptionCoef(gameSettings.GameNetworkSettings.singleMode);
        // Intellect 150 with power 2 and coefficient 0.08 gives 2.25 * 0.08 = 0.18.
        intelectComboIncrement = Mathf.Pow((intellect / 100f), gameSettings.HeroSettings.comboIncrementPow) * gameSettings.HeroSettings.comboIncrementCoef;


        //_____________________________________________________________________________________________________FUERZA

        passSpeed = gameSettings.HeroSettings.passSpeed;
        // Pass values come straight from settings, with no attribute term.
        parabolicPassSpeed = gameSettings.HeroSettings.passParabolicSpeed;
        passDamage = gameSettings.HeroSettings.passDamage;
        //_____________________________________________________________________________________________________

    }

    /// <summary>
    /// Public so regeneration can be refreshed when states change; a StaminaRegMod total of -0.5
    /// halves regenerationCoef, and a total at or below -1 gives 0.
    /// </summary>
    public void CalculateStaminaRegeneration()
    {
        finalStaminaRgeneration = gameSettings.HeroSettings.regenerationCoef * (1 + heroCondition.StateManager.GetTotalStateCoef(StateData.Type.StaminaRegMod));

        if (finalStaminaRgeneration < 0)
        {
            finalStaminaRgeneration = 0;
        }
    }

    /// <summary>
    /// Example: base 5, intellect 80 and coefficient 10 give 5 - 0.2 * 10 = 3 per second, which is
    /// then scaled by 1 plus the EnergyRegMod total and floored at 0.
    /// </summary>
    public void CalculateEnergyRegeneration()
    {
        finalEnergyRegeneration = (gameSettings.HeroSettings.energyRecoveryBase + (intellect - 100f) / 100f * gameSettings.HeroSettings.energyRecoveryCoef) * (1 + heroCondition.StateManager.GetTotalStateCoef(StateData.Type.EnergyRegMod));

        if (finalEnergyRegeneration < 0)
        {
            finalEnergyRegeneration = 0;
        }
    }

    /// <summary>
    /// Calculate the time to the hero reach an objetive
    /// </summary>
    /// <param name="point">point objetive</param>
    /// <returns></returns>
    public float TimeToReachPoint(Vector3 point)
    {
        // Straight-line X/Z distance divided by the unmodified finalSpeedMovement; 10 m at 5 m/s
        // gives 2 s, ignoring slows and obstacles.
        Vector3 myPosition = myTransform.position;

        Vector2 myPosition2 = new Vector2(myPosition.x, myTransform.position.z);
        Vector2 point2 = new Vector2(point.x, point.z);
        float dist = (myPosition2 - point2).magnitude;

        float movementSpeed = GetFinalSpeedMovement();

        float time = dist / movementSpeed;

        return time;
    }

    /// <summary>
    /// Collider to detect the entrance of a ball 
    /// </summary>
    /// <param name="other">Collider of the object who are enter</param>
    private void OnTriggerStay(Collider other)
    {
        // Only the machine that owns this hero detects catches.
        if (!heroNetwork.isLocalPlayer)
        { return; }

        // The ball is accepted by its tag or by its layer.
        if (other.tag != "Ball" && other.gameObject.layer != LayerMask.NameToLayer("Ball"))
        { return; }

        BallController newBallController = other.GetComponent<BallController>();
        

        // Fake balls never reach CheckBallImpact.
        if(!newBallController.ballCondition.skillNatureParameters.fake)
        {
            CheckBallImpact(newBallController);
        }

    }


    /// <summary>
    /// Returns true only when the contact becomes a BallReception. The outer gate needs the hero
    /// and ball on the right side (CheckBodyActivation), the match's catch rules, no pending
    /// reception and no Felled state.
    /// </summary>
    public bool CheckBallImpact(BallController newBallController, bool needConfirm = true)
    {
        if (CheckBodyActivation(newBallController.transform.position) && match.CheckCaughtBallRules(myTransform, team) && !waitingActionConfirm && !heroCondition.StateManager.IsActive(StateData.Type.Felled))
        {
            // The stored ballController switches to this ball before the later checks, even when
            // no reception follows.
            ballController = newBallController;


            // The thrower's own ball and a ball still being launched are ignored.
            if (ballController.GetLastPlayer() != playerNumber && !ballController.GetLaunching())
            {
                // A throw from a teammate is ignored. The ball counts only if it came from the
                // other team, has last player -2, or is a pass.
                if (ballController.GetLastTeam() != team || ballController.GetLastPlayer() == -2 || ballController.GetState() == ModifierData.BallState.Pass)
                {
                    // Stun, slow and frost are applied unless the hero blocks, and an unblockable
                    // ball applies them through a block; stun is skipped if the hero is already
                    // stunned.
                    if (ballController.ballCondition.IsStun() && !heroCondition.StateManager.IsActive(StateData.Type.Stun))
                    {
                        if (!IsBlocking() || ballController.ballCondition.IsUnblockable())
                        {
							heroCondition.StateManager.EnableStun(false, true, 0, true);
                        }
                    }

                    if (ballController.ballCondition.IsSlow())
                    {
                        if (!IsBlocking() || ballController.ballCondition.IsUnblockable())
                        {
                            ballController.ballCondition.ApplySlowHero(heroCondition);
                        }
                    }

                    if (ballController.ballCondition.IsFrosted())
                    {
                        if (!IsBlocking() || ballController.ballCondition.IsUnblockable())
                        {
                            ballController.ballCondition.ApplyFrostHero(heroCondition);
                        }
                    }

                    // An unstoppable ball fells a hero that is weak or stunned, before the
                    // reception decision below.
                    if (ballController.ballCondition.IsUnstoppable() && heroCondition.StateManager.IsActive(StateData.Type.Weak))
                    {

                        Felled(ballController.myRigidbody.velocity, ballController.ballCondition.transform.position);

                    }

                    if (ballController.ballCondition.IsUnstoppable() && heroCondition.StateManager.IsActive(StateData.Type.Stun))
                    {

                        Felled(ballController.myRigidbody.velocity, ballController.ballCondition.transform.position);

                    }

                    // A ball in Hero state is never received; otherwise a skilling hero receives
                    // only when needConfirm is false.
                    if (ballController.ballBaseParameters.ballState != ModifierData.BallState.Hero)
                    {

                        if (!IsSkilling() || !needConfirm)
                        {
                            if (!heroCondition.StateManager.IsActive(StateData.Type.Felled) && !heroCondition.StateManager.IsActive(StateData.Type.Fear) && !heroCondition.StateManager.IsActive(StateData.Type.Stun))
                            {
                                // A piercing ball is received only by a blocking hero.
                                if (!ballController.ballCondition.IsPierce() || IsBlocking())
                                {
                                    BallReception(needConfirm);
                                    return true;
                                }
                            }

                        }
                    }

                }
            }
        }

        return false;
    }

    /// <summary>
    /// Switches the stored ball without touching possession or position.
    /// </summary>
    public void AssignRealBall(BallController ballController)
    {
        this.ballController = ballController;
    }

    /// <summary>
    /// Moves the ball to the hero, parents its visual to the hands and gives the hero possession
    /// without a reception, so no recoil, energy or confirmation is involved.
    /// </summary>
    public void AssignNewFakeBall(BallController ballController)
    {
        this.ballController = ballController;
        this.ballController.myTransform.position = this.myTransform.position;

        BallVisual ballVisual = ballController.ballVisual;
        ballVisual.myTransform.position = this.heroVisual.hands.transform.position;
        ballVisual.myTransform.SetParent(this.heroVisual.hands.transform);

        SetHaveBall(true);
    }

    /// <summary>
    /// Lets other code push a collider through OnTriggerStay; the return is always true and says
    /// nothing about whether a catch happened.
    /// </summary>
    public bool CustomOnTriggerStay(Collider other)
    {
        OnTriggerStay(other);
        return true;
    }

    #endregion CALC

    #region checkboolCondition

    /// <summary>
    /// A block needs no ball, skill or launch, no block, receding or jump in progress, stamina for
    /// the block, none of Root, Stun, Felled or Fear, and the cooldown passed; with blockTime -10
    /// and a 2 s cooldown, a block is allowed at once.
    /// </summary>
    public virtual bool CheckBlock()
    {
        return !HaveBall() && !IsSkilling() && !IsLauching() && !blockPosition && !heroMovement.IsReceding() && CheckStamina(staminaConsumptionBlock) && 
               !heroMovement.IsJumping() && !heroCondition.StateManager.IsActive(StateData.Type.Root) && !heroCondition.StateManager.IsActive(StateData.Type.Stun) && 
               !heroCondition.StateManager.IsActive(StateData.Type.Felled) && !heroCondition.StateManager.IsActive(StateData.Type.Fear) && Time.time > (blockTime + blockCooldown);
    }

    /// <summary>
    /// Unlike CheckBlock, this also needs heroMovement.IsFree(), does not look at blockPosition and
    /// has no cooldown.
    /// </summary>
    public virtual bool CheckDash()
    {
        return !HaveBall() && !IsLauching() && !heroMovement.IsReceding() && !IsSkilling() && heroMovement.IsFree() && CheckStamina(staminaConsumptionDash) && !heroMovement.IsJumping()
                && !heroCondition.StateManager.IsActive(StateData.Type.Root) && !heroCondition.StateManager.IsActive(StateData.Type.Stun) && !heroCondition.StateManager.IsActive(StateData.Type.Felled) 
               && !heroCondition.StateManager.IsActive(StateData.Type.Fear);
    }

    /// <summary>
    /// Needs a blessing left and the cooldown since blessingTime passed; because InitState sets
    /// blessingTime, the first one comes a full cooldown after it.
    /// </summary>
    public virtual bool CheckGodBlessing()
    {
        return !HaveBall() && !IsLauching() && blessings > 0 && Time.time > (blessingTime + blessingCooldown) && !IsSkilling()
                && !heroCondition.StateManager.IsActive(StateData.Type.Stun) && !heroCondition.StateManager.IsActive(StateData.Type.Felled) 
                && !heroCondition.StateManager.IsActive(StateData.Type.Fear) && !heroCondition.StateManager.IsActive(StateData.Type.Root);
                
    }

    /// <summary>
    /// No stamina check here; Jump() only spends stamina once HeroMovement reports the jump
    /// succeeded.
    /// </summary>
    public bool CheckJump()
    {
        return !HaveBall() && !heroMovement.IsDashing() && !IsLauching() && !heroMovement.IsJumping() && !heroMovement.IsReceding() && !IsSkilling() && !blockPosition && heroMovement.IsFree()
                        && !heroCondition.StateManager.IsActive(StateData.Type.Root) && !heroCondition.StateManager.IsActive(StateData.Type.Stun) && !heroCondition.StateManager.IsActive(StateData.Type.Fear) 
                        && !heroCondition.StateManager.IsActive(StateData.Type.Felled);
    }

    #endregion checkboolCondition

    #region CHECK
    /// <summary>
    /// Needs energy at least energyConsutpmtion in absolute units, no skill, launch, dash or
    /// receding, and none of Felled, Stun, Root, Silence or Fear.
    /// </summary>
    public bool CanSkill(float energyConsutpmtion, bool canSkillJumping = false)
    {
        if (!IsSkilling() && !IsLauching() && !heroMovement.IsDashing())
        {
            // canSkillJumping lets a skill start in mid-jump.
            if (!heroMovement.IsJumping() || canSkillJumping)
            {
                if (!heroMovement.IsReceding() && CheckEnergy(energyConsutpmtion))
                {
                    // While holding the ball only one skill launch is allowed per possession;
                    // HeroReception clears launchSkillInCurrentPosesion at each new possession.
                    if (!HaveBall() || !launchSkillInCurrentPosesion)
                    {
                        if (!heroCondition.StateManager.IsActive(StateData.Type.Felled) && !heroCondition.StateManager.IsActive(StateData.Type.Stun) &&
                            !heroCondition.StateManager.IsActive(StateData.Type.Root) && !heroCondition.StateManager.IsActive(StateData.Type.Silence) &&
                            !heroCondition.StateManager.IsActive(StateData.Type.Fear))
                        {
                            return true;
                        }

                    }

                }

            }

        }

        return false;
    }

    /// <summary>
    /// Converts time into fixed steps and asks HeroMovement whether recoil is predicted one step
    /// earlier; 0.1 s at 0.02 s steps is 5, checked at 4. Returns false when recoil is predicted.
    /// </summary>
    public bool CheckSkillRecoil(float time)
    {
        int delayTimeSkill = Mathf.RoundToInt(time / Time.fixedDeltaTime);
        if (heroMovement.PredictRecoil(GetTeam(), delayTimeSkill -1))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Base version returns the raw flag; subclasses may override it.
    /// </summary>
    public virtual bool HaveBall(bool globalPossesion = true)
    {
        return haveBall;
    }

    public bool IsBlocking()
    {
        return blockPosition;
    }

    public bool IsLauching()
    {
        return launching;
    }

    /// <summary>
    /// Uses &gt;=, so exactly enough energy passes.
    /// </summary>
    protected bool CheckEnergy(float amount)
    {
        if (currentEnergy >= amount)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The amount is compared with currentStamina as is, while ConsumeStamina treats the same
    /// figures as percentages of maxStamina; the two agree when maxStamina is 100.
    /// </summary>
    protected bool CheckStamina(float amount)
    {
        if (currentStamina >= amount)
        {
            return true;
        }
        else
        {
            // The low-stamina voice plays at most once per component and only for heroes not
            // controlled by a human; isPlayingLowStaminaSentence is never cleared.
            if (!isPlayingLowStaminaSentence)
            {
                this.isPlayingLowStaminaSentence = true;
                
                if (this.heroController.ControllingEntity != HeroController.EntityTypes.Human && this.soundManager != null)
                {
                    this.soundManager.PlayOneShotSound(SoundManager.SoundType.StaminaLow, myTransform.position, GetCharacterName(), String.Empty);
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Team 1 must stand at or beyond its goal's x toward +x with the ball at x &lt;= 0; any other
    /// team mirrors this with the ball at x &gt;= 0. For team 1 with the goal at -20, a hero at -15
    /// passes with the ball at -3 and fails with it at 2.
    /// </summary>
    public bool CheckBodyActivation(Vector3 ballPosition)
    {
        if (team == 1)
        {
            if (myTransform.position.x < goalPosition.x || ballPosition.x > 0)
            {
                return false;
            }
        }
        else
        {
            if (myTransform.position.x > goalPosition.x || ballPosition.x < 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Compares the ratio of hero x to goal x: goal at -20 and hero at -5 give 0.25, true for
    /// distance 0.3; teams other than 1 and 2 get false.
    /// </summary>
    public bool DistanceToGoal(float distance)
    {
        switch (team)
        {
            case 1:
                return (myTransform.position.x / match.goal1.myTransform.position.x < distance);

            case 2:
                return (myTransform.position.x / match.goal2.myTransform.position.x < distance);

        }

        return false;
    }

    public bool IsSkillActive(SkillData.SkillType skillType)
    {
        return Skills.IsActiveSkill(skillType);
    }

    /// <summary>
    /// Multiplies by match.GetPossesionCoef; LoadLaunchData uses it for both speed and damage.
    /// </summary>
    public float CalculatePossesionCoef(float param, bool isSkill)
    {
        return param * match.GetPossesionCoef(isSkill);
    }

    #endregion CHECK


    #region Getter Setter
    public BallController GetBallController()
    {
        return this.ballController;
    }

    /// <summary>
    /// get the amount of the current energy
    /// </summary>
    public float GetCurrentEnergy()
    {
        return currentEnergy;
    }

    /// <summary>
    /// Get the amount of the current stamina
    /// </summary>
    public float GetCurrentStamina()
    {
        return currentStamina;
    }

    /// <summary>
    /// Set the amount of the current energy
    /// </summary>
    public void SetCurrentEnergy(float newEnergy)
    {
        currentEnergy = newEnergy;
    }

    /// <summary>
    /// Set the amount of the current stamina
    /// </summary>
    public void SetCurrentStamina(float newStamina)
    {
        currentStamina = newStamina;
    }

    /// <summary>
    /// Get the amount of the final recoil coefficient
    /// </summary>
    public float GetFinalRecoilCoef()
    {
        return finalRecoilCoef;
    }

    /// <summary>
    /// Get the amount of the final speed movement
    /// </summary>
    public float GetFinalSpeedMovement()
    {
        return finalSpeedMovement;
    }

    /// <summary>
    /// Get the last direction of the player
    /// </summary>
    /// <returns></returns>
    public Vector2 GetLastDirection()
    {
        return lastDirection;
    }

    /// <summary>
    /// Get the player number
    /// </summary>
    public int GetPlayerNumber()
    {
        return playerNumber;
    }

    public Vector2 GetSecondaryLastDirection()
    {
        return secondarylastDirection;
    }

    /// <summary>
    /// Get the player team
    /// </summary>
    /// <returns></returns>
    public int GetTeam()
    {
        return team;
    }

    /// <summary>
    /// Any team other than 1 gets 1 back.
    /// </summary>
    public int GetEnemyTeam()
    {
        if (team == 1)
            return 2;
        else
            return 1;
    }

    /// <summary>
    /// get the position reference for calcul something
    /// </summary>
    /// <returns></returns>
    public virtual Vector3 GetPositionReference()
    {
        return myTransform.position;
    }

    /// <summary>
    /// When movement is allowed, applies the condition speed modifiers, reports their ratio in
    /// speedCoef (base 5 slowed to 3 gives 0.6) and moves; otherwise direction is zeroed, speedCoef
    /// is left as it was and 0 is returned.
    /// </summary>
    public float NewMovement(ref Vector2 direction, ref float speedCoef)
    {
        if (!HaveBall() && !IsLauching() && !heroMovement.IsReceding() && !IsSkilling() && !heroCondition.StateManager.IsActive(StateData.Type.Root) && !heroCondition.StateManager.IsActive(StateData.Type.Felled) && !heroCondition.StateManager.IsActive(StateData.Type.Stun))
        {
            float finalSpeedMovementc = heroCondition.ApplySpeedCoefCondition(finalSpeedMovement, false);

            speedCoef = finalSpeedMovementc / finalSpeedMovement;

            heroMovement.NewMovement(ref direction, GetTeam(), finalSpeedMovementc);

            return finalSpeedMovementc;
        }
        else
        {
            direction = Vector2.zero;

            return 0;
        }
    }

    /// <summary>
    /// Same ratio as NewMovement, computed without moving the hero.
    /// </summary>
    public float GetFinalSpeed()
    {
        return heroCondition.ApplySpeedCoefCondition(finalSpeedMovement, false) / finalSpeedMovement;           
    }

    /// <summary>
    /// Change the direction of the player
    /// </summary>
    public void SetLastDirection(Vector2 direction)
    {
        lastDirection = direction;
    }

    public void SetSecondaryLastDirection(Vector2 direction)
    {
        secondarylastDirection = direction;
    }

    /// <summary>
    /// Gets the direction of its current location to the ball. X and Z axis only
    /// </summary>
    public Vector2 GetDirectionToBall()
    {
        // The vector is not normalized; its length is the X/Z distance to the current
        // ballController.
        Vector3 dir = ballController.myTransform.position - myTransform.position;
        return new Vector2(dir.x, dir.z);
    }

    /// <summary>
    /// Return the debug string of the hero
    /// </summary>
    /// <returns></returns>
    public virtual string GetStringData()
    {
        // Builds a rich-text debug string; the Master Client line appears for the local hero on
        // the master client, or for a remote hero when this machine is not master and the match
        // has exactly two players.
        string result = string.Empty;
        if (heroNetwork.isLocalPlayer && gameSettings.GameNetworkSettings.onlineMode && gameSettings.GameNetworkSettings.IsMasterClient())
        {
            result += "<color=red> Master Client </color>" + '\n';

        }
        else if (!heroNetwork.isLocalPlayer && !gameSettings.GameNetworkSettings.IsMasterClient() && match.GetAllPlayers().Length == 2)
        {
            result += "<color=red> Master Client </color>" + '\n';
        }
        result += " Player: <color=red> " + playerNumber + " </color>" + (heroNetwork.isLocalPlayer ? ", Local" : ", Remote") + '\n';

        if (lastDirection != Vector2.zero)
        {
            result += "Direction<color=green> " + lastDirection + " </color>" + '\n';

        }

        // Speed is the last movement speed HeroMovement recorded, with two decimals.
        result += "Speed: <color=green> " + heroMovement.lastMovSpeed.ToString("F2") + " </color>" + '\n';

        if (heroNetwork.isLocalPlayer && IsLauching())
        {
            result += "<color=green> Critical Probability: " + " </color>" + criticProbability + '\n';
        }

        if (heroCondition.StateManager.IsActive(StateData.Type.Frost))
        {
            result += "<color=blue> Frost Stacks: " + " </color>" + ((HeroStates.FrostController)heroCondition.StateManager.GetSpecific(StateData.Type.Frost)).GetFrostStacks()
               + "/" + ((HeroStates.FrostController)heroCondition.StateManager.GetSpecific(StateData.Type.Frost)).GetMaxFrostStacks()
               + '\n';
        }

        if (heroMovement.IsReceding())
        {
            result += "<color=green> Skilling </color>" + '\n';
        }

        if (heroMovement.IsDashing())
        {
            result += "<color=green> Dashing </color>" + '\n';
        }

        if (heroMovement.IsBlocking())
        {
            result += "<color=green> Blocking </color>" + '\n';
        }

        if (haveBall)
        {
            result += "<color=cyan> Have Ball </color>" + '\n';
        }

        if (launching)
        {
            result += "<color=cyan> Launching </color>" + '\n';
        }

        if (IsSkilling())
        {
            result += "<color=cyan> Skilling </color>" + '\n';
        }

        // Per-state lines are added only while some priority state exists.
        StateData priorityState = heroCondition.StateManager.GetPriorityState();

        if (priorityState != null)
        {
            if (heroCondition.StateManager.IsActive(StateData.Type.Slow))
            {
                DebugState(ref result, StateData.Type.Slow, priorityState);
            }

            if (heroCondition.StateManager.IsActive(StateData.Type.Modified))
            {
                DebugState(ref result, StateData.Type.Modified, priorityState);
            }
            if (heroCondition.StateManager.IsActive(StateData.Type.Fear))
            {
                DebugState(ref result, StateData.Type.Fear, priorityState);
            }
            if (heroCondition.StateManager.IsActive(StateData.Type.Felled))
            {
                DebugState(ref result, StateData.Type.Felled, priorityState);
            }
            if (heroCondition.StateManager.IsActive(StateData.Type.Stun))
            {
                DebugState(ref result, StateData.Type.Stun, priorityState);
            }


			if (heroCondition.StateManager.IsActive(StateData.Type.Accelerate))
			{
				DebugState(ref result, StateData.Type.Accelerate, priorityState);
			}

			if (heroCondition.StateManager.IsActive(StateData.Type.Drunk))
			{
				DebugState(ref result, StateData.Type.Drunk, priorityState);
			}

			if (heroCondition.StateManager.IsActive(StateData.Type.Root))
			{
				DebugState(ref result, StateData.Type.Root, priorityState);
			}

			if (heroCondition.StateManager.IsActive(StateData.Type.Silence))
			{
				DebugState(ref result, StateData.Type.Silence, priorityState);
			}

            if (heroCondition.StateManager.IsActive(StateData.Type.Weak))
			{
				DebugState(ref result, StateData.Type.Weak, priorityState);
			}
		}

        // Immunity lines are added whether or not any state is active.
        if (heroCondition.StateManager.IsInmune(StateData.Type.Slow))
		{
			result += "<color=red> Is Inmune Slow </color>" + '\n';
		}
		if (heroCondition.StateManager.IsInmune(StateData.Type.Root))
		{
			result += "<color=red> Is Inmune Root </color>" + '\n';
		}
		if (heroCondition.StateManager.IsInmune(StateData.Type.Modified))
		{
			result += "<color=red> Is Inmune Modified </color>" + '\n';
		}

		if (heroCondition.StateManager.IsInmune(StateData.Type.Drunk))
		{
			result += "<color=red> Is Inmune Drunk </color>" + '\n';
		}

		if (heroCondition.StateManager.IsInmune(StateData.Type.Accelerate))
		{
			result += "<color=red> Is Inmune Accelerate </color>" + '\n';
		}

		if (heroCondition.StateManager.IsInmune(StateData.Type.Stun))
		{
			result += "<color=red> Is Inmune Stun </color>" + '\n';
		}

		if (heroCondition.StateManager.IsInmune(StateData.Type.Fear))
		{
			result += "<color=red> Is Inmune Fear </color>" + '\n';
		}

		if (heroCondition.StateManager.IsInmune(StateData.Type.Untraceable))
		{
			result += "<color=magenta> Is Untraceable </color>" + '\n';
		}

        // One line per talent build flag that is set.
        if (talentManager != null)
        {
            if (talentManager.build1BasicOffensive)
            {
                result += "<color=white> Offensive Basic Build1 </color>" + '\n';
            }
		    if (talentManager.build2BasicOffensive)
            {
                result += "<color=white> Offensive Basic Build2 </color>" + '\n';
            }
            if (talentManager.build1BasicDefensive)
            {
                result += "<color=white> Defensive Basic Build1 </color>" + '\n';
            }
		    if (talentManager.build2BasicDefensive)
            {
                result += "<color=white> Defensive BasicBuild2 </color>" + '\n';
            }
			if (talentManager.build1UltimateOffensive)
            {
                result += "<color=white> Offensive Ultimate Build1 </color>" + '\n';
            }
		    if (talentManager.build2UltimateOffensive)
            {
                result += "<color=white> Offensive Ultimate Build2 </color>" + '\n';
            }
            if (talentManager.build1UltimateDefensive)
            {
                result += "<color=white> Defensive Ultimate Build1 </color>" + '\n';
            }
		    if (talentManager.build2UltimateDefensive)
            {
                result += "<color=white> Defensive Ultimate Build2 </color>" + '\n';
            }
			if (talentManager.build1Special)
            {
                result += "<color=white> Special Build1 </color>" + '\n';
            }
		    if (talentManager.build2Special)
            {
                result += "<color=white> Special Build2 </color>" + '\n';
            }
        }
        return result;

    }

    /// <summary>
    /// Appends one line for the summed state: green when it is the current priority state, magenta
    /// otherwise; Modified also prints coef2 to coef4.
    /// </summary>
    private void DebugState(ref string debug, StateData.Type state, StateData priorityState)
    {
        StateData stateData = heroCondition.StateManager.GetSumStates(state);

        if (stateData == null)
        {
            return;
        }

        if (priorityState == null || priorityState.type != stateData.type)
        {
            debug += "<color=magenta> ";
        }
        else
        {
            debug += "<color=green> ";
        }

        debug += stateData.type.ToString() + " </color>ID: " + stateData.id + " time: " + stateData.duration.ToString("f2") 
                                            + "/" + stateData.durationMax.ToString("f2");

		if(state == StateData.Type.Modified ){
			debug +=  "coef: " + stateData.coef + " coef2: " + stateData.coef2
                + " coef3: " + stateData.coef3
                + " coef4: " + stateData.coef4 + '\n';
		}else{
			debug +=  "coef: " + stateData.coef + '\n';
		}
    }


    #endregion Getter Setter

    #region Movements

    /// <summary>
    /// Execute the jump of the hero
    /// </summary>
    public void Jump()
    {
        // Stamina is spent only if HeroMovement reports the jump started.
        if (heroMovement.Jump())
        {
            ConsumeStamina(staminaConsumptionJump);
        }
    }

    /// <summary>
    /// Execute the block o the hero in a direction
    /// </summary>
    /// <param name="blockDirection">Direction of the block</param>
    public virtual void Block(Vector2 blockDirection)
    {
        // Unlike Jump and Dash, this spends stamina and starts the cooldown without asking
        // HeroMovement for success; CheckBlock holds the conditions for it.
        heroMovement.Block(blockDirection, finalSpeedMovement);
        blockPosition = true;
        blockTime = Time.time;
        ConsumeStamina(staminaConsumptionBlock);

        if (gameSettings.GameNetworkSettings.onlineMode && heroNetwork.isLocalPlayer)
        {
            // The delay sent is SyncClock's delay frames converted to seconds with the fixed step,
            // so 3 frames at 0.02 s give 0.06 s.
            heroNetwork.SendBlock(blockDirection, GetFinalSpeedMovement(), SyncClock.Instance.GetDelayFrames() * Time.fixedDeltaTime);
        }

        if (heroController != null)
        {
            heroController.doBlock = true;
        }

    }

    /// <summary>
    /// Execute the dash of the hero in their last direction
    /// </summary>
    /// <param name="consumeStamina">Optional, just use to override the stamina consume if it is true</param>
    public virtual void Dash(bool consumeStamina = true)
    {
        // Speed is finalDashSpeed through the condition modifiers; the start position is captured
        // before the dash so the network message carries it.
        float speed = heroCondition.ApplySpeedCoefCondition(finalDashSpeed, true);
        Vector3 myPosition = myTransform.position;

        // Confused reverses the stored lastDirection itself, so the reversal remains after the
        // dash.
        if (heroCondition.StateManager.IsActive(StateData.Type.Confused))
        {
            lastDirection = lastDirection * -1;
        }

        if (heroMovement.Dash(speed, lastDirection))
        {
            // With consumeStamina false the dash moves the hero but spends nothing, sends nothing
            // and does not flag the controller.
            if (consumeStamina)
            {
                ConsumeStamina(staminaConsumptionDash);
                if (gameSettings.GameNetworkSettings.onlineMode && heroNetwork.isLocalPlayer)
                {
                    heroNetwork.SendDash(SyncClock.Instance.GetDelayFrames() * Time.fixedDeltaTime, speed, heroMovement.dashDirection, myPosition);
                }

                if (heroController != null)
                {
                    heroController.doDash = true;
                }
            }
        }
    }

    /// <summary>
    /// Execute the godBlessing of the hero
    /// </summary>
    public virtual void GodBlessing()
    {
        // Restarts the cooldown and spends a blessing with no check here; CheckGodBlessing holds
        // the conditions.
        blessingTime = Time.time;
        blessings--;

        if (gameSettings.GameNetworkSettings.onlineMode && heroNetwork.isLocalPlayer)
        {
            heroNetwork.SendGodBlessing(SyncClock.Instance.GetDelayFrames() * Time.fixedDeltaTime);
        }
        if (heroController != null)
        {
            heroController.doGoodBlessing = true;
        }

        // blessingRecharge is a percentage for both pools; metrics receive the amounts actually
        // gained after capping.
        float staminaRcharged = ChargeStamina(blessingRecharge);
        float energyCharged = ChargeEnergy(blessingRecharge);

        if (metricsController != null)
        {
            metricsController.NewGodBlessing(playerNumber, staminaRcharged, energyCharged);
        }

    }

    public virtual void EndPossesion()
    {
        //Si esto en l aplicación no online sucede no quiere decir nada.
        //Si esto es cuando el master client está jugando si solo lanza lo siguiente hay delay o doble lanzamiento
        //Si esto es cuando el cliente está jugando solo debe estar si su máquina es la del cliente y no la master client
        if (!gameSettings.GameNetworkSettings.onlineMode || (gameSettings.GameNetworkSettings.onlineMode && heroNetwork.isLocalPlayer))
        {
            // The condition reduces to offline or local owner, so the forced launch runs on one
            // machine only.
            heroController.ForcedLaunch();
        }
    }

	#endregion Movements

    /// <summary>
    /// Starts the Special1 and Special2 skills for the chosen talents, on the local hero only;
    /// talentManager and Skills must be set.
    /// </summary>
    public void InitSpecialTalents()
    {
        if (heroNetwork.isLocalPlayer)
        {
            if (talentManager.build1Special)
            {
                SkillData skillData = new SkillData(SkillData.SkillType.Special1, SkillData.EventType.StartSkill);
                Skills.Event(skillData);
            }
            if (talentManager.build2Special)
            {
                SkillData skillData = new SkillData(SkillData.SkillType.Special2, SkillData.EventType.StartSkill);
                Skills.Event(skillData);
            }

        }

    }

    /// <summary>
    /// Stores the reduction and rederives every stat, not just the stamina costs.
    /// </summary>
    public void ModifyStaminaConsumption(float percentage)
    {
        staminaConsumptReduction = percentage;
        InitParameters();
    }

    /// <summary>
    /// These getters expose values derived by InitParameters and the regeneration calculations
    /// without recomputing them.
    /// </summary>
    public float GetFinalEnergyRecovery()
    {
       return finalEnergyRegeneration;
    }

    public float GetFinalStaminaRecovery()
    {
        return finalStaminaRgeneration;
    }

    public float GetFinalReceptionConsumption()
    {
        return staminaConsumptionReceptionCoef;
    }

    public float GetFinalDashConsumption()
    {
        return staminaConsumptionDash;
    }

    public float GetFinalBlockConsumption()
    {
        return staminaConsumptionBlock;
    }

    public float GetFinalJumpConsumption()
    {
        return staminaConsumptionJump;
    }

    #endregion Public Methods
}
