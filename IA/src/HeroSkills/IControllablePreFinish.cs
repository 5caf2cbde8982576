namespace HeroSkills
{
    /// <summary>
    /// The controller's action ends this many seconds after its despawn; its timer is
    /// shortened by the same amount.
    /// </summary>
    public interface IControllablePreFinish
    {
        float GetPreFinishTime();
    }
}
