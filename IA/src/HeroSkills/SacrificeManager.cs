/*
 * Runs the Sacrifice ultimate. CustomSendAction adds a life steal modifier for the hero's team to
 * skillData, using the base coefficient plus the talent 2 increment, and registers it with the
 * hero network. CustomConfirmAction spawns the SacrificeCast effect on the hero's own goal. On the
 * local player only, it then sends a negative hp change for that goal.
 */
using UnityEngine;

namespace HeroSkills
{
    public class SacrificeManager : IAction, ISkill
    {
        private SacrificeSettings settings;

        private HeroCharacter heroCharacter;
        private HeroNetwork heroNetwork;
        private Match match;

        private PathologicalGames.SpawnPool spawnPool;

        private SoundManager soundManager;

        private Goal myGoal;

        public SacrificeManager(SacrificeSettings settings, HeroCharacter heroCharacter, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;

            this.heroCharacter = heroCharacter;
            this.heroNetwork = heroCharacter.heroNetwork;
            this.match = heroCharacter.match;

            this.spawnPool = spawnPool;
            this.soundManager = soundManager;

            // The own goal is looked up once, at construction, from the hero's team.
            this.myGoal = this.match.GetGoal(heroCharacter.GetTeam());
        }

        public void CustomSendAction(SkillData skillData)
        {
            float lifeStealCoef = this.settings.lifeStealCoef;
            if (this.heroCharacter.talentManager.build2UltimateOffensive)
            {
                lifeStealCoef += this.settings.lifeStealIncrement;
            }

            skillData.AddLifeStealModificator(this.heroCharacter.GetTeam(), lifeStealCoef);
            this.heroNetwork.RegisterOfflineSkillModifier(skillData);
        }

        public void CustomConfirmAction(SkillData skillData)
        {
            DarceySkills.SacrificeCast sacrifice = this.spawnPool.Spawn(this.settings.sacrificeCastPrefab).GetComponent<DarceySkills.SacrificeCast>();
            sacrifice.Initialize(this.myGoal, this.soundManager, this.spawnPool);

            // Only the local player's client sends the hp change, so it is sent once through
            // MatchNetwork rather than by every client.
            if (this.heroNetwork.isLocalPlayer)
            {
                float vitalitySacrificed = this.settings.vitalitySacrificed;

                if (this.heroCharacter.talentManager.build1UltimateOffensive)
                {
                    vitalitySacrificed -= this.settings.vitalitySacrificed * this.settings.sacrificeReduction;
                }

                // Keeps the sacrifice between 0 and the hp of the skill owner's goal minus 0.1.
                // For example, with 10 hp, at most 9.9 is taken.
                vitalitySacrificed = UnityEngine.Mathf.Clamp(vitalitySacrificed, 0, this.match.GetGoal(skillData.teamOwner).hp - 0.1f);
                this.match.MatchNetwork.SendAddHp(this.myGoal.goalNumber, this.heroCharacter.GetPlayerNumber(), SkillData.SkillType.UltimateOffensive, -vitalitySacrificed);
            }
        }
    }
}
