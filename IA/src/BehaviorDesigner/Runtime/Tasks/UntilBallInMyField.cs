/*
 * Keeps its child task running while the ball lies inside this hero's team field, checked through
 * the shared Match singleton with a zero margin.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que el balón esté en mi campo.")]
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    public class UntilBallInMyField : Decorator
    {
        private HeroCharacter heroCharacter;

        public override void OnAwake()
        {
            // Cached once; CanExecute relies on a HeroCharacter on the same GameObject.
            heroCharacter = GetComponent<HeroCharacter>();
        }

        public override bool CanExecute()
        {
            return Match.Instance.IsPositionInField(Match.Instance.ball.myTransform.position, heroCharacter.GetTeam(), 0f);
        }
    }
}
