/*
 * Base for AI conditional tasks. On awake it caches the IAController and, through its hero, the
 * controller, condition, movement, match and AI settings. On each start it rolls whether this run
 * fails its action, skill and special-shoot checks from difficulty-indexed percentage curves.
 * Subclasses read these protected fields and flags, and OnAwake must run before OnStart, which
 * uses heroController and settings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using BehaviorDesigner.Runtime.Tasks;
using IA;

namespace IA
{
    public abstract class WORIAConditional : Conditional
    {
        protected IAController iaController;
        protected HeroCharacter heroCharacter;
        protected HeroController heroController;
        protected HeroCondition heroCondition;
        protected HeroMovement heroMovement;

        /// <summary>
        /// Read from iaController on every access, so it always reflects the controller's current
        /// nearest ball.
        /// </summary>
        protected BallController nearestBall { get { return iaController.nearestBall; } }
        protected Match match;

        protected bool failAction;
        protected bool failSkill;
        protected bool failSpecialShoot;
        protected float maxDistanceToMiddle;


        HeroController.EntityTypes iaDifficult;

        HeroCharacter.IASettings settings;

        protected WORIAConditional() : base()
        {

        }

        public override void OnAwake()
        {
            iaController = GetComponent<IAController>();
            heroCharacter = this.iaController.hero;
            heroController = heroCharacter.heroController;
            heroCondition = heroCharacter.heroCondition;
            heroMovement = heroCharacter.heroMovement;
            match = heroCharacter.match;
            settings = iaController.IASettings;
        }

        public override void OnStart()
        {
            // Read on every start rather than on awake, so a change of controlling entity takes
            // effect on the next run; its integer value indexes the curves.
            iaDifficult = heroController.ControllingEntity;

            // While serving, action and special shoot never fail; the skill roll below runs in
            // both cases.
            if (!iaController.isServing)
            {
                // The curve gives a percentage for this difficulty; the check fails when a roll in
                // 0–100 exceeds it, e.g. a value of 70 fails about 30% of runs.
                failAction = settings.minPercentageAction.Evaluate((int)iaDifficult) < UnityEngine.Random.Range(0f, 100f);
                failSpecialShoot = settings.minPercentageSpecialShoot.Evaluate((int)iaDifficult) < UnityEngine.Random.Range(0f, 100f);
            }
            else
            {
                failAction = false;
                failSpecialShoot = false;
            }
            
            failSkill = settings.minPercentageSkill.Evaluate((int)iaDifficult) < UnityEngine.Random.Range(0f, 100f);
            // Takes its value from the same skill curve used for failSkill.
            maxDistanceToMiddle = settings.minPercentageSkill.Evaluate((int)iaDifficult);
        }
    }
}
