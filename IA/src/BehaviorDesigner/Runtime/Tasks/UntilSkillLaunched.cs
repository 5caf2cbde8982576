/*
 * Keeps its child running while the hero reports it is not using a skill; once IsSkilling returns
 * true, the decorator stops.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Se ejecutará hasta que el jugador deje de saltar.")]
    [TaskIcon("{SkinColor}UntilSuccessIcon.png")]
    public class UntilSkillLaunched : Decorator
    {
        HeroCharacter heroCharacter;

        public override void OnAwake()
        {
            heroCharacter = GetComponent<HeroCharacter>();
        }

        public override bool CanExecute()
        {
            return !heroCharacter.IsSkilling()   ;
        }
    }
}
