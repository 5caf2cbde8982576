using UnityEngine;

/// <summary>
/// The arena referee's commentary: it calls out the real ball's streak as it climbs towards the
/// maximum, and a match that has gone noMagicTime seconds of play without a skill.
/// </summary>
public class RefereeController : MonoBehaviour
{
    [SerializeField, Tooltip("Segundos de juego sin habilidades tras los que el árbitro lo comenta")]
    private float noMagicTime = 30f;

    private Match match;
    private GameSettings gameSettings;
    private SoundManager soundManager;
    private float lastSkillTime;
    private bool noMagicSaid;
    private int lastCalledTier;

    public void Initialize(Match match, GameSettings gameSettings, SoundManager soundManager)
    {
        this.match = match;
        this.gameSettings = gameSettings;
        this.soundManager = soundManager;
        lastSkillTime = Time.time;
        noMagicSaid = false;
        lastCalledTier = 0;
    }

    public void HeroNewSkill()
    {
        lastSkillTime = Time.time;
        noMagicSaid = false;
    }

    /// <summary>
    /// A third, two thirds and all of the maximum streak each get their call as the streak climbs
    /// past them; a streak that fell back lets them be called again.
    /// </summary>
    public void UpdateStreak()
    {
        if (soundManager == null)
        {
            return;
        }
        int maxStreak = Mathf.Max(1, gameSettings.BallSettings.maxStreakSpeed);
        int tier = Mathf.Min(3, match.ball.ballControllerParameters.currentStreak * 3 / maxStreak);
        if (tier > lastCalledTier)
        {
            SoundManager.SoundType call = tier == 3 ? SoundManager.SoundType.RefereeComboDivine
                : tier == 2 ? SoundManager.SoundType.RefereeComboOMG : SoundManager.SoundType.RefereeComboOP;
            soundManager.PlayOneShotSound(call, transform);
        }
        lastCalledTier = tier;
    }

    void Update()
    {
        if (soundManager == null || noMagicSaid || match.CurrentGameState != Match.GameState.Playing)
        {
            return;
        }
        if (Time.time - lastSkillTime > noMagicTime)
        {
            noMagicSaid = true;
            soundManager.PlayOneShotSound(SoundManager.SoundType.RefereeNoMagic, transform);
        }
    }
}
