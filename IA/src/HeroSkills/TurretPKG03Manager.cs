/*
 * Builds the turret ultimate, where each use spawns one turret and only one may exist at a time.
 * The turret lasts for a duration that a talent can extend. CustomSend attaches team-wide speed
 * and damage bonuses to the skill data, plus an optional critical-probability modifier aimed at
 * the other team. InitializeController then places the turret at a fixed position, mirrored for
 * team 1, and hands it the skill data and services.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class TurretPKG03Manager : IControllable, IControllableSimpleSpawn, IControllableEvent,IControllableTime, IControllableLimit, IControllableResetTime, ISkill
    {
        private TurrentPKG03Settings settings;

        private GameSettings gameSettings;
        private HeroCharacter heroCharacter;
        private PathologicalGames.SpawnPool spawnPool;
        private SoundManager soundManager;
        private Match match;
        
        public TurretPKG03Manager( TurrentPKG03Settings settings, HeroCharacter heroCharacter,
            Match match,
            PathologicalGames.SpawnPool spawnPool,
            SoundManager soundManager, GameSettings gameSettings
            )
        {
            this.gameSettings = gameSettings;
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.match = match;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public int NumberControllersSpawn(SkillData skillData)
        {
            // One turret per use; with NumberControllersLimit also returning 1, a second one
            // cannot coexist.
            return 1;
        }

        public void CustomSend(SkillData skillData)
        {
            // Shared multiplier for both bonuses: with t2PercentageReduction 0.25, the build2
            // talent leaves 0.75 of speedBonification and damageBonification.
            float reduction = 1f;

            if( heroCharacter.talentManager.build2UltimateOffensive)
            {
                reduction -= settings.t2PercentageReduction;
            }
            skillData.AddSpeedModificator( heroCharacter.GetTeam(), settings.speedBonification * reduction);

            skillData.AddDamageModificator(heroCharacter.GetTeam(), settings.damageBonification * reduction, true);

            
            if( heroCharacter.talentManager.build1UltimateOffensive)
            {
                // The modifier targets the opposing team: owner 1 gives team 2, any other owner
                // gives team 1.
                skillData.AddCriticProbabilityModificator( (skillData.teamOwner == 1)? 2: 1, settings.criticalReduction, true);
            }
            
        }

        public bool IsAInstantSkill()
        {
            return false;
        }
        
        public IController InitializeController(SkillData skillData, int index)
        {
            // Single and double network modes use different base positions from the settings.
            Vector3 position = (gameSettings.GameNetworkSettings.singleMode)? settings.turretPositionSingle: settings.turretPositionDoble;
            if( skillData.teamOwner == 1)
            {
                // Flipping x places team 1's turret at the mirror image across x = 0: a base x of
                // 6 becomes -6.
                position.x = position.x * -1;
            }
            
            PryckonSkills.TurretPKG03Controller controller = spawnPool.Spawn(settings.turretPrefab, position, Quaternion.identity).GetComponent<PryckonSkills.TurretPKG03Controller>();
            controller.Initialize(skillData, heroCharacter, settings, soundManager, spawnPool, match, gameSettings);
            return controller;
        }

        public float GetDuration()
        {
            float timer = settings.duration;
            // Example: duration 10 and extraDuration 5 give 15 with the build2 talent, otherwise
            // 10.
            if( heroCharacter.talentManager.build2UltimateOffensive)
            {
                timer += settings.extraDuration;
            }
            return timer;
        }

        public int NumberControllersLimit()
        {
            return 1;
        }

        public void CustomResetTime()
        {
        }
    }
}
