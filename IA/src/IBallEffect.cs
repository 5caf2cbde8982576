/// <summary>
/// A custom effect that rides on a ball and replaces its trail while active;
/// BallVisual enables, updates and disables it.
/// </summary>
public interface IBallEffect
{
    void EnableEffect(BallVisual ball, PathologicalGames.SpawnPool spawnPool);

    void UpdateEffect();

    void DisableEffect();
}
