/*
 * Runs the infected floor once it is spawned. Initialize sizes and colours the particle floor for
 * the caster's team, then applies movement and stamina states to the heroes this client controls.
 * With the second-build talent, it also registers the skill data as an offline modifier.
 * FinishAction removes those states by the ids it stored and unregisters the modifier.
 * FinishVisualEffect stops the sound and particles and returns the object to the pool after a
 * delay. The two state lists are the only record of what must be undone, so FinishAction has to
 * run on the same instance that was initialized.
 */
using System.Collections.Generic;
using HeroSkills;
using HeroStates;
using PathologicalGames;
using UnityEngine;

namespace MendelaeSkills
{
    public class BiomatterInfectionController : SkillsNature, IController, IControllableTime, ISkill
    {
        /// <summary>
        /// Replaces the prefab scale whenever team 1 does not have exactly one hero.
        /// </summary>
        [Tooltip("Tamaño de la habilidad para las arenas de 2vs2.")]
        [SerializeField]
        Vector3 scaleDouble;
        [SerializeField]
        [Tooltip("Colores que pilla la habilidad en función del team.")]
        public Color32 colorTeam1;
        [Tooltip("Colores que pilla la habilidad en función del team.")]
        public Color32 colorTeam2;

        ParticleSystemRenderer particleRenderer;
        ParticleSystem particle;

        bool init;

        /// <summary>
        /// Pairs a player number with the id the state manager returned. RemoveStates needs both to
        /// find the hero and disable that exact state.
        /// </summary>
        struct BiomatterStates            
        {
            public int playerID;
            public int stateID;
        }

        /// <summary>
        /// movementStates mixes allies' accelerate states with rivals' slow states; RemoveStates
        /// tells them apart by the hero's team.
        /// </summary>
        List<BiomatterStates> movementStates;
        List<BiomatterStates> regenerationStates;
        int teamSize;

        FMOD.Studio.EventInstance biomatterInfectionSoundEvent;
        BiomatterInfectionSettings settings;

        ParticleSystem.MainModule mainModule;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, BiomatterInfectionSettings settings, SoundManager soundManager, SpawnPool pool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);
            this.settings = settings;
            movementStates = new List<BiomatterStates>();
            regenerationStates = new List<BiomatterStates>();

            particleRenderer = GetComponent<ParticleSystemRenderer>();
            particle = GetComponent<ParticleSystem>();
            // With two heroes in team1 the floor takes scaleDouble; with a null match it keeps the
            // prefab scale.
            if (match != null && match.team1.Length != 1)
            {
                myTransform.localScale = scaleDouble;
            }
           
            this.soundManager = soundManager;
            this.spawnPool = pool;

            talentManager = heroCharacter.talentManager;
            heroNetwork = heroCharacter.heroNetwork;

            mainModule = particle.main;
            // Team 1 uses colorTeam1, scrolls the material at _SpeedU -0.25, turns 180 degrees
            // about Y and sits at height 0.1. Every other team uses colorTeam2, +0.25, no Y turn
            // and height 0.3. Either way the floor is placed over the world origin, not at the
            // caster.
            if (skillNatureParameters.team == 1)
            {
                mainModule.startColor = new ParticleSystem.MinMaxGradient(colorTeam1);
                particleRenderer.material.SetFloat("_SpeedU", -0.25f);

                myTransform.rotation = Quaternion.Euler(90, 180, 0);
                myTransform.position = new Vector3(0, 0.1f, 0);
            }
            else
            {
                mainModule.startColor = new ParticleSystem.MinMaxGradient(colorTeam2);
                particleRenderer.material.SetFloat("_SpeedU", 0.25f);
                myTransform.rotation = Quaternion.Euler(90, 0, 0);
                myTransform.position = new Vector3(0, 0.3f, 0);
            }

            particle.Play();
            EnableStates();

            // Only the local player's instance registers the modifier. FinishAction removes it
            // under the same condition, reading the talent flag from the same talent manager.
            if (heroNetwork.isLocalPlayer && talentManager.build2UltimateOffensive)
            {
                heroNetwork.RegisterOfflineSkillModifier(skillData);
            }

            init = true;
        }

        public void StartEffect(SkillData skillData)
        {
            if (soundManager != null)
            {
                // The sound plays at Vector3.zero. Its instance is kept so FinishVisualEffect can
                // stop it.
                biomatterInfectionSoundEvent = soundManager.PlayEvent(SoundManager.SoundType.MendelaeInfectedFloor, Vector3.zero, string.Empty);
            }
        }

        public float GetDuration()
        {
            return settings.duration;
        }

        public void FinishAction(SkillData skillData)
        {
            RemoveStates();

            if (heroNetwork.isLocalPlayer && talentManager.build2UltimateOffensive)
            {
                heroNetwork.RemoveOfflineSkillModifier(skillData);
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            if (soundManager != null)
            {
                soundManager.StopEvent(biomatterInfectionSoundEvent, true);
            }

            particle.Stop();
            // The object goes back to the pool after a 5 second delay, after emission has stopped.
            spawnPool.Despawn(myTransform, 5f);
        }

        void EnableStates()
        {
            // Team 1's length is used as the size of both teams, so both arrays are indexed up to
            // that count.
            teamSize = match.team1.Length;

            HeroCharacter[] team = (skillNatureParameters.team == 1) ? match.team1 : match.team2;
            HeroCharacter[] rival = (skillNatureParameters.team == 1) ? match.team2 : match.team1;

            for (int i = 0; i < teamSize; i++)
            {
                // States are applied only to heroes that are the local player on this client. Each
                // id returned is stored with the hero's player number.
                if (talentManager.build1UltimateOffensive && team[i].heroNetwork.isLocalPlayer)
                {
                    BiomatterStates biomatter = new BiomatterStates();
                    // Stamina regeneration is given only to allies, and only with the first-build
                    // talent. It is recorded in regenerationStates, not movementStates.
                    biomatter.stateID = team[i].heroCondition.StateManager.EnableStaminaRegMod(false, false, settings.staminaRegenSpeed, 9999f, true, null).id;
                    biomatter.playerID = team[i].GetPlayerNumber();

                    regenerationStates.Add(biomatter);                    
                }

                if (team[i].heroNetwork.isLocalPlayer)
                {
                    BiomatterStates biomatter = new BiomatterStates();
                    biomatter.stateID = team[i].heroCondition.StateManager.EnableAccelerate(false, false, settings.allyMovementSpeedIncrement, 9999f, true, null).id;
                    biomatter.playerID = team[i].GetPlayerNumber();

                    movementStates.Add(biomatter);
                }

                // The rival at the same index gets the slow, so one loop walks both teams in step.
                if (rival[i].heroNetwork.isLocalPlayer)
                {
                    BiomatterStates biomatter = new BiomatterStates();
                    biomatter.stateID = rival[i].heroCondition.StateManager.EnableSlow(false, false, settings.enemyMovementSpeedReduction, 9999f, true, null).id;
                    biomatter.playerID = rival[i].GetPlayerNumber();

                    movementStates.Add(biomatter);
                }
            }
        }

        void RemoveStates()
        {
            // Heroes are looked up again by player number at removal time, so each stored id is
            // disabled on the hero it was enabled on.
            for (int i = 0; i < regenerationStates.Count; i++)
            {
                HeroCharacter hero= match.GetHeroCharacter(regenerationStates[i].playerID);
                hero.heroCondition.StateManager.Disable(StateData.Type.StaminaRegMod, regenerationStates[i].stateID, true);
            }
            regenerationStates.Clear();

            for (int i = 0; i < movementStates.Count; i++)
            {
                HeroCharacter hero = match.GetHeroCharacter(movementStates[i].playerID);
                // An ally's entry holds an Accelerate state and a rival's entry a Slow state, so
                // the team decides which type to disable. Both lists are cleared, so a repeat call
                // disables nothing.
                if (hero.GetTeam() == skillNatureParameters.team)
                {
                    hero.heroCondition.StateManager.Disable(StateData.Type.Accelerate, movementStates[i].stateID, true);
                }
                else
                {
                    hero.heroCondition.StateManager.Disable(StateData.Type.Slow, movementStates[i].stateID, true);
                }
            }
            movementStates.Clear();
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            // Double dispatch: the visitor's overload for this controller type is the one that
            // runs.
            iControllerVisitor.Visit(this, skillData);
        }
    }
}
