/*
 * Behavior-tree action that fires the hero's basic skill in its defensive form. It fails when the
 * controller reports the basic as unusable with the true flag or when the hero holds the ball;
 * otherwise it calls DoBasic and succeeds.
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
    [TaskDescription("Utiliza su skill básico defensivo")]
    [TaskCategory("Skill")]
    public class UseBasicDefensive: WORIAAction{
        public UseBasicDefensive(){
        }

        public override TaskStatus OnUpdate(){
            if(!iaController.CanUseBasic(true)){
                return TaskStatus.Failure;
            }
            if(heroCharacter.HaveBall(true)){
                return TaskStatus.Failure;
            }
            iaController.DoBasic();
            return TaskStatus.Success;
        }
    }
}
