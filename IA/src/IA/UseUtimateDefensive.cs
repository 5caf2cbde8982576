/*
 * Behavior-tree action for the defensive ultimate. It fails unless the controller allows the
 * ultimate with the true flag and the hero is without the ball; then it calls Ultimate on the hero
 * controller and succeeds.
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
    [TaskCategory("Skill")]
    [TaskDescription("Utiliza su ultimate defensiva")]
    public class UseUtimateDefensive: WORIAAction{
        public UseUtimateDefensive(){
        }

        public override TaskStatus OnUpdate(){
            if(!iaController.CanUseUltimate(true)){
                return TaskStatus.Failure;
            }
            if(heroCharacter.HaveBall(true)){
                return TaskStatus.Failure;
            }
            heroController.Ultimate();
            return TaskStatus.Success;
        }
    }
}
