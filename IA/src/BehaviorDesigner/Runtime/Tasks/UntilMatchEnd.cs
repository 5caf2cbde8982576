/*
 * Keeps its child running in every game state except Ended, so the wrapped subtree stops when the
 * match finishes.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que el balón esté en mi campo.")]
    
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    
    public class UntilMatchEnd : Decorator
    {
        public override bool CanExecute()
        {
            return !(Match.Instance.CurrentGameState == Match.GameState.Ended);
        }
    }
}
