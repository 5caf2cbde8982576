namespace HeroSkills
{
    /// <summary>
    /// Runs when the skill ends.
    /// </summary>
    public interface IFinishSkill
    {
        void CustomEndSkill();
    }
}
