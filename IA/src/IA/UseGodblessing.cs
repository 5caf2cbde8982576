/*
 * Behavior-tree action that triggers the hero's god blessing and succeeds when CheckGodBlessing
 * allows it. Otherwise it fails without triggering anything.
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
    public class UseGodblessing: WORIAAction{
        public UseGodblessing(){
        }

        public override TaskStatus OnUpdate(){
            // The check gates the call, so GodBlessing is invoked only after a passing check.
            if(heroCharacter.CheckGodBlessing()){
                heroCharacter.GodBlessing();
                return TaskStatus.Success;
            }else{
                return TaskStatus.Failure;
            }
        }
    }
}
