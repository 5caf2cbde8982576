/*
 * Runs a multi-shot cast skill. Cast time, launch count and fire rate come from settings. SendCast
 * writes the launch count into the skill data. ConfirmCast turns on stun and silence immunity, and
 * CustomEndSkill turns it off again. Each new ball is placed in one of two hands according to its
 * index and gets a destroy effect and a ball effect from the pool. SendLaunch builds launch data
 * from the hero's last direction and position, with reduced damage and an optional critical bonus.
 * ConfirmPreLaunch then moves the hero to that recorded position.
 */
using UnityEngine;
using System;
using DG.Tweening;

namespace HeroSkills
{
    public class MadnessCoreManager : ICasteable, ILaunch, IMultiShot, IStopSkill, IFinishSkill, ISkill
    {
        MadnessCoreSettings settings;
        HeroCharacter heroCharacter;
        HeroNetwork heroNetwork;
        HeroCondition heroCondition;
        Zythrall heroVisual;
        Match match;
        PathologicalGames.SpawnPool spawnPool;

        public MadnessCoreManager(MadnessCoreSettings settings, HeroCharacter heroCharacter, Match match,  PathologicalGames.SpawnPool spawnPool) {
            this.settings = settings;
            this.heroCharacter = heroCharacter;
            this.heroCondition  = heroCharacter.heroCondition;
            this.heroNetwork = heroCharacter.heroNetwork;
            // The hero visual is cast to Zythrall, so construction throws if the hero's visual is
            // of another type.
            this.heroVisual = (Zythrall)heroCharacter.heroVisual;
            this.match = match;
            this.spawnPool = spawnPool;
        }

        // ICasteable
        public float GetCastTime()
        {
            return settings.castTime;
        }

        public void SendCast(SkillData skillData)
        {
            // The count is stored in the skill data during the send step, so the confirm side
            // works with the same number of launches.
            skillData.numLaunchs = LaunchsNumber();
        }

        public void ConfirmCast(SkillData skillData)
        {
            // Immunity turned on here is turned off in CustomEndSkill. Both calls go through the
            // same talent and local-player check.
            ActiveInmunity(true);
        }

        //ILaunch
        public int LaunchsNumber()
        {
            int returnValue = settings.launchsNumber;
            return returnValue;
        }

        public float RateTime()
        {
            return settings.rateTime;
        }

        public void CustomNewBall(SkillData skillData, BallController ballController) {

            BallVisual ballVisual = ballController.ballVisual;
            // Even indexes use the first hand and odd indexes use the second. Indexes 0, 1 and 2
            // go to first, second and first.
            if ((skillData.index % 2) == 0)
            {
                ballVisual.myTransform.SetParent(heroVisual.hands.transform);
            }
            else
            {
                ballVisual.myTransform.SetParent(heroVisual.secondHand.transform);
            }

            // A zero local position puts the ball exactly at the chosen hand's origin.
            ballVisual.myTransform.localPosition = Vector3.zero;

            // The destroy effect is spawned as a child of the ball, so it moves with the ball. The
            // ball visual is given the effect and the pool to manage it.
            MadnessCoreBallDestroyEffect destroyEffect = spawnPool.Spawn(settings.ballDestroyEffect.transform, ballVisual.myTransform.position, Quaternion.identity, ballVisual.myTransform).GetComponent<MadnessCoreBallDestroyEffect>();
            ballVisual.InitializeDestroyEffect(destroyEffect, spawnPool);

            MadnessCoreBallEffect ballEffect = spawnPool.Spawn(settings.ballEffect, ballVisual.myTransform.position, Quaternion.identity, ballVisual.myTransform).GetComponent<MadnessCoreBallEffect>();
            // The ball effect is also a child of the ball. Its local position is zeroed so it sits
            // centred on the ball.
            ballEffect.transform.localPosition = Vector3.zero;
            ballVisual.EnableCustomEffect(ballEffect, spawnPool);
        }

        public void SendLaunch(SkillData skillData)
        {
            HeroNormalLaunchData steraLaunch = new HeroNormalLaunchData();
            steraLaunch.direction = heroCharacter.GetLastDirection();
            steraLaunch.position = heroCharacter.myTransform.position;
            steraLaunch.isSkill = true;
            steraLaunch.playSound = false;
            steraLaunch.withAnimation = false;
            steraLaunch.animationDuration = 0.5f;

            // The reduction is passed as a negative modifier. A setting of 0.3 becomes -0.3.
            steraLaunch.EnableDamageModifier(-settings.madnessCoreDamageReduction);
            // The critical-probability bonus is added only when the build1 offensive ultimate
            // talent is active.
            if (heroCharacter.talentManager.build1UltimateOffensive)
            {
                steraLaunch.EnableCriticProbabilityModificator(settings.addedCriticalProbability, false);
            }
            skillData.normalLaunchData = steraLaunch;
            // The hero's position at send time becomes the source position that ConfirmPreLaunch
            // uses later.
            skillData.sourcePosition = steraLaunch.position;
        }

        public void ConfirmPreLaunch(SkillData skillData)
        {
            // Moving the hero to the sent position makes the launch start from the place recorded
            // at send time.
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

        public void CustomEndSkill()
        {
            ActiveInmunity(false);
        }

        void ActiveInmunity(bool active)
        {
            // Immunity changes only for the local player and only with the build2 offensive
            // ultimate talent. Otherwise both calls do nothing.
            if (heroNetwork.isLocalPlayer && heroCharacter.talentManager.build2UltimateOffensive)
            {
                heroCondition.StateManager.SetInmune(StateData.Type.Stun, active, true);
                heroCondition.StateManager.SetInmune(StateData.Type.Silence, active, true);
            }
        }
    }
}
