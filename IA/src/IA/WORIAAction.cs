/*
 * Abstract base for the AI's behavior-tree actions. On awake it caches the IA controller from the
 * same GameObject, along with the hero's controller, condition, movement, match and AI settings.
 * On each start it reads the controlling entity's difficulty and rolls the aim noise and the
 * distance value that subclasses use during OnUpdate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using Photon;

using DG.Tweening;

using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

using Type = System.Type;

namespace IA
{
    public abstract class WORIAAction : BehaviorDesigner.Runtime.Tasks.Action{
        protected IAController iaController;
        protected HeroCharacter heroCharacter;
        protected HeroController heroController;
        protected HeroCondition heroCondition;
        protected HeroMovement heroMovement;
        protected Match match;
        protected BallController nearestBall{
            get{
                return iaController.nearestBall;
            }
        }
        /// <summary>
        /// Random aim offset added to raw directions before normalizing. It is re-rolled on every
        /// OnStart, so it stays constant within one run of a task.
        /// </summary>
        protected Vector2 marginError;
        protected float maxDistanceToMiddle;
        private HeroController.EntityTypes iaDifficult;
        public override void OnAwake(){
            // Subclasses that override OnAwake call base.OnAwake first, because every cached
            // reference is set here and the later ones are read through heroCharacter.
            iaController = GetComponent<IAController>();
            heroCharacter = iaController.hero;
            heroController = heroCharacter.heroController;
            heroCondition = heroCharacter.heroCondition;
            heroMovement = heroCharacter.heroMovement;
            match = heroCharacter.match;
            settings = iaController.IASettings;
        }

        HeroCharacter.IASettings settings;
        public override void OnStart(){
            // The controlling entity value is cast to float as the curve input, so each difficulty
            // level reads its own point on the settings curves.
            iaDifficult = heroController.ControllingEntity;
            float marginErrorGrade = 0;
            if(iaController.isServing){
                marginErrorGrade = settings.marginErrorAtServe.Evaluate((float)iaDifficult);
            }else{
                marginErrorGrade = settings.maxMarginError.Evaluate((float)iaDifficult);
            }
            // Each axis is drawn independently in the range from -grade to grade. For example, a
            // grade of 0.2 shifts each axis by up to 0.2, which bends short raw directions more
            // than long ones.
            marginError = new Vector2( UnityEngine.Random.Range(-marginErrorGrade,marginErrorGrade) , UnityEngine.Random.Range(-marginErrorGrade,marginErrorGrade) );
            maxDistanceToMiddle = settings.minPercentageSkill.Evaluate((float)iaDifficult);
        }
    }
}
