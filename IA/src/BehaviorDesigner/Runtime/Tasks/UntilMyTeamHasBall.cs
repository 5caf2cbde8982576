/*
 * Keeps its child running while the ball sits in this hero's field and was last touched by some
 * other team.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que alguien de mi equipo tenga el balón y solo si el balón está en mi campo.")]
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    public class UntilMyTeamHasBall : Decorator
    {
        private HeroCharacter heroCharacter;

        public override void OnAwake()
        {
            heroCharacter = GetComponent<HeroCharacter>();
        }

        public override bool CanExecute()
        {
            // All three must hold: last team is not ours, ball is inside our field with zero
            // margin, and last team is not 0. A last team of 0 stops the child.
            return Match.Instance.ball.GetLastTeam() != heroCharacter.GetTeam() && 
                Match.Instance.IsPositionInField(Match.Instance.ball.myTransform.position, heroCharacter.GetTeam(), 0f) &&
                Match.Instance.ball.GetLastTeam() != 0;
        }
    }
}
