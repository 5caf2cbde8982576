/*
 * Panel window that goes Back when matchmaking starts, a binding made on each Show, and that
 * always hides without disabling its canvas.
 */
using PixelCustomMenuSystem;
using PixelCustomMenuSystem.SpecificImplementation;
using UnityEngine;

public class SocialPanelWindowController : PanelWindowController
{
    public override void Show(UIManager uiManager)
    {
        base.Show(uiManager);
        subscribedEvents.AddAndBindToAction(MatchmakingStarted, PixelCustomMenuSystem.GameAction.onMatchmakingStarted);
    }

    void MatchmakingStarted()
    {
        Back();
    }

    public override void Hide(bool disableCanvas = true)
    {
        base.Hide(false);
    }
}
