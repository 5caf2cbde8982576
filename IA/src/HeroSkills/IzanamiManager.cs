/*
 * Runs the Izanami multi-launch skill. Before the cast it fixes how many launches follow. For each
 * launch it picks a random direction and a random spot on the hero's own team side, then moves the
 * hero there. SendLaunch must run before ConfirmPreLaunch, because the latter copies the
 * sourcePosition chosen by the former into both the launch data and the hero's transform. Each new
 * ball also gets a clone destroy effect spawned as its child.
 */
using PathologicalGames;
using UnityEngine;

namespace HeroSkills
{
    public class IzanamiManager : ICasteable, ILaunch, IMultiShot, IStopSkill, ISkill
    {
        private RyunosukeSettings settings;
        private HeroCharacter heroCharacter;
        private HeroCondition heroCondition;
        private Match match;

        private SpawnPool spawnPool;

        public IzanamiManager( RyunosukeSettings settings, HeroCharacter heroCharacter, Match match, PathologicalGames.SpawnPool spawnPool)
        {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            heroCondition = heroCharacter.heroCondition;
            this.match = match;
            this.spawnPool = spawnPool;
        }

        public float GetCastTime()
        {
            return settings.izanamiSettings.castTime;
        }

        public void SendCast(SkillData skillData)
        {
            // The launch count is stored on skillData here, once, at cast time.
            skillData.numLaunchs = LaunchsNumber();
        }

        public void ConfirmCast(SkillData skillData)
        {
        }

        public int LaunchsNumber()
        {
            // Base count plus the talent bonus: with launchsNumber 3 and launchsTalentAdd 2, a
            // hero with build2UltimateOffensive gets 5 launches, otherwise 3.
            int number = settings.izanamiSettings.launchsNumber;
            if( heroCharacter.talentManager.build2UltimateOffensive)
            {
                number += settings.izanamiSettings.launchsTalentAdd;
            }
            return number;
        }

        public float RateTime()
        {
            return settings.izanamiSettings.rateTime;
        }

        public void CustomNewBall(SkillData skillData, BallController ballController)
        {
            BallVisual ballVisual = ballController.ballVisual;
            // Parented to the ball's transform so the effect moves with the ball; its component is
            // handed to the ball visual together with the pool it came from.
            RyunosukeCloneBallDestroyEffect controller = spawnPool.Spawn(settings.ballDestroyEffect.transform, ballVisual.myTransform.position, Quaternion.identity, ballVisual.myTransform).GetComponent<RyunosukeCloneBallDestroyEffect>();
            ballVisual.InitializeDestroyEffect(controller, spawnPool);
        }

        public void SendLaunch(SkillData skillData)
        {
            HeroNormalLaunchData launchData = new HeroNormalLaunchData();
            launchData.direction = heroCondition.RandomLaunchDirection();
            launchData.isSkill = true;
            
            // The launch sound is played by IzanamiVisual.BeginLaunch instead of by the launch
            // data.
            launchData.playSound = false;
            if( heroCharacter.talentManager.build1UltimateOffensive == false)
            {
                //aqui borrar el crítico si no tiene talento
                launchData.EnableCriticProbabilityModificator(0, true);
            }

            skillData.normalLaunchData = launchData;
            // Each launch draws a new random spot on the team's side, so the hero changes place
            // between launches.
            skillData.sourcePosition = match.GetRandomPositionByTeam(heroCharacter.GetTeam());
        }

        public void ConfirmPreLaunch(SkillData skillData)
        {
            skillData.normalLaunchData.position = skillData.sourcePosition;
            // The hero itself is moved to the spot, so the ball and the hero start from the same
            // point.
            heroCharacter.myTransform.position = skillData.sourcePosition;
        }

        public void ConfirmPostLaunch(SkillData skillData)
        {
        }

        public void EndLaunch()
        {

        }

        public void SendStopSkill(SkillData skillData)
        {
        }

        public void ConfirmStopSkill(SkillData skillData)
        {
        }

    }
}
