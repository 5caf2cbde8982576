/*
 * Runs the effect and talents of Niflheim's Wave. Initialize stores its references and starts the
 * talent actions at once; StartEffect plays the storm particles and sound; FinishAction ends the
 * gameplay parts; and FinishVisualEffect stops the visuals and returns the object to the pool.
 * With the build 1 offensive ultimate talent, FixedUpdate on the local caster keeps sending ice
 * arrow spawns through the stored SkillController. With the build 2 talent, each machine slows the
 * enemy heroes it controls and records those slows so FinishAction can remove them.
 */
using System;
using System.Collections.Generic;
using HeroSkills;
using PathologicalGames;
using UnityEngine;

namespace YlwaSkills
{
    public class NiflheimsWaveController : SkillsNature, HeroSkills.IController
    {
        #region Serialized Fields
        [SerializeField]
        [Tooltip("Referencia interna al sistema de partículas de la tormenta de nieve.")]
        private ParticleSystem stormParticles;
        #endregion

        #region Private Fields
        /// <summary>
        /// Player and state ids of the slows this machine applied. The list is cleared once they
        /// are disabled.
        /// </summary>
        private List<NiflheimStates> slowEnemy;

        private HeroSkills.SkillController iceArrowSkillController;
        private NifleimsWaveSettings settings;

        private FMOD.Studio.EventInstance nifleimsSoundEvent;

        /// <summary>
        /// Switches the arrow spawning in FixedUpdate on and off.
        /// </summary>
        private bool initFixedUpdate;
        private float lastArrowTime;

        #endregion

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, HeroSkills.SkillController iceArrowSkillController, NifleimsWaveSettings settings,SoundManager soundManager, SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);
            this.iceArrowSkillController = iceArrowSkillController;
            this.settings = settings;

            slowEnemy = new List<NiflheimStates>();
            initFixedUpdate = false;

            lastArrowTime = 0;
            
            StartAction(skillData);
        }

        public void StartEffect(SkillData skillData)
        {
            // Team 1 places the storm at local x -14 turned to yaw 90; any other team places it at
            // x 14 turned to 270.
            if (skillNatureParameters.team == 1)
            {
                stormParticles.transform.localEulerAngles = new Vector3(0, 90, 0);
                stormParticles.transform.localPosition = new Vector3(-14, 1.7f, 0);
            }
            else
            {
                stormParticles.transform.localEulerAngles = new Vector3(0, 270, 0);
                stormParticles.transform.localPosition = new Vector3(14, 1.7f, 0);
            }

            stormParticles.Play();

            // The event instance is kept so FinishVisualEffect can stop it.
            if (soundManager != null)
                nifleimsSoundEvent = soundManager.PlayEvent(SoundManager.SoundType.YlwaNiflheimsWave,  this.myTransform.position, string.Empty);
        }

        // se inician las acciones especificas de la carta, su función real
        private void StartAction(SkillData skillData)
        {
            //Talento 1 del ultimate ofensivo
            if (talentManager.build1UltimateOffensive && heroNetwork.isLocalPlayer)
            {
                // Arrows are sent only from the local caster, so each interval yields a single
                // spawn request.
                initFixedUpdate = true;
            }
                
            //Talento 2 del ultimate ofensivo
            if (talentManager.build2UltimateOffensive)
            {
                // This runs wherever the talent is set; EnableTalentSlowEnemiesBehaviour itself
                // skips heroes that this machine does not control.
                EnableTalentSlowEnemiesBehaviour();
            }
        }

        public void FinishAction(SkillData skillData)
        {
            if (this.heroNetwork.isLocalPlayer)
            {
                // Removes the modifier that NiflheimsWaveManager.CustomSend registered.
                this.heroNetwork.RemoveOfflineSkillModifier(skillData);
            }

            initFixedUpdate = false;

            // Only a controller that applied slows removes them; without the talent the list stays
            // empty.
            if (talentManager.build2UltimateOffensive)
            {
                DisableTalentSlowEnemiesBehaviour();
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            this.stormParticles.Stop();
            if (soundManager != null)
                soundManager.StopEvent(nifleimsSoundEvent, true);
            // The despawn is delayed by 4 seconds after the particles are told to stop.
            spawnPool.Despawn(this.transform, 4f);
        }

        public void Accept(HeroSkills.IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit(this, skillData);
        }

        #region ALpha 2 - TALENT

        /// <summary> BUILD2_TALENT1:
        /// Aplica el talento bajar velocidad a personajes enemigos en forma general.
        /// </summary>
       private void EnableTalentSlowEnemiesBehaviour()
        {
            var enemies = match.GetEnemies(skillNatureParameters.team);
            for (int i = 0; i < enemies.Length; i++)
            {
                // Each machine slows only the enemy heroes it controls.
                if (enemies[i].heroNetwork.isLocalPlayer == false)
                    continue;

                NiflheimStates enemyState = new NiflheimStates();

                enemyState.playerID = enemies[i].GetPlayerNumber();

                // The slow's id is stored together with the player number so the disable step can
                // find the same state later.
                enemyState.stateID = enemies[i].heroCondition.StateManager.EnableSlow(false, false, settings.enemySpeedModifierTB2, 9999, true, null).id;

                slowEnemy.Add(enemyState);
            }
        }

        private void DisableTalentSlowEnemiesBehaviour()
        {
            for (int i = 0; i < slowEnemy.Count; i++)
            {
                // The hero is looked up again by player number rather than kept as a reference.
                var auxHero = match.GetHeroCharacter(slowEnemy[i].playerID);

                auxHero.heroCondition.StateManager.Disable(StateData.Type.Slow, slowEnemy[i].stateID, true);
            }

            slowEnemy.Clear();
        }
        #endregion

        private void FixedUpdate()
        {
            if (initFixedUpdate)
            {
                lastArrowTime += Time.fixedDeltaTime;

                // The counter resets to 0 rather than keeping the excess. With lancesFrequencyTB1
                // 0.5 and fixedDeltaTime 0.02, an arrow goes out about every 25 or 26 fixed steps.
                if (lastArrowTime > settings.lancesFrequencyTB1)
                {
                    lastArrowTime = 0;

                    SkillData arrowSkilldData = new SkillData(SkillData.SkillType.Aux1, SkillData.EventType.Spawn);
                    arrowSkilldData.sourcePosition = this.match.GetRandomPositionByTeam(skillNatureParameters.team);

                    // The direction runs from a point given by GetRandomPositionByTeam toward one
                    // from GetRandomPositionByEnemyTeam. It is not normalized, so its length is
                    // the distance between the two points.
                    arrowSkilldData.singleVector3 = this.match.GetRandomPositionByEnemyTeam(skillNatureParameters.team) - arrowSkilldData.sourcePosition;
                    arrowSkilldData.customTalent = false;
                    arrowSkilldData.customActivated = false;

                    this.iceArrowSkillController.controllable.SendSpawnController(arrowSkilldData);
                }
            }
        }

        #region HEPERS
        /// <summary>
        /// Pairs a player number with the id of the slow state placed on that player.
        /// </summary>
        private struct NiflheimStates
        {
            public int playerID;
            public int stateID;
        }

        #endregion
        
    }
}
