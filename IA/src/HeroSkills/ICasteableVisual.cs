namespace HeroSkills
{
    /// <summary>
    /// Visual of the cast.
    /// </summary>
    public interface ICasteableVisual
    {
        void BeginCast(SkillData skillData);

        void EndCast(SkillData skillData);
    }
}
