/*
 * Keeps its child running while another player was last on the ball and the match is still in
 * play.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que el enemigo tenga el balón")]
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    public class UntilHeroHasBall : Decorator
    {
        private HeroCharacter heroCharacter;

        public override void OnAwake()
        {
            heroCharacter = GetComponent<HeroCharacter>();
        }

        public override bool CanExecute()
        {
            // Both must hold: if this hero becomes the last player or the game leaves Playing, the
            // child stops.
            return Match.Instance.ball.GetLastPlayer() != heroCharacter.GetPlayerNumber() && Match.Instance.CurrentGameState == Match.GameState.Playing;
        }
    }
}
