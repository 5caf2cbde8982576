/*
 * Behavior-tree action that fires the hero's basic skill in its offensive form. It fails unless
 * the controller allows the basic with the false flag and the hero holds the ball; then it calls
 * DoBasic and succeeds.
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
    [TaskDescription("Utiliza su skill básico ofensivo")]
    [TaskCategory("Skill")]
    public class UseBasicOfensive: WORIAAction{
        public UseBasicOfensive(){
        }

        public override TaskStatus OnUpdate(){
            if(!iaController.CanUseBasic(false)){
                return TaskStatus.Failure;
            }
            if(!heroCharacter.HaveBall(true)){
                return TaskStatus.Failure;
            }
            iaController.DoBasic();
            return TaskStatus.Success;
        }
    }
}
