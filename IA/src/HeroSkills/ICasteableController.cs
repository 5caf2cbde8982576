namespace HeroSkills
{
    /// <summary>
    /// A casteable skill that, when MustApply is true, spawns its controllers as the
    /// cast starts.
    /// </summary>
    public interface ICasteableController
    {
        bool MustApply();
    }
}
