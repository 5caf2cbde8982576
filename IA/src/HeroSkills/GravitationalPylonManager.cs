/*
 * Skill manager for the gravitational pylon. CustomSend writes into the SkillData a random
 * position from the match for the team opposite the caster. InitializeController spawns the
 * settings prefab at that position from the pool and initializes its GravitationalPylonController
 * with the data, caster, settings, sound manager and pool. The skill is not instant, spawns one
 * controller, allows one at a time and lasts settings.duration.
 */
using UnityEngine;
using HeroSkills;
using ZythrallSKills;

namespace HeroSkills
{
	public class GravitationalPylonManager : IControllable, IControllableSimpleSpawn, IControllableTime, IControllableLimit, IControllableResetTime, ISkill
	{
		private GravitationalPylonSettings settings;

		private HeroCharacter heroCharacter;

		private PathologicalGames.SpawnPool spawnPool;

		private SoundManager soundManager;

		public GravitationalPylonManager(GravitationalPylonSettings settings, HeroCharacter heroCharacter, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
		{
			this.settings = settings;
			this.heroCharacter = heroCharacter;
			this.spawnPool = spawnPool;
			this.soundManager = soundManager;
		}

		public void CustomSend(SkillData skillData)
		{
			// Team 1 asks for team 2's position; any other team value asks for team 1's.
			skillData.sourcePosition = heroCharacter.match.GetRandomPositionByTeam(heroCharacter.GetTeam()==1?2:1);
		}

		public IController InitializeController (SkillData skillData, int index)
		{
			GravitationalPylonController result = spawnPool.Spawn(settings.prefaController,
			                                                      skillData.sourcePosition, 
			                                                      Quaternion.identity).GetComponent<GravitationalPylonController>();

			result.Initialize(skillData, heroCharacter, this.settings, this.soundManager, this.spawnPool);

			return result;
		}	
		
		public bool IsAInstantSkill() {
			return false;
		}
		
		public int NumberControllersSpawn(SkillData skillData) {
			return 1;
		}
		
		public int NumberControllersLimit() {
			return 1;
		}
		
		public float GetDuration() {
			return settings.duration;
		}	
		
		public void CustomResetTime() { }
	}
}
