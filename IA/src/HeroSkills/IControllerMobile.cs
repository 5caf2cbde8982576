namespace HeroSkills
{
    /// <summary>
    /// A moving controller (a projectile): it syncs itself from the spawn data instead of
    /// waiting out the delay compensation before it starts.
    /// </summary>
    public interface IControllerMobile : IController
    {
        void Sincronization(SkillData skillData);
    }
}
