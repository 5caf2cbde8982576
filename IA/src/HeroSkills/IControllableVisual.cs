namespace HeroSkills
{
    /// <summary>
    /// Visual of the hero while a controllable skill holds him.
    /// </summary>
    public interface IControllableVisual
    {
        void BeginHeroEffectController(SkillData skillData);

        void EndHeroEffectController(SkillData skillData);
    }
}
