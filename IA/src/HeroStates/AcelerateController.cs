/*
 * Reports a fixed priority of 9 for this hero state.
 */
using UnityEngine;

namespace HeroStates
{
    public class AcelerateController : IPriorityState
    {
        public int Priority()
        {
            return 9;
        }
    }
}
