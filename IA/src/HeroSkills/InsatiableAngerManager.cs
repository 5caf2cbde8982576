/*
 * Reacts to the PreventFinish event of the goal that belongs to the hero's team. Confirming the
 * skill subscribes the handler, and the end of the round removes it. When the event fires outside
 * online mode, the handler first detaches itself and sets that goal's hp to 0.1. In every mode it
 * then spawns a prefab at a fixed point near the field centre, schedules that prefab's despawn and
 * plays a one-shot sound at the hero's position.
 */
using UnityEngine;
using PathologicalGames;

namespace HeroSkills
{
    public class InsatiableAngerManager : IAction, IEndRound, ISkill
    {
        //Atributos
        private KorbanSpecialTalentSettings settings;
        private GameSettings gameSettings;
        private HeroCharacter heroCharacter;
        private HeroVisual heroVisual;
        private Match match;
        private SpawnPool spawnPool;
        private SoundManager soundManager;

        public InsatiableAngerManager(KorbanSpecialTalentSettings settings, GameSettings gameSettings, HeroCharacter heroCharacter, Match match, SpawnPool spawnPool, SoundManager soundManager)
        {
            this.settings = settings;
            this.gameSettings = gameSettings;
            this.heroCharacter = heroCharacter;
            this.match = match;
            this.spawnPool = spawnPool;
            this.soundManager = soundManager;
        }

        public void CustomSendAction(SkillData skillData)
        {

        }

        public void CustomConfirmAction(SkillData skillData)
        {
            // The subscription lasts until CustomEndRound or, offline, until the handler fires.
            // Confirming twice in one round adds the handler twice, so it then runs twice for each
            // event.
            match.GetGoal(heroCharacter.GetTeam()).PreventFinish += ActivateInsatiableAnger;
        }

        public void CustomEndRound()
        {
            // Removing a handler that is not subscribed does nothing for C# events, so this line
            // also works after the offline path has already detached the handler.
            match.GetGoal(heroCharacter.GetTeam()).PreventFinish -= ActivateInsatiableAnger;
        }

        private void ActivateInsatiableAnger(int goalNumber)
        {

            if (!gameSettings.GameNetworkSettings.onlineMode)
            {
                // Detaching first makes the effect fire once per confirm in offline play. The hp
                // assignment then leaves the goal with a small positive value instead of the value
                // that raised the event.
                match.GetGoal(heroCharacter.GetTeam()).PreventFinish -= ActivateInsatiableAnger;
                match.GetGoal(heroCharacter.GetTeam()).hp = 0.1f;
            }

            Vector3 targetPosition = new Vector3(0f, 0f, 5.3f);
            Quaternion spawnRotation;

            // Goal 1 gets a 120-degree yaw and any other goal number keeps the identity rotation.
            // The spawn point is the same for both.
            if (goalNumber == 1)
            {
                spawnRotation = Quaternion.Euler(0f, 120f, 0f);
            }
            else
            {
                spawnRotation = Quaternion.Euler(0f, 0f, 0f);
            }

            Transform insatiableAngerTransform = spawnPool.Spawn(settings.insatiableAngerPrefab, targetPosition, spawnRotation);

            // The despawn is scheduled at once with a 7-second delay, so the pool reclaims the
            // instance without any further call.
            spawnPool.Despawn(insatiableAngerTransform, 7f);

            soundManager.PlayOneShotSound(SoundManager.SoundType.KorbanInsatiableWrath, heroCharacter.myTransform.position, string.Empty, string.Empty);

        }
    }
}
