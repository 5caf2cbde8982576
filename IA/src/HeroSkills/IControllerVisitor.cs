namespace HeroSkills
{
    /// <summary>
    /// Receives a newly created controller through the overload that matches its kind.
    /// </summary>
    public interface IControllerVisitor
    {
        void Visit(IController iController, SkillData skillData);

        void Visit(IControllerMobile iControllerMobile, SkillData skillData);
    }
}
