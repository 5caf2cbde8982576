/*
 * Plays the presentation of the Zeus Storm ultimate on the hero's visual. BeginCast starts the
 * storm sound event, the ball idle pose and the ZeusStorm animator flag. It also starts a
 * coroutine on the hero that, after 0.7 seconds, spawns the summon effect at the hero's hands
 * facing a team-dependent direction and attaches a Zeus ball effect to the match ball. EndCast
 * despawns the summon after 1.5 seconds and BeginLaunch plays the launch sound. EndSkill stops the
 * coroutine if it is still pending, clears the animator flag and stops the sound event.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using FMOD.Studio;

namespace HeroSkills
{
    public class ZeusStormVisual : ICasteableVisual, ILaunchVisual, IFinishVisual, ISkillVisual
    {

        private EventInstance zeusStormEvent;
        private Coroutine zeusStormParticleEffect;

        Transform summonZeus; //Referncia al rayo que cae al empezar el cast
        private ZeusStormSettings settings;
        private Korban heroVisual;
        private SoundManager soundManager;
        private Match match;

        public ZeusStormVisual(Korban heroVisual, ZeusStormSettings settings, SoundManager soundManager, Match match)
        {
            this.heroVisual = heroVisual;
            this.settings = settings;
            this.soundManager = soundManager;
            this.match = match;
        }

        public void BeginCast(SkillData skillData)
        {
            // Sound calls are skipped when no SoundManager was passed in. The event handle is kept
            // so EndSkill can stop it.
            if (soundManager != null) zeusStormEvent = soundManager.PlayEvent(SoundManager.SoundType.KorbanZeusStorm, heroVisual.myTransform.position, string.Empty);
            heroVisual.anim.Play("IdleBall");
            heroVisual.anim.SetBool("ZeusStorm", true);
            // The coroutine runs on the hero's MonoBehaviour, and its handle is kept so EndSkill
            // can stop it if the skill ends before the delay is over.
            zeusStormParticleEffect = heroVisual.StartCoroutine(ZeusStormParticleEffect(0.7f));
        }

        public IEnumerator ZeusStormParticleEffect(float time)
        {
            yield return SyncClock.Instance.WaitForRealSeconds(time);

            summonZeus = heroVisual.spawnPool.Spawn(settings.summonPrefab);
            summonZeus.position = heroVisual.hands.transform.position;
            // Team 1 turns the summon to yaw 70 and any other team to yaw 340; both use pitch 300.
            if (heroVisual.heroCharacter.GetTeam() == 1)
            {
                summonZeus.eulerAngles = new Vector3(300, 70, 0);
            }
            else
            {
                summonZeus.eulerAngles = new Vector3(300, 340, 0);
            }

            ZeusBallEffect zeusEffect = heroVisual.spawnPool.Spawn(settings.ballEffectPrefab).GetComponent<ZeusBallEffect>();
            // The ball visual receives the effect together with the pool, which ZeusBallEffect
            // later uses to return itself.
            match.ball.ballVisual.EnableCustomEffect(zeusEffect, heroVisual.spawnPool);
        }

        public void EndCast(SkillData skillData)
        {
            heroVisual.spawnPool.Despawn(summonZeus, 1.5f);
            // Clearing the reference means the next cast starts with no summon recorded.
            summonZeus = null;
        }

        public void BeginLaunch(SkillData skillData)
        {
            if (soundManager != null) soundManager.PlayOneShotSound(SoundManager.SoundType.KorbanZeusLaunch, heroVisual.myTransform.position, string.Empty, string.Empty);
        }

        public void EndLaunch()
        {
        }

        public void EndSkill()
        {
            // Stopping the coroutine prevents a late summon and ball effect when the skill ends
            // within the 0.7-second wait.
            if (zeusStormParticleEffect != null) heroVisual.StopCoroutine(zeusStormParticleEffect);
            heroVisual.anim.SetBool("ZeusStorm", false);
            if (soundManager != null) soundManager.StopEvent(zeusStormEvent, true);
        }
    }
}
