/*
 * Runs the runic shield on the hero's own goal. On the local player, Initialize adds the shield
 * value to the goal and listens for ScoreGoal. When a goal leaves the shield at zero or less, a
 * despawn is broadcast through the server. StartEffect spawns the shield visual at the goal,
 * turned by team and stretched between the walls. FinishAction stops listening, and
 * FinishVisualEffect plays the destroy animation and gives the visual back to the pool.
 */
using HeroSkills;
using PathologicalGames;
using UnityEngine;

namespace ZythrallSkills
{
    public class RunicProtectionController : SkillsNature, IController
    {
        ZythrallSpecialTalentSettings settings;

        Goal goal;

        GameObject goalShield;

        public void Initialize(SkillData skillData, HeroCharacter heroCharacter, ZythrallSpecialTalentSettings settings, SpawnPool spawnPool)
        {
            Initialize(skillData, heroCharacter, soundManager, spawnPool);

           this.settings = settings;

            this.goal = this.match.GetGoal(heroCharacter.GetTeam());

            if (heroNetwork.isLocalPlayer)
            {
                // Only the local player adds the shield and subscribes, matching the unsubscribe
                // in FinishAction.
                goal.AddShield(settings.shieldValue);
                goal.ScoreGoal += OnRecievedGoal;
            }
        }

        public void StartEffect(SkillData skillData)
        {
            Vector3 goalPosition = goal.transform.position;
            // Team 1 turns the shield to 270 degrees, and the other team to 90.
            float shieldOffsetX = (skillNatureParameters.team == 1) ? 270 : 90;
            this.goalShield = spawnPool.Spawn(settings.shieldPrefabs).gameObject;
            goalShield.transform.position = goalPosition;
            goalShield.transform.rotation = Quaternion.Euler(0, shieldOffsetX, 0);
            // The shield spans the field's depth plus 1.5. Walls at z 8 and -8 give an x scale of
            // 17.5.
            float distanceBetweenGoals = Mathf.Abs(match.WallUp.z - match.WallDown.z);
            Vector3 scaleGoalShied = goalShield.transform.localScale;
            scaleGoalShied.x = distanceBetweenGoals + 1.5f;
            goalShield.transform.localScale = scaleGoalShied;
        }

        public void FinishAction(SkillData skillData)
        {
            if (heroNetwork.isLocalPlayer)
            {
                goal.ScoreGoal -= OnRecievedGoal;
            }
        }

        public void FinishVisualEffect(SkillData skillData)
        {
            goalShield.GetComponentInChildren<Animator>().SetBool("Destroy", true);
            // The visual is moved under the pool and despawned after 5 seconds, leaving time for
            // the destroy animation.
            goalShield.transform.SetParent(spawnPool.transform);
            spawnPool.Despawn(goalShield.transform, 5);
            // The reference is cleared once the pool owns the shield object.
            goalShield = null;
        }

        void OnRecievedGoal(float hp, float shield)
        {
            // Only the shield value decides this. The hp argument is not read.
            if (shield <= 0.0f)
            {
                if (heroNetwork.isLocalPlayer)
                {
                    SkillData cdata = new SkillData(skillNatureParameters.type, SkillData.EventType.Despawn);
                    cdata.groupIndex.Add(skillNatureParameters.index);

                    heroNetwork.SendSkillEvent(cdata, PhotonTargets.AllViaServer);
                }
            }
        }

        public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
        {
            iControllerVisitor.Visit((IController)this, skillData);
        }
    }
}
