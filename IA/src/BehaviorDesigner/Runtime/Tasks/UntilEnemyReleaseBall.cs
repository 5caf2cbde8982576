/*
 * Keeps its child running only while the ball's state is Hero. It reads just the Match singleton,
 * so there is no cached hero.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que el enemigo tenga el balón")]
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    public class UntilEnemyReleaseBall : Decorator
    {
        public override bool CanExecute()
        {
            return Match.Instance.ball.GetState() == ModifierData.BallState.Hero;
        }
    }
}
