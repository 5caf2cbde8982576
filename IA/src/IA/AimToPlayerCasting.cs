/*
 * Behavior-tree action that aims the hero at an opponent who is casting a skill. When the first
 * two opponents are not casting, it falls back to a random one. The offset from the hero, with
 * marginError added and then normalized, becomes both last directions.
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
    [TaskDescription("apunta al jugador casteando")]
    [TaskCategory("Skill")]
    public class AimToPlayerCasting: WORIAAction{
        private HeroCharacter[] enemies;
        public AimToPlayerCasting(){
        }

        public override void OnAwake(){
            base.OnAwake();
            enemies = match.GetEnemies(heroCharacter.GetTeam());
        }

        public override TaskStatus OnUpdate(){
            // Checks the first enemy, then the second if there is one. If the chosen enemy is
            // still not skilling, a random enemy is taken, which may be either of those two.
            HeroCharacter lookingEnemy = enemies[0];
            if(!lookingEnemy.IsSkilling() && enemies.Length>1){
                lookingEnemy = enemies[1];
            }
            if(!lookingEnemy.IsSkilling()){
                lookingEnemy = enemies[UnityEngine.Random.Range(0,enemies.Length)];
            }
            Vector3 direction = lookingEnemy.myTransform.position-heroCharacter.myTransform.position;

            Vector2 vDirection = (new Vector2(direction.x,direction.z)+marginError).normalized;
            heroCharacter.SetLastDirection(vDirection);
            heroCharacter.SetSecondaryLastDirection(vDirection);
            return TaskStatus.Success;

        }

    }
}
