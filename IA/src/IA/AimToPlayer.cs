/*
 * Behavior-tree action that aims the hero at a randomly chosen opponent on every tick. It adds the
 * base class's marginError before normalizing and stores the result as both the primary and the
 * secondary last direction.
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
    [TaskDescription("apunta a donde  hayan jugadores")]
    public class AimToPlayer: WORIAAction{
        private HeroCharacter[] enemies;
        public AimToPlayer(){
        }

        public override void OnAwake(){
            base.OnAwake();
            // The opponent list is fetched once on awake and reused on every update.
            enemies = match.GetEnemies(heroCharacter.GetTeam());
        }

        public override TaskStatus OnUpdate(){
            // Range with int arguments excludes the upper bound, so any index from 0 to Length-1
            // can be picked. The offset is measured from the task's own transform.
            Vector3 direction = enemies[UnityEngine.Random.Range(0,enemies.Length)].myTransform.position-transform.position;
            Vector2 vDirection = (new Vector2(direction.x,direction.z)+marginError).normalized;
            heroCharacter.SetLastDirection(vDirection);
            heroCharacter.SetSecondaryLastDirection(vDirection);
            return TaskStatus.Success;

        }

    }
}
