/*
 * Behavior-tree action that turns the hero toward a spot away from the opposing players, depending
 * on how many enemies the AI controller reports. With one enemy, it picks a point in the enemy
 * team's area that is offset in z from that enemy. With two enemies, it aims between them or well
 * past them. The base class's marginError is added before normalizing, so the aim carries the
 * difficulty-based noise.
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
    [TaskDescription("apunta a donde no hayan jugadores")]
    [TaskCategory("Skill")]
    public class AimToGoal: WORIAAction{
        /// <summary>
        /// Team number opposite the hero's: team 1 maps to 2, and any other value maps to 1.
        /// </summary>
        private int enemyTeam;
        private Vector3 tempDirection;
        private Vector2 direction;
        private Vector3 currentPoint;
        /// <summary>
        /// Minimum z gap, in world units, between the sampled target point and the single enemy.
        /// </summary>
        private float mindistance=2;
        public AimToGoal(){
        }

        public override void OnAwake(){
            base.OnAwake();
            enemyTeam = (heroCharacter.GetTeam()==1)?2:1;
        }

        public override TaskStatus OnUpdate(){
            if(iaController.GetEnemies().Length==1){
                if(iaController.GetEnemies()[0]==null){
                    return TaskStatus.Failure;
                }
                // Resamples until the point's z differs from the enemy's z by at least
                // mindistance, with x pinned to the enemy's x on each pass. For example, an enemy
                // at z 3 rejects a sample at z 4 and accepts one at z 6.
                do{
                    currentPoint = match.GetRandomPositionByTeam(enemyTeam);
                    currentPoint.x=iaController.GetEnemies()[0].myTransform.position.x;
                }while(Mathf.Abs(currentPoint.z-iaController.GetEnemies()[0].myTransform.position.z)<mindistance);
                tempDirection = currentPoint-heroCharacter.myTransform.position;
                direction = (new Vector2(tempDirection.x,tempDirection.z)+marginError).normalized;
                // Only this branch also moves the hero along the direction; the two-enemy branch
                // only stores it as the last direction.
                heroController.IAMovement(direction);
                heroCharacter.SetSecondaryLastDirection(direction);
            }else if(iaController.GetEnemies().Length==2){
                if(iaController.GetEnemies()[0]==null || iaController.GetEnemies()[1]==null){
                    return TaskStatus.Failure;
                }
                Vector3 enemy1 = iaController.GetEnemies()[0].myTransform.position;
                Vector3 enemy2 = iaController.GetEnemies()[1].myTransform.position;
                // Enemies more than 2 units apart in z give their z midpoint, e.g. 1 and 5 give 3.
                // Closer pairs use five times the sum, e.g. 1 and 2 give 15.
                if(Mathf.Abs(enemy1.z-enemy2.z)>2){
                    // direction.x holds a z value and direction.y an x value until they are
                    // turned into a direction from the hero below.
                    direction.x = (enemy1.z+enemy2.z)/2;
                }else{
                    direction.x = (enemy1.z+enemy2.z)*5;                
                }
                direction.y = (enemy1.x+enemy2.x)/2;
                // Rebuilds a world point with x from direction.y and z from direction.x, then
                // takes its offset from the hero.
                tempDirection = new Vector3(direction.y,0,direction.x)-heroCharacter.myTransform.position;
                direction = (new Vector2(tempDirection.x,tempDirection.z)+marginError).normalized;
                heroCharacter.SetLastDirection(direction);
                heroCharacter.SetSecondaryLastDirection(direction);
            }
            // Enemy counts other than one or two leave the aim unchanged and still report success.
            return TaskStatus.Success;

        }

        public override void OnDrawGizmos(){
            // Draws the current aim from the task's transform, mapping the 2D direction onto the
            // x-z plane.
            Gizmos.DrawRay(transform.position,new Vector3(direction.x,0,direction.y));
        }

    }
}
