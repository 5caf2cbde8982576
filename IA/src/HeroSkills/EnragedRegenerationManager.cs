/*
 * Grants energy-regeneration modifiers to the caster's team when the skill is confirmed, and
 * removes them when the round ends. CustomConfirmAction gives a modifier to every team member
 * whose hero is the local player, at the caster rate for the caster and the ally rate for the
 * others, and stores each returned id. CustomEndRound walks the team again in the same order,
 * disables those ids and clears the list, so each confirm needs an end round before the next
 * confirm.
 */
using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class EnragedRegenerationManager : IAction, IEndRound, ISkill
    {
        private MendelaeSpecialTalentSettings settings;
        private HeroCharacter heroCharacter;
        private HeroVisual heroVisual;

        private SpawnPool spawnPool;
        private SoundManager soundManager;
        /// <summary>
        /// Modifier ids in the order the local team players came from GetAllPlayers; CustomEndRound
        /// relies on that order to give each player back its own id.
        /// </summary>
        private List<int> specialRegenerationIds;


        public EnragedRegenerationManager(MendelaeSpecialTalentSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
            specialRegenerationIds = new List<int>();
        }

        //Se activa un modificador de regeneración de energía para todos en el equipo la duración es hasta el final de la ronda
        public void CustomSendAction(SkillData skillData)
        {
        }

        public void CustomConfirmAction(SkillData skillData)
        {
            HeroCharacter[] teamPlayers = heroCharacter.match.GetAllPlayers(heroCharacter.GetTeam()); //Devuelve todos los jugadores del equipo

            for (int i = 0; i < teamPlayers.Length; i++)
            {
                // Only heroes that are the local player get a modifier, so only their ids are
                // stored.
                if (teamPlayers[i].heroNetwork.isLocalPlayer)
                {
                    if (teamPlayers[i].GetPlayerNumber() != heroCharacter.GetPlayerNumber())
                    {
                        specialRegenerationIds.Add(teamPlayers[i].heroCondition.StateManager.EnableEnergyRegMod(false, false, settings.energyIncrementAlly, 9999f, true).id);
                    }
                    else
                    {
                        specialRegenerationIds.Add(teamPlayers[i].heroCondition.StateManager.EnableEnergyRegMod(false, false, settings.energyIncrementCaster, 9999f, true).id);
                    }
                }
            }
        }

        public void CustomEndRound()
        {
            HeroCharacter[] teamPlayers = heroCharacter.match.GetAllPlayers(heroCharacter.GetTeam()); //Devuelve todos los jugadores del equipo

            int idIndex = 0;
            // idIndex advances only on local players, using the same filter as
            // CustomConfirmAction. For example, with A remote and B and C local, ids[0] goes to B
            // and ids[1] to C. The count check ends the loop once every stored id is used.
            for (int i = 0; i < teamPlayers.Length && idIndex < specialRegenerationIds.Count; i++)
            {
                if (teamPlayers[i].heroNetwork.isLocalPlayer)
                {
                    teamPlayers[i].heroCondition.StateManager.Disable(StateData.Type.EnergyRegMod, specialRegenerationIds[idIndex], true);
                    idIndex++;
                }
            }
            specialRegenerationIds.Clear();
        }
    }
}
