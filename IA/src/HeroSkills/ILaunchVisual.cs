namespace HeroSkills
{
    /// <summary>
    /// Visual of the launch.
    /// </summary>
    public interface ILaunchVisual
    {
        void BeginLaunch(SkillData skillData);

        void EndLaunch();
    }
}
