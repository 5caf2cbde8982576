/*
 * Keeps its child running while the ball's last recorded team is this hero's own team.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que el enemigo tenga el balón")]
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    public class UntilEnemyHasBall : Decorator
    {
        private HeroCharacter heroCharacter;

        public override void OnAwake()
        {
            heroCharacter = GetComponent<HeroCharacter>();
        }

        public override bool CanExecute()
        {
            // Re-checked on each evaluation, so the child stops as soon as the ball's last team
            // differs from the hero's team.
            return Match.Instance.ball.GetLastTeam() == heroCharacter.GetTeam();
        }
    }
}
