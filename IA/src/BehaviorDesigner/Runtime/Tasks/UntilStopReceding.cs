/*
 * Keeps its child running while the hero's movement component reports it is receding, re-checked
 * on each evaluation through the cached HeroCharacter.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que el jugador deje de saltar.")]
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    public class UntilStopReceding : Decorator
    {
        private HeroCharacter heroCharacter;

        public override void OnAwake()
        {
            heroCharacter = GetComponent<HeroCharacter>();
        }

        public override bool CanExecute()
        {
            return heroCharacter.heroMovement.IsReceding();
        }
    }
}
