/*
 * Runs one support droid. It starts as a turret that aims at the ball and catches it. The droid
 * later launches the ball through the Pryckon hero's launch code, and when its timer runs out it
 * turns into a reflecting wall. Its trigger and event methods form a network round trip: the local
 * owner detects a ball and sends an event, and ManageEvent on every client applies the confirmed
 * reception, launch or wall switch. Its state, haveBall and isLaunching flags gate which of these
 * steps may run, and the Pryckon controller's ball flags are kept in step with them.
 */
namespace PryckonSkills {

    using HeroSkills;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class SupportDroidController : SkillsNature, IController, ICustomEvent, IInteractionBall, ISkill {

        [Tooltip("Referencia de la boca del cañon de donde se colocará el balón.")]
        [SerializeField]
        [Header("Internal Properties")]
        private Transform cannonReference;

        [Tooltip("Referencia de la rotación del cañon que utiliza al disparar lanzar")]
        [SerializeField]
        private Transform cannonRotation;

        [Tooltip("Referencia interna del collider que se utiliza para las colisiones con otros habilidades")]
        [SerializeField]
        private CapsuleCollider bodyCollider;

        [Tooltip("Referencia interna del collider que se utiliza para la interacción con el balón interaccionan el balon.")]
        [SerializeField]
        private CapsuleCollider ballCollider;

        [Tooltip("Referencia interna del collider cuando es pared.")]
        [SerializeField]
        private BoxCollider wallCollider;

        [Tooltip("Transform de la malla")]
        [SerializeField]
        private Transform model;
        [SerializeField]
        private Animator anim;

        /// <summary>
        /// haveBall is true from a confirmed reception until the launch completes or the ball is
        /// released; isLaunching covers the span from PrepareLaunch to the actual launch.
        /// </summary>
        private bool haveBall;
        private bool isLaunching;
        private Transform shieldWallEffect;
        private Quaternion initialRotation;


        private SupportDroidSettings settings;
        private PryckonController pryckonController;
        private BallController ballControllerDroid;



        private SupportDroidState supportDroidState;
        /// <summary>
        /// Height of the launch point: 1.2 by default, and 2 with the build 2 talent.
        /// </summary>
        private float heightLaunch;

        /// <summary>
        /// The base Initialize runs first, then the droid's own state is reset.
        /// </summary>
        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, SupportDroidSettings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool) {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);

            this.settings = settings;
            pryckonController = (PryckonController) heroCharacter;
            skillNatureParameters.reflect = false;
            haveBall = false;
            isLaunching = false;
            // Scales are reset to one before the talent multiply, because *= would otherwise
            // compound on a reused pooled droid; with scaleWithTalent 1.5 a second reuse would
            // otherwise reach 2.25.
            model.localScale  = Vector3.one;
            bodyCollider.transform.localScale = Vector3.one;
            ballCollider.transform.localScale = Vector3.one;
            heightLaunch = 1.2f;

            // With build2UltimateDefensive the model and body collider use scaleWithTalent, while
            // the ball collider uses its own scaleColliderByTalent, so the catch area can be sized
            // apart from the body.
            if (talentManager.build2UltimateDefensive) {
                model.localScale *= settings.scaleWithTalent;
                bodyCollider.transform.localScale *= settings.scaleWithTalent;
                ballCollider.transform.localScale *= settings.scaleColliderByTalent;
                heightLaunch = 2f;
            }

            // The model stays hidden until StartEffect plays the spawn animation.
            model.gameObject.SetActive(false);

            // Only the owning client enables the body and ball colliders, so ball catches are
            // detected and sent once, by the owner. The wall collider stays off on every client
            // until SwitchToWall.
            if (pryckonController.heroNetwork.isLocalPlayer) {
                bodyCollider.enabled = true;
                ballCollider.enabled = true;
                wallCollider.enabled = false;
            } else {
                bodyCollider.enabled = false;
                ballCollider.enabled = false;
                wallCollider.enabled = false;
            }

            // Team 1 faces yaw 0 and the other team faces yaw 180, so each droid faces the
            // opposite direction from the other team's.
            myTransform.eulerAngles = skillNatureParameters.team == 1 ? new Vector3(0, 0, 0) : new Vector3(0, 180, 0);
            supportDroidState = SupportDroidState.Turret;
            // Stores the cannon's starting world rotation so SwitchToWall can undo the aiming done
            // in LateUpdate.
            initialRotation = cannonRotation.rotation;

        }

        public void StartEffect(SkillData skillData) {
            anim.Play("Spawn");
            model.gameObject.SetActive(true);
            if (soundManager != null) {
                soundManager.PlayOneShotSound(SoundManager.SoundType.PryckonSupportDroidAppear, myTransform.position);
            }
        }


        /// <summary>
        /// Marks the droid destroyed first, so LateUpdate and OnTriggerEnter stop treating it as a
        /// turret, and then drops a held ball if the event asks for it.
        /// </summary>
        public void FinishAction(SkillData skillData) {
            supportDroidState = SupportDroidState.Destroyed;

            if (skillData.fromState.releaseBall) {
                ReleaseBall(skillData);
            }

        }

        /// <summary>
        /// The wall shield and its sound are only cleaned up if the state is still Wall when this
        /// runs.
        /// </summary>
        public void FinishVisualEffect(SkillData skillData) {
            CreateExplosionEffect();
            if (supportDroidState == SupportDroidState.Wall) {
                DestroyWall();
            }
        }

        private void CreateExplosionEffect() {
            if (soundManager != null) {
                soundManager.PlayOneShotSound(SoundManager.SoundType.PryckonSupportDroidExplosion, myTransform.position);
            }
            // The explosion is parented to the droid, and both are despawned after 1.5 seconds,
            // which leaves time for the death animation triggered below.
            Transform explosionEffect = spawnPool.Spawn(settings.explosionEffect, myTransform.position, Quaternion.identity, myTransform);
            spawnPool.Despawn(explosionEffect, 1.5f);

            anim.SetTrigger("death");
            spawnPool.Despawn(myTransform, 1.5f);
        }



        #region IControllable
        /// <summary>
        /// Runs after the frame's animation update, so the aim is applied on top of the animated
        /// pose. It aims only while the droid is a turret without the ball, and only when a ball
        /// exists.
        /// </summary>
        void LateUpdate() {
            if (supportDroidState == SupportDroidState.Turret && !haveBall) {
                BallController ballController = match.manageBall.GetBallController();
                if (ballController != null) {
                    cannonRotation.transform.LookAt(match.manageBall.GetBallController().ballVisual.myTransform.position);
                    // A fixed Euler offset is applied after LookAt, relative to the cannon's own
                    // axes.
                    cannonRotation.transform.Rotate(new Vector3(86.25f, -49f, -152.6f));
                }
            }
        }

        /// <summary>
        /// A catch requires every one of these: the droid is a turret, the collider is a real ball
        /// that is not fake and not unstoppable, this client owns the droid, the ball was last
        /// touched by the other team, and the ball has no parent, meaning it is not being held. Any
        /// other contact goes to the shared nature interactions.
        /// </summary>
        public override void OnTriggerEnter(Collider other) {
            BallController ballController = other.GetComponent<BallController>();
            if (supportDroidState == SupportDroidState.Turret && ballController != null && !ballController.ballCondition.skillNatureParameters.fake &&
                heroNetwork.isLocalPlayer && ballController.GetLastTeam() != skillNatureParameters.team && !ballController.ballCondition.IsUnstoppable()
                && other.transform.parent == null) {

                // Claims the ball for this team and stops it immediately, so it cannot pass
                // through before the reception is confirmed.
                ballController.SetLastTeam(skillNatureParameters.team);
                ballController.myRigidbody.velocity = Vector3.zero;

                SkillData skillData = new SkillData(SkillData.SkillType.UltimateDefensive, SkillData.EventType.None);
                skillData.sourcePosition = cannonReference.position;
                skillData.playerOwner = skillNatureParameters.player;
                skillData.teamOwner = skillNatureParameters.team;
                skillData.groupIndex.Add(skillNatureParameters.index);

                // Online the event is sent as Interact; offline it is sent directly as
                // ConfirmInteract, which ManageEvent routes to ConfirmReception.
                skillData.eventType = SkillData.EventType.Interact;
                if (!gameSettings.isOnline) {
                    skillData.eventType = SkillData.EventType.ConfirmInteract;
                }

                heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
            } else {
                CheckNatureInteractions(other);
            }
        }

        /// <summary>
        /// Reflects only balls whose last player is not -3 and whose last team is the opposing one.
        /// After one reflection the droid sends its own Despawn event and disables the wall
        /// collider, so a wall reflects at most once.
        /// </summary>
        protected override void Reflect(BallController ballController, ModifierData modifierData) {

            if (ballController.GetLastPlayer() != -3 && ballController.GetLastTeam() != skillNatureParameters.team) {
                base.Reflect(ballController, modifierData);

                SkillData skill = new SkillData(skillNatureParameters.type, SkillData.EventType.Despawn);
                skill.groupIndex.Add(skillNatureParameters.index);

                heroNetwork.SendSkillEvent(skill, PhotonTargets.AllViaServer);
                wallCollider.enabled = false;
            }
        }


        /// <summary>
        /// Event types not listed here are ignored.
        /// </summary>
        public void ManageEvent(SkillData skillData) {

            switch (skillData.eventType) {

                case SkillData.EventType.ConfirmInteract:
                    ConfirmReception(skillData);
                    break;
                case SkillData.EventType.CancelInteract:
                    CancelReception();
                    break;
                case SkillData.EventType.Aim:
                    ConfirmLaunch(skillData);
                    break;
                case SkillData.EventType.FinishTimer:
                    SwitchToWall(skillData);
                    break;
            }
        }

        /// <summary>
        /// Starts possession for the droid's team and points the hero's ballController at the match
        /// ball, so the hero's launch code can act on the ball the droid holds.
        /// </summary>
        public void ConfirmReception(SkillData skillData) {
            if (match != null) {
                match.NewPossesion(skillNatureParameters.team);
            }
            ballControllerDroid = match.ball;
            pryckonController.ballController = ballControllerDroid;
            // Frames left before the launch applies: the ball's frame delay minus the network trip
            // converted into fixed steps. For example, a delay of 10 frames, a trip time of 0.1 s
            // and a fixed step of 0.02 s give 10 - 5 = 5.
            int launchDelay = ballControllerDroid.ballControllerParameters.launchApplyFrameDelay - Mathf.RoundToInt(skillData.tripTime / Time.fixedDeltaTime);

            // The ball is received at the cannon mouth with zero velocity, so it sits still in the
            // droid.
            HeroReceptionData receptionData = new HeroReceptionData() {
                playerNumber = skillNatureParameters.player,
                team = skillNatureParameters.team,
                ballPosition = cannonReference.position,
                ballVelocity = Vector3.zero,
                idBall = pryckonController.ballController.idBall,
                confirmationDelay = 0
            };


            ballControllerDroid.ReceivedBall(receptionData, myTransform);
            ballControllerDroid.ReceivedVisualBall(cannonReference, launchDelay);
            anim.SetTrigger("recoil");
            haveBall = true;

            // Mirrors the flag on the hero's visual so it can tell the droid is holding the ball.
            pryckonController.visual.SetSupportDroidHaveBall(haveBall);
        }

        /// <summary>
        /// Drops the droid's reference to the ball and clears haveBall, without touching the ball
        /// or possession.
        /// </summary>
        public void CancelReception() {
            ballControllerDroid = null;
            haveBall = false;
        }


        public bool HaveBall() {
            return haveBall;
        }

        public bool IsLaunching() {
            return isLaunching;
        }

        /// <summary>
        /// Runs on the client aiming the shot. It fills launchData from the droid instead of the
        /// hero, prepares the launch through the Pryckon controller, and then broadcasts an Aim
        /// event, which every client's ManageEvent turns into ConfirmLaunch.
        /// </summary>
        public void PrepareLaunch(Vector2 direction, HeroLaunchData launchData) {
            isLaunching = true;
            if (match != null) {
                // Possession is paused while the shot is being prepared.
                match.PausePossesion();
            }

            launchData.isSend = false;
            launchData.direction = direction;
            launchData.player = skillNatureParameters.player;
            launchData.team = skillNatureParameters.team;
            launchData.isSkill = true;
            // isSkill is set to true and isLaunchHero to false; ConfirmLaunch later picks the
            // payload whose isSkill is true.
            launchData.isLaunchHero = false;            
            launchData.animationDuration = 0.2f;
            launchData.baseAnimationTime = 0.2f;
            // The launch starts above the cannon mouth at heightLaunch, for example at height 2
            // with the build 2 talent.
            launchData.position = new Vector3(cannonReference.position.x, heightLaunch, cannonReference.position.z);


            pryckonController.AssignRealBall(match.ball);
            pryckonController.PrepareLaunch(launchData);
            SkillData skill = new SkillData(skillNatureParameters.type, SkillData.EventType.Aim);

            // Each launch type is cast into its matching SkillData field, so only the field for
            // that type carries this launch. For a parabolic launch, parabolicLaunchData is set.
            switch (launchData.type) {
                case HeroLaunchData.LaunchType.normal:
                    skill.normalLaunchData = (HeroNormalLaunchData)launchData;
                    break;

                case HeroLaunchData.LaunchType.effect:
                    skill.effectLaunchData = (HeroEffectLaunchData)launchData;
                    break;

                case HeroLaunchData.LaunchType.parabolic:
                    skill.parabolicLaunchData = (HeroParabolicLaunchData)launchData;
                    break;
            }

            skill.groupIndex.Add(skillNatureParameters.index);
            heroNetwork.SendSkillEvent(skill, PhotonTargets.AllViaServer);
        }

        /// <summary>
        /// Checks the payloads in a fixed order (normal, effect, then parabolic) and clones the
        /// first one whose isSkill is true.
        /// </summary>
        private void ConfirmLaunch(SkillData skillData) {

            HeroLaunchData launchData = null;

            if (skillData.normalLaunchData.isSkill) {
                launchData = skillData.normalLaunchData.CloneSerialized();
            } else if (skillData.effectLaunchData.isSkill) {
                launchData = skillData.effectLaunchData.CloneSerialized();
            } else if (skillData.parabolicLaunchData.isSkill) {
                launchData = skillData.parabolicLaunchData.CloneSerialized();
            }

            anim.SetTrigger("launch");
            CreateShotEffect();
            // The trail handler removes itself on its first call, so each launch adds exactly one
            // trail.
            ballControllerDroid.ballVisual.OnBallLaunched += CreateBallEffect;

            StartCoroutine(WaitLaunchAnimation(launchData));
        }

        /// <summary>
        /// Waits baseAnimationTime in real seconds (0.2 from PrepareLaunch), so the ball leaves in
        /// step with the launch animation.
        /// </summary>
        IEnumerator WaitLaunchAnimation(HeroLaunchData launchData) {
          
         
            if (launchData.baseAnimationTime > 0) {
                yield return SyncClock.Instance.WaitForRealSeconds(launchData.baseAnimationTime);
            }

            // The ball flags on the droid, the hero and the hero's visual are cleared before the
            // ball is launched. isLaunching is cleared last.
            haveBall = false;
            pryckonController.SetHaveBall(haveBall);
            pryckonController.launching = false;
            pryckonController.visual.SetSupportDroidHaveBall(haveBall);
            ballControllerDroid.ballCondition.Launch(launchData);

            isLaunching = false;
           
        }

        /// <summary>
        /// Drops the ball at the cannon mouth at a fixed height of 1.2, whatever the talent, then
        /// clears the ball flags on the droid and the hero and pauses possession.
        /// </summary>
        private void ReleaseBall(SkillData skillData) {
            ReleaseBall releaseBall = new ReleaseBall(gameSettings, ballControllerDroid, pryckonController);
            releaseBall.DoAction(new Vector3(cannonReference.position.x, 1.2f, cannonReference.position.z), false, skillData.localDelay, skillData.remoteDelay, 0);
            haveBall = false;
            pryckonController.SetHaveBall(haveBall);

            if (match != null) {
                match.PausePossesion();
            }

            pryckonController.visual.SetSupportDroidHaveBall(haveBall);
        }

        /// <summary>
        /// Called when the launched ball leaves. It unsubscribes first, then spawns the trail and
        /// hands it to the ball visual, which drives it as a custom effect.
        /// </summary>
        private void CreateBallEffect(BallVisual ballVisual) {
            ballControllerDroid.ballVisual.OnBallLaunched -= CreateBallEffect;
            SupportDroidBallEffect supportDroidBallEffect = spawnPool.Spawn(settings.supportDroidTrail).GetComponent<SupportDroidBallEffect>();
            ballVisual.EnableCustomEffect(supportDroidBallEffect, spawnPool);
        }

        /// <summary>
        /// The muzzle effect is spawned from the hero visual's pool, parented to the cannon mouth
        /// with its local transform reset, and scheduled to despawn after one second.
        /// </summary>
        private void CreateShotEffect() {
            Transform shotEffect = pryckonController.visual.spawnPool.Spawn(settings.cannonShot);
            shotEffect.SetParent(cannonReference.transform);
            shotEffect.localPosition = Vector3.zero;
            shotEffect.localScale = Vector3.one;
            shotEffect.localRotation = Quaternion.identity;
            spawnPool.Despawn(shotEffect, 1.0f);
        }



        /// <summary>
        /// Called when the timer event arrives. Switching to Wall turns on reflection for the
        /// shared nature code, stops the turret aim in LateUpdate, and swaps the body collider for
        /// the wall collider. If the event asks for it, a held ball is dropped.
        /// </summary>
        private void SwitchToWall(SkillData skillData) {
            supportDroidState = SupportDroidState.Wall;
            skillNatureParameters.reflect = true;
            anim.SetTrigger("transformToWall");
            bodyCollider.enabled = false;
            wallCollider.enabled = true;
            shieldWallEffect = TransformToWall(this);
            cannonRotation.rotation = initialRotation;


            if (skillData.fromState.releaseBall) {
                ReleaseBall(skillData);
            }
        }

        /// <summary>
        /// Holds the column sound event started in TransformToWall, so DestroyWall can stop it.
        /// </summary>
        FMOD.Studio.EventInstance soundEventSupportDroidColumn;

        /// <summary>
        /// Spawns the reflect shield as a child of the given droid, centred at its local origin
        /// with unit scale, and returns it so DestroyWall can despawn it later.
        /// </summary>
        public Transform TransformToWall(SupportDroidController supportDroidReference) {

            if (soundManager != null) {
                soundEventSupportDroidColumn = soundManager.PlayEvent(SoundManager.SoundType.PryckonSupportDroidColumn, myTransform.position);
            }

            Transform reflectShieldPoint = spawnPool.Spawn(settings.reflectShield);
            reflectShieldPoint.SetParent(supportDroidReference.transform);

            reflectShieldPoint.localScale = Vector3.one;
            reflectShieldPoint.localPosition = Vector3.zero;

            float direction = 0;

            // The world yaw is 90 for team 1 and -90 otherwise, turning the shield sideways
            // relative to the droid's facing of 0 or 180.
            if (skillNatureParameters.team == 1) {
                direction = 90;
            } else {
                direction = -90;
            }

            reflectShieldPoint.rotation = Quaternion.Euler(new Vector3(0, direction, 0));
            return reflectShieldPoint;
        }

        /// <summary>
        /// The sound is stopped only if both the event and the sound manager exist. The shield is
        /// always despawned, and its reference is then cleared.
        /// </summary>
        private void DestroyWall() {
            if (soundEventSupportDroidColumn != null && soundManager != null) {
                soundManager.StopEvent(soundEventSupportDroidColumn, true);
            }

            spawnPool.Despawn(shieldWallEffect);
            shieldWallEffect = null;
        }


        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData) {
            iControllerVisitor.Visit(this, skillData);
        }

        /// <summary>
        /// Disables the body and ball colliders so the droid stops catching the ball or colliding
        /// with skills. The wall collider is left as it is.
        /// </summary>
        public void InfoSendDestrucion() {

            bodyCollider.enabled = false;
            ballCollider.enabled = false;
        }
        #endregion


        /// <summary>
        /// The droid's stages. Initialize sets Turret, the timer event sets Wall, and FinishAction
        /// sets Destroyed. Init is never assigned here.
        /// </summary>
        private enum SupportDroidState : int { Init, Turret, Wall, Destroyed }
    }
}
