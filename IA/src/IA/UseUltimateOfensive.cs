/*
 * Behavior-tree action for the offensive ultimate. It fails unless the controller allows the
 * ultimate with the false flag and the hero holds the ball; then it calls Ultimate on the hero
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
    [TaskDescription("Utiliza su ultimate ofensiva")]
    public class UseUltimateOfensive: WORIAAction{
        public UseUltimateOfensive(){
        }

        public override TaskStatus OnUpdate(){
            if(!iaController.CanUseUltimate(false)){
                return TaskStatus.Failure;
            }
            if(!heroCharacter.HaveBall(true)){
                return TaskStatus.Failure;
            }
            heroController.Ultimate();
            return TaskStatus.Success;
        }
    }
}
