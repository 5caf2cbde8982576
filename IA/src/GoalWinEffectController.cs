using UnityEngine;

/// <summary>
/// The explosion of the loser's goal when the match ends (GoalSettings.goalWinEffect, spawned by
/// Goal.WinEffect): its particles take the goal's colour, the goal's portal is switched off until
/// the goal is initialized again, and the goal-destroy sound plays.
/// </summary>
public class GoalWinEffectController : MonoBehaviour
{
    [SerializeField] private ParticleSystem[] particleSystemColor;
    [SerializeField] private Color[] red;
    [SerializeField] private Color[] blue;

    public void Initialize(int goalNumber, GameObject portalEffect, SoundManager soundManager)
    {
        // red and blue need an entry for each system, matched by index.
        for (var i = 0; i < particleSystemColor.Length; i++)
        {
            var main = particleSystemColor[i].main;
            if (goalNumber == 1)
                main.startColor = red[i];
            else
                main.startColor = blue[i];
        }

        // Goal.Initialize switches the portal on again for the next match.
        portalEffect.SetActive(false);

        if (soundManager != null)
            soundManager.PlayOneShotSound(SoundManager.SoundType.GoalDestroy, transform.position, string.Empty, string.Empty);
    }
}
