/*
 * While gameplay is active, the local player's copy keeps sending heal requests for the hero's own
 * goal at a fixed interval. A SyncClock coroutine drives the loop, starting when the action is
 * confirmed and stopping at round end. Separately, a ConfirmInteract event plays two short pooled
 * effects: a shield at the goal and a glow fixed to the hero's core. The goal is found once, in
 * the constructor, from the hero's team. The coroutine handle is the only state kept between the
 * confirm and the end of the round.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
namespace HeroSkills
{
    public class GemPowerManager : IAction, IEndRound, ICustomEvent, ISkill
    {
        ZythrallSpecialTalentSettings settings;
        HeroCharacter heroCharacter;
        Zythrall heroVisual;
        Match match;
        SpawnPool spawnPool;
        Goal goal;
        GameObject goalShield;
        Coroutine specialTalentHealth;


        public GemPowerManager(ZythrallSpecialTalentSettings settings, HeroCharacter heroCharacter, Zythrall heroVisual, Match match, SpawnPool spawnPool) {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.heroVisual = heroVisual;
            this.match = match;
            this.spawnPool = spawnPool;
            // The goal is looked up only once, here, so every later heal and effect targets the
            // goal of the team the hero had at construction.
            this.goal = match.GetGoal(heroCharacter.GetTeam());
        }

        public void CustomSendAction(SkillData skillData)
        {
        }

        public void CustomConfirmAction(SkillData skillData) {
            // Only the copy held by the local player starts the loop, so heal requests come from
            // one client and not from every client that holds this hero.
            if (heroCharacter.heroNetwork.isLocalPlayer)
            {
                // The class has no MonoBehaviour base, so the coroutine runs on the SyncClock
                // instance. The handle is kept so CustomEndRound can stop it.
                specialTalentHealth = SyncClock.Instance.StartCoroutine(SpecialTalentHealth());
            }        
        }

        public void CustomEndRound() {
            // The handle stays null when this client is not the local player or no confirm has
            // happened, and then nothing is stopped.
            if (specialTalentHealth != null) {
                SyncClock.Instance.StopCoroutine(specialTalentHealth);
            }
        }

        IEnumerator SpecialTalentHealth() {
            // The gameplay check runs before each send, so the loop also ends by itself once
            // gameplay stops.
            while (match.IsGameplayActive())
            {
                match.MatchNetwork.SendAddHp(goal.goalNumber, heroCharacter.GetPlayerNumber(), SkillData.SkillType.Special2, settings.HealthAmmount);
                // The wait comes after the send, so the first heal goes out at once. With a
                // frequency of 2, sends fall at 0, 2 and 4 seconds for as long as gameplay stays
                // active.
                yield return SyncClock.Instance.WaitForRealSeconds(settings.HealthFrequency);
            }
        }

        public void ManageEvent(SkillData skillData) {

            switch (skillData.eventType)
            {
                // ConfirmInteract is the only event that does anything. Every other event type is
                // ignored.
                case SkillData.EventType.ConfirmInteract:
                    SpecialTalentHealthEffect();
                    break;
                default:
                    break;
            }
        }

        public void SpecialTalentHealthEffect() {
            // The shield uses the prefab's own rotation and returns to the pool after 3 seconds.
            Transform goalShield = spawnPool.Spawn(settings.shieldHealTalentPrefab, goal.transform.position, settings.shieldHealTalentPrefab.transform.rotation);
            spawnPool.Despawn(goalShield, 3);

            Transform fireball = spawnPool.Spawn(settings.glowHealTalentPrefab, heroVisual.coreReference.position, settings.glowHealTalentPrefab.transform.rotation);
            // After parenting, the local scale is reset to one, so the glow takes its size from
            // the core and follows it.
            fireball.parent = heroVisual.coreReference;
            fireball.localScale = Vector3.one;
            // Passing the pool's transform moves the glow back under the pool when it despawns, so
            // it does not stay attached to the hero core.
            spawnPool.Despawn(fireball, 3, spawnPool.transform);
        }

    }
}
