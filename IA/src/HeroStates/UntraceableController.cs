/*
 * Marker state with no behaviour beyond implementing IState.
 */
using UnityEngine;

namespace HeroStates
{
    public class UntraceableController : IState
    {
        public UntraceableController()
        {
        }
    }
}
