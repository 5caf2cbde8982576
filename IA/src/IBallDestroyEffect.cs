/// <summary>
/// What a fake ball shows when it is destroyed; BallVisual creates it and later
/// plays it or despawns it unplayed.
/// </summary>
public interface IBallDestroyEffect
{
    void Create(BallVisual ballVisual, PathologicalGames.SpawnPool spawnPool, SoundManager soundManager);

    void Destroy();

    void Despawn();
}
