using PathologicalGames;
using RyunosukeSkills;
using System.Collections;
using UnityEngine;

namespace HeroSkills
{
    /// <summary>
    /// Clone talent. Only the local player rolls the chance, and the result is sent to all clients,
    /// which each create the clone in ManageEvent.
    /// </summary>
    public class TranceManager : IAction, IEndRound, ICustomEvent, ISkill
    {
        #region Settings
        GameSettings gameSettings;
        RyunosukeSettings settings;
        #endregion

        #region External
        Match match;
        HeroCharacter heroCharacter;
        SpawnPool spawnPool;
        Ryunosuke heroVisual;
        SoundManager soundManager;
        RyunosukeCloneController clone;
        #endregion

        #region Constructor
        public TranceManager(GameSettings gameSettings, RyunosukeSettings settings, HeroCharacter heroCharacter, Ryunosuke heroVisual,
            Match match, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.gameSettings = gameSettings;
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.match = match;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
            this.heroVisual = heroVisual;
        }
        #endregion

        #region IAction Logic
        public void CustomSendAction(SkillData skillData) { }
        /// <summary>
        /// Local only, so the chance is rolled once per launch rather than once per client.
        /// </summary>
        public void CustomConfirmAction(SkillData skillData)
        {
            //Nos suscribimos al evento de lanzamiento confirmado del personaje por el que podremos crear el clon que repite el lanzamiento
            //(solo para el jugador local, la desuscripción se hace en "CustomEndRound")
            if (heroCharacter.heroNetwork.isLocalPlayer)
                heroCharacter.heroCondition.onHeroLaunchConfirmed += SendRyuSpecialClone;
        }


        #endregion

        #region Finish Logic
        public void CustomEndRound()
        {
            //En caso de que quede alguien suscrito al final de la round por culpa de dar una patada a lado que nadie toque correctamente entonces corregimos la groseria
            if (heroCharacter.heroNetwork.isLocalPlayer)
                heroCharacter.heroCondition.onHeroLaunchConfirmed -= SendRyuSpecialClone;
        }
        #endregion

        #region Special Talent Logic
        /// <summary>
        /// Random.value lies in [0, 1], so a chance of 0.3 spawns a clone on about 30% of non-skill
        /// launches.
        /// </summary>
        void SendRyuSpecialClone(HeroLaunchData launchData)
        {
            //Obtenemos el rand de creación del clon
            float rand = Random.value;

            //Enviamos el lanzamiento del clon, solo si no es skill y si le toca
            if (!launchData.isSkill && rand < settings.ryunosukeSpecialTalentsSettings.build1CloneCreationChance)
            {
                //Lo mandamos en el caso de la skill
                SkillData skillData = new SkillData(SkillData.SkillType.Special1, SkillData.EventType.Aim);
                //Datos del skill y lanzamiento
                PrepareLaunch(skillData, launchData);

                //Posiciones del clon
                CalculateClonePosition(skillData);

                //Indicamos que se trata de una acción personalizada
                skillData.customActivated = true;

                //Lo mandamos
                heroCharacter.heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
            }
        }
        #region Prepare Launch orientation Ghost Logic
        /// <summary>
        /// The copy is a serialized clone, so the modifiers below do not touch the hero's real
        /// launch. Setting isSkill marks which of the three slots is filled.
        /// </summary>
        void PrepareLaunch(SkillData skillData, HeroLaunchData heroLaunchData)
        {
            //Dependiendo del tipo que me llegue así meteré un tipo de dato u otro en el lanzamiento para el skillData
            HeroLaunchData launchData = null;

            switch (heroLaunchData.type)
            {
                case HeroLaunchData.LaunchType.normal:
                    skillData.normalLaunchData = ((HeroNormalLaunchData)heroLaunchData).CloneSerialized();
                    skillData.normalLaunchData.isSkill = true;
                    launchData = skillData.normalLaunchData;
                    break;
                case HeroLaunchData.LaunchType.effect:
                    skillData.effectLaunchData = ((HeroEffectLaunchData)heroLaunchData).CloneSerialized();
                    skillData.effectLaunchData.isSkill = true;
                    launchData = skillData.effectLaunchData;
                    break;
                case HeroLaunchData.LaunchType.parabolic:
                    skillData.parabolicLaunchData = ((HeroParabolicLaunchData)heroLaunchData).CloneSerialized();
                    skillData.parabolicLaunchData.isSkill = true;
                    launchData = skillData.parabolicLaunchData;
                    break;
            }
            //Potenciadores
            launchData.EnableSpeedModifier(-settings.ryunosukeSpecialTalentsSettings.build1CloneSpeedMultiplicator);
            launchData.EnableDamageModifier(-settings.ryunosukeSpecialTalentsSettings.build1CloneDamageMultiplicator);

            //Dependiendo si es de ese tipo corregimos la altura de disparo del jugador
            if (heroLaunchData.type == HeroLaunchData.LaunchType.parabolic)
                launchData.correctLaunchHeight = gameSettings.HeroSettings.parabolicLaunchHeight;
            else
                launchData.correctLaunchHeight = gameSettings.HeroSettings.normalLaunchHeight;

        }
        /// <summary>
        /// The clone appears one gap away along z on a random side, unless a wall is too close.
        /// E.g. with gap 4 the threshold is 6; an up wall 5 away forces rand 0 and z - 4.
        /// </summary>
        void CalculateClonePosition(SkillData skillData)
        {
            //Guardamos la posición de ryu
            Vector3 pos = heroCharacter.myTransform.position;
            //Corregimos la altura, aunque él de por si debería estar en el suelo
            pos.y = 0;
            //Guardamos la posición de respawn
            skillData.sourcePosition = pos;

            //Buscamos un lado al azar
            float upDistance = match.WallUp.z - pos.z;
            float downDistance = pos.z - match.WallDown.z;

            // The int overload excludes the upper bound, so this gives only 0 or 1.
            int rand = Random.Range(0, 2);
            // If both walls are within the threshold, the up-wall check wins.
            if (upDistance < settings.ryunosukeSpecialTalentsSettings.build1CloneGapDistance * 1.5f)
                rand = 0;
            else if (downDistance < settings.ryunosukeSpecialTalentsSettings.build1CloneGapDistance * 1.5f)
                rand = 1;

            //Mando mirando arriba
            if (rand == 0)
                pos.z -= settings.ryunosukeSpecialTalentsSettings.build1CloneGapDistance;
            else //Mando mirando abajo
                pos.z += settings.ryunosukeSpecialTalentsSettings.build1CloneGapDistance;
            //Guardamos la posición donde creamos el clon
            skillData.targetPosition = pos;

            //Calculamos la dirección del lanzamiento aleatorio utilizando un método similar al de los Launch Settings (el IA también lo emplea por ejemplo)
            skillData.singleVector3 = heroCharacter.heroCondition.RandomLaunchDirection();
        }
        #endregion
        #region Create Clone
        /// <summary>
        /// Runs on every client when the event arrives. The clone field always holds the latest
        /// clone.
        /// </summary>
        void CreateRyuSpecialClone(SkillData skillData)
        {
            clone = spawnPool.Spawn(settings.clonePrefab).GetComponent<RyunosukeCloneController>();

            //Seteamos la rotación
            clone.transform.rotation = heroCharacter.myTransform.rotation;
            clone.Initialize(true, gameSettings, settings, skillData, heroVisual, soundManager, match, spawnPool);

            // The data is copied before the coroutine starts, so later changes to the event data
            // cannot alter the movement.
            SyncClock.Instance.StartCoroutine(PositioningMove(skillData.CloneSerialized(), clone.transform));
        }
        IEnumerator PositioningMove(SkillData skillData, Transform copyTransform)
        {
            //La distancia total basada en los datos
            float distance = Vector3.Distance(skillData.sourcePosition, skillData.targetPosition);

            //Obtenemos los tiempos totales de tick teniendo en cuenta el delay por jitter
            float time = settings.ryunosukeSpecialTalentsSettings.build1CastingTime + skillData.delayCompensation;

            float speed = distance / time;
            Vector3 direction = (skillData.targetPosition - skillData.sourcePosition).normalized;

            // The last frame may overshoot the target, so the position is snapped to it after the
            // loop.
            while (time > 0f)
            {
                //Aplicamos el movimiento restándolo al tiempo
                copyTransform.position += direction * (speed * Time.deltaTime);
                //Esperamos al frame
                yield return new WaitForEndOfFrame();
                //Y Sugtraemos el restante
                time -= Time.deltaTime;
            }
            //Nos aseguramos que llegamos a la posición exacta
            copyTransform.position = skillData.targetPosition;

            //Calculamos el launch
            HeroLaunchData launchData = null;

            // Picks the slot that PrepareLaunch marked as isSkill, checking normal, then effect,
            // then parabolic.
            if (skillData.normalLaunchData.isSkill)
                launchData = skillData.normalLaunchData;
            else if (skillData.effectLaunchData.isSkill)
                launchData = skillData.effectLaunchData;
            else if (skillData.parabolicLaunchData.isSkill)
                launchData = skillData.parabolicLaunchData;

            //Lanzamos
            RyunosukeCloneController ownClone = copyTransform.GetComponent<RyunosukeCloneController>();
            ownClone.Launch(launchData, skillData.targetPosition, skillData.singleVector3);
            //Lo destruimos poco despues de lanzar
            ownClone.DestroyClone(0.7f);

        }
        #endregion
        #endregion
        #region Score/Receive Custom
        public void ManageEvent(SkillData skillData)
        {
            switch (skillData.eventType)
            {
                case SkillData.EventType.Aim:
                    //Creamos el clon
                    CreateRyuSpecialClone(skillData);
                    break;
            }
        }
        #endregion
    }
}
