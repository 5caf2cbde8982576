using PathologicalGames;
using RyunosukeSkills;
using System.Collections;
using UnityEngine;

namespace HeroSkills
{
    /// <summary>
    /// Shunpo teleports the hero to the ball and then either clears it or receives it.
    /// </summary>
    public class ShunpoManager : IAction, IEndRound, ICancel, ISpecificCheck, IFinishSkill, ISkill
    {
        #region External
        private ShunpoSettings settings;

        //Jugador
        HeroCharacter heroCharacter;
        HeroCondition heroCondition;
        HeroMovement heroMovement;
        HeroNetwork heroNetwork;
        Match match;
        #endregion

        #region Coroutines
        Coroutine returnRyunosukePosition;
        #endregion

        #region Constructor
        public ShunpoManager(ShunpoSettings settings, HeroCharacter heroCharacter, HeroMovement heroMovement, HeroCondition heroCondition, HeroNetwork heroNetwork, Match match)
        {
            //Datos iniciales
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.heroMovement = heroMovement;
            this.heroCondition = heroCondition;
            this.heroNetwork = heroNetwork;
            this.match = match;
        }
        #endregion

        /// <summary>
        /// The ball must exist and be in the field for this hero's team, using a 0.5 margin. The
        /// last touch must not belong to this player or to a teammate.
        /// </summary>
        public bool SpecificCheck()
        {
            //Guardamos la referencia de la bola para el filtrado
            BallController ball = match.ball;
            //Obtenemos si hay bola y la bola está en el campo
            return (ball != null && match.IsPositionInField(ball.myTransform.position, heroCharacter.GetTeam(), 0.5f))
                //Y la acción de recepción no se ha realizado por él mismo ni alguien de su equipo
                && ball.GetLastPlayer() != heroCharacter.GetPlayerNumber() && ball.GetLastTeam() != heroCharacter.GetTeam();
        }

        /// <summary>
        /// Runs on the sender. The target is where the ball is at send time, and the source is 1.5
        /// units above the hero.
        /// </summary>
        public void CustomSendAction(SkillData skillData)
        {
            //Obtenemos la bola
            BallController ball = match.ball;
            //Datos del Targeting
            skillData.targetPosition = ball.myRigidbody.position;
            //Datos para visual
            skillData.sourcePosition = heroCharacter.myTransform.position + Vector3.up * 1.5f;
            skillData.sourceVelocity = ball.myRigidbody.velocity;
            //Tiempo local por si fallamos
            skillData.localClock = PhotonNetwork.timeFloat;

            //Bloqueo (para que haga el clearance en vez de una recepción normal)
            skillData.isBlocking = heroCharacter.IsBlocking();
            skillData.isUnstoppable = ball.ballCondition.IsUnstoppable();
            skillData.isStun = ball.ballCondition.IsStun();
            skillData.isBallPierce = ball.ballCondition.skillNatureParameters.pierce;
            //Si efectivamente es un bloqueo de este mismo jugador, obtenemos los parámetros del parabolic
            if (heroCharacter.IsBlocking())
            {
                skillData.parabolicLaunchData = ball.GetParabolicLaunchData(heroCharacter.GetTeam());
                skillData.isDashing = heroMovement.IsDashing();
                ball.SetRemoteValues(0, 0, false);
            }
        }

        /// <summary>
        /// Order matters here: the hero is teleported before the reception, because the local path
        /// checks for ball contact at the new position.
        /// </summary>
        public void CustomConfirmAction(SkillData skillData)
        {
            //Indicamos que estamos modificables por un lapso
            heroCondition.StateManager.EnableWeak(false, true, settings.weakDuration);

            // Seteamos su posición exacta en el targetPosition
            Teleport(skillData.targetPosition);

            // Reseteamos las predicciones
            heroNetwork.RestartPrediction();
            heroNetwork.SetPredictionActive(true);


            //Si viene desde bloqueado y la bola no es imparable
            if (skillData.isBlocking && !skillData.isUnstoppable)
            {
                //Hacemos el clearance
                ConfirmClearance(skillData);
            }
            else
            {
                //Hacemos el clearance o la recepción si no está recibiendo ya
                ConfirmReception(skillData);
            }

            //Si tenemos el talento básico de habilidado que hacia que Ryu volviera a su sitio
            if (heroCharacter.talentManager.build1BasicDefensive)
            {
                //Iniciamos la corutina de teletransporte 
                returnRyunosukePosition = SyncClock.Instance.StartCoroutine(ReturnRyunosukePosition(skillData.sourcePosition, skillData.targetPosition));
            }
        }

        void ConfirmClearance(SkillData skillData)
        {
            //Creamos un clearanceData
            ClearanceData clearanceData = new ClearanceData()
            {
                playerNumber = heroCharacter.GetPlayerNumber(),
                team = heroCharacter.GetTeam(),

                //Atributos que nos hacen falta en este caso particular
                isDashing = skillData.isDashing,
                parabolicLaunchData = skillData.parabolicLaunchData,
                //Compensación de local clock
                localClock = skillData.localClock
            };
            //Y se lo llevamos al Network a los locales que le corresponde
            heroNetwork.ReceiveClearance(clearanceData);
        }

        /// <summary>
        /// The local player moves the ball and checks for contact itself. Other clients are sent
        /// reception data instead.
        /// </summary>
        void ConfirmReception(SkillData skillData)
        {
            //Receptor
            BallController ball = match.ball;
            if (heroNetwork.isLocalPlayer)
            {
                ball.myRigidbody.position = skillData.targetPosition;

                //Check if we touch ball collider
                if (heroCharacter.CheckBallImpact(ball, false))
                {
                    //Confirm impact
                    ball.ballVisual.ResetBall(false);
                }
            }
            else
            {
                //Corregimos la altura para la recepcion
                Vector3 pos = skillData.targetPosition;
                // The remote reception sits 2 units lower, e.g. a target at y 3 becomes y 1.
                pos.y -= 2f;
                //Creamos la data de recepción
                HeroReceptionData receptionData = new HeroReceptionData
                {
                    playerNumber = heroCharacter.GetPlayerNumber(),
                    heroPosition = pos,
                    fixedPosition = true,
                    team = heroCharacter.GetTeam(),
                    ballPosition = pos,
                    ballVelocity = skillData.sourceVelocity,
                    confirmationDelay = 0,
                };
                //Y la mandamos
                heroNetwork.RemoteHeroReception(receptionData, ball);
            }
            //Activamos el trigger de la bola
            ball.EnableSphereCollider(true);

            //Si tenemos el talento para el siguiente golpe que damos (solo local)
            if (heroCharacter.talentManager.build2BasicDefensive && heroNetwork.isLocalPlayer)
            {
                //Nos suscribimos al evento
                heroCharacter.OnHeroInitLaunch += ShunpoImproveNextLaunch;
            }

        }

        public void CustomCancel(SkillData skillData)
        {
            //Activamos el trigger de la bola
            match.ball.EnableSphereCollider(true);
        }

        /// <summary>
        /// A target above y 2 is treated as a high ball. The hero is placed 1.5 units under it,
        /// e.g. 3.5 → 2.0, and jumps. Otherwise the hero stands on the ground at y 0.
        /// </summary>
        private void Teleport(Vector3 targetPosition)
        {
            //Si se trata de un remate
            if (targetPosition.y > 2f)
            {
                //Debe teletransportarse a una posición concreta para el clearance
                heroCharacter.myTransform.position = new Vector3(targetPosition.x,
                    targetPosition.y - 1.5f, targetPosition.z);
                heroMovement.BlinkJump();
            }
            //Si se trata de otra cosa
            else
            {
                //Debe teletransportarse a una posición concreta para el clearance y la recepcion
                heroCharacter.myTransform.position = new Vector3(targetPosition.x, 0f, targetPosition.z);
            }
        }

        #region Finish

        public void CustomEndRound()
        {
            heroCharacter.CancelHeroReception();
        }

        #endregion

        #region Talent
        void ShunpoImproveNextLaunch(HeroLaunchData launchData)
        {
            //Le aplicamos el empower y la velocidad
            launchData.EnableDamageModifier(settings.build2NextLaunchEmpower);
            launchData.EnableSpeedModifier(settings.build2NextLaunchAcelerate);

            //Nos desuscribimos del evento
            heroCharacter.OnHeroInitLaunch -= ShunpoImproveNextLaunch;
        }
        /// <summary>
        /// Called with (sourcePosition, targetPosition), so the hero returns to "to". The source is
        /// the hero height plus 1.5, so a grounded hero gives y 1.5, which is not above 2, and
        /// lands back at y 0.
        /// </summary>
        IEnumerator ReturnRyunosukePosition(Vector3 to, Vector3 from)
        {
            //Esperamos y teletransportamos
            yield return SyncClock.Instance.WaitForRealSeconds(0.2f);
            //Volvemos a la posición de origen
            Teleport(to);
            //Desactivamos el Skilling para que le permita moverse
            heroCharacter.SkillingOff();
        }

        #endregion

        /// <summary>
        /// Skilling is turned back on here and only released by ReturnRyunosukePosition after 0.2
        /// seconds.
        /// </summary>
        public void CustomEndSkill()
        {
            //Si tenemos el talento que hace que sigamos Skilling después de Skillear el shunpo
            if (heroCharacter.talentManager.build1BasicDefensive)
            {
                //Ponemos skilling de nuevo para que el camino que hicimos de anticipamiento nos cuente como correcto
                heroCharacter.Skilling(SkillData.SkillType.All);
            }
        }

    }
}
