/*
 * Pooled turret object for the turret ultimate. Initialize registers the skill's modifier and
 * subscribes to the static ball-launch event. From then on, each non-serve launch by the owning
 * team makes the turret fire a beam: it spawns a ball effect and a shot aimed at the ball. With
 * the build1 talent, each non-serve launch by the other team triggers the slow variant. While
 * active, Update keeps the head turned toward the match ball. FinishAction stops the logic and
 * unsubscribes, and FinishVisualEffect plays the departure and despawns the object after 2.5
 * seconds.
 */
using FMODUnity;
using HeroSkills;
using PathologicalGames;
using UnityEngine;

namespace PryckonSkills
{
    public class TurretPKG03Controller : SkillsNature, HeroSkills.IController
    {
        [SerializeField]
        [HeaderAttribute("Other Properties")]
        [TooltipAttribute("Referencia interna a las partículas del disparo laser.")]
        private PathologicalGames.SpawnPool shotsPool;
        
        [Tooltip("Referencia interna a donde se posicionan las partículas del disparo laser al salir.")]
        [UnityEngine.SerializeField]
        private UnityEngine.Transform headBeamReference;

        [Tooltip("Referencia interna del objeto que pivota para mirar a la bola.")]
        [UnityEngine.SerializeField]
        private UnityEngine.Transform headReference;

        [TooltipAttribute("Animator de la torre")]
        [UnityEngine.SerializeField]
        private UnityEngine.Animator anim;

        /// <summary>
        /// Gates Update: true only between Initialize and FinishAction.
        /// </summary>
        private bool init = false;

        private FMOD.Studio.EventInstance turretIdleEvent;

        private TurrentPKG03Settings settings;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, TurrentPKG03Settings settings, SoundManager soundManager, PathologicalGames.SpawnPool spawnPool, Match match, GameSettings gameSettings)
        {
            base.Initialize(skillData, heroCharacter, soundManager, spawnPool);
            this.settings = settings;
            this.match = match;
            this.gameSettings = gameSettings;
            gameObject.SetActive(true);
            init = true;

            heroNetwork.RegisterOfflineSkillModifier(skillData);
            
            // The event is static, so the handlers stay attached until FinishAction removes them;
            // removal tests the same talent flag, so that flag has to hold the same value at both
            // points.
            BallVisual.OnAnyBallLaunched += TurretLaunchEffect;
            if( talentManager.build1UltimateOffensive)
            {
                //es al revés por ser defensivo
                BallVisual.OnAnyBallLaunched += TurrentLaunchEffectTalent1;
            }
        }

        public void StartEffect(SkillData skillData)
        {
            if ( soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.PryckonTurretPKG03Arrive, myTransform.position);
            }
            
            anim.Play("Fall");
            if ( soundManager != null)
            {
                // The idle loop instance is kept so FinishVisualEffect can stop it.
                turretIdleEvent = soundManager.PlayEvent(SoundManager.SoundType.PryckonTurretPKG03Idle, myTransform.position);
            }
        }

        public void FinishAction(SkillData skillData)
        {
            init = false;
            if( heroNetwork.isLocalPlayer)
            {
                heroNetwork.RemoveOfflineSkillModifier(skillData);    
            }
            BallVisual.OnAnyBallLaunched -= TurretLaunchEffect;
            if( talentManager.build1UltimateOffensive)
            {
                BallVisual.OnAnyBallLaunched -= TurrentLaunchEffectTalent1;
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            if ( soundManager != null)
            {
                soundManager.StopEvent( turretIdleEvent, true);
                soundManager.PlayEvent(SoundManager.SoundType.PryckonTurretPKG03Depart, myTransform.position);
            }
            anim.Play("Fly");
            // The 2.5-second delay lets the Fly animation and departure sound play before the
            // object goes back to the pool.
            spawnPool.Despawn(transform, 2.5f);
        }

        void HeroLaunch(HeroLaunchData launchData)
        {
            launchData.haveEffect = true;
        }
        
        void TurretLaunchEffect(BallVisual ballVisual)
        {
            // Reacts only to launches whose last team is the turret's own team, and never to
            // serves.
            if( ballVisual.ballController.GetLastTeam() == skillNatureParameters.team)
            {
                if( ballVisual.serving == false)
                {
                    BeamEffect(false, ballVisual);
                }
            }
        }

        void TurrentLaunchEffectTalent1(BallVisual ballVisual)
        {
            // Inverse team test of TurretLaunchEffect; opponent launches get the slow variant
            // through talentShot true.
            if( ballVisual.ballController.GetLastTeam() != skillNatureParameters.team)
            {
                if( ballVisual.serving == false)
                {
                    BeamEffect(true, ballVisual);
                }
            }
        }

        private void BeamEffect(bool talentShot, BallVisual ballVisual)
        {
          

            // talentShot selects the slow prefabs for both the ball effect and the shot.
            TurretPKG03BallEffectController controller = spawnPool.Spawn((!talentShot)? settings.effectPrefab: settings.effectSlowPrefab).GetComponent<TurretPKG03BallEffectController>();
            ballVisual.EnableCustomEffect(controller, spawnPool);
            

            Transform shot = shotsPool.Spawn((!talentShot)? settings.shotPrefab: settings.shotSlowPrefab, headBeamReference.position, Quaternion.identity);
            // Made a root object, so moving the turret does not carry the shot along.
            shot.SetParent(null);
            // The target is the ball's position at this instant; the shot does not follow the ball
            // afterwards.
            shot.GetComponent<TurretPKG03ShotController>().Initialize(ballVisual.myTransform.position, shotsPool);

            if ( soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.PryckonTurretPKG03Shot, myTransform.position);
            }
        }

        void Update()
        {
            // match.ball is checked because there may be no ball in play.
            if(init && match.ball != null)
            {
                headReference.LookAt(match.ball.ballVisual.myTransform);
            }
        }

        public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit(this, skillData);
        }
    }
}
