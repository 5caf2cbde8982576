using UnityEngine;

/// <summary>
/// The menu tutorial. Its phase is kept in PlayerPrefs under "TutorialPhase": phases 1 to 3 show the
/// home screen's three guides with the rest of the screen locked, phase 4 unlocks everything and
/// moves on to 5, after which the tutorial is over.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public enum Phases
    {
        /// <summary>
        /// The phase after the tutorial, from which the social panel and its messages can be opened.
        /// </summary>
        PlayMessages = 5
    }
}
