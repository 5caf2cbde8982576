/// <summary>
/// Darcey visual.
/// </summary>
public class Darcey : HeroVisual
{
    /// <summary>
    /// Must be set through SetSettings before SkillsVisualsInitialization runs, because that method
    /// reads each skill's settings block from it.
    /// </summary>
    private DarceySettings settings;

    public UnityEngine.Transform chestReference;

    private HeroSkills.SkillVisual vampiricStrikesSkillVisual;

    private HeroSkills.SkillVisual devourSkillVisual;

    private HeroSkills.SkillVisual seductionSkillVisual;

    public void SetSettings(DarceySettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Builds visuals for three of Darcey's skills and wraps each in a SkillVisual. The getters
    /// below return null until this has run, and DarceyController reads them when it builds its
    /// skill controllers.
    /// </summary>
    public override void SkillsVisualsInitialization()
    {
        HeroSkills.ISkillVisual vampiricStrikesVisual = new HeroSkills.VampiricStrikesVisual(this, this.settings.VampiricStrikesSettings, this.soundManager);
        this.vampiricStrikesSkillVisual = new HeroSkills.SkillVisual(vampiricStrikesVisual);

        HeroSkills.ISkillVisual devourVisual = new HeroSkills.DevourVisual(this, this.settings.DevourSettings, this.soundManager);
        this.devourSkillVisual = new HeroSkills.SkillVisual(devourVisual);

        HeroSkills.ISkillVisual seductionVisual = new HeroSkills.SeductionVisual(this, this.settings.SeductionSettings, this.soundManager);
        this.seductionSkillVisual = new HeroSkills.SkillVisual(seductionVisual);
    }

    public HeroSkills.SkillVisual GetVampiricStrikesVisual()
    {
        return this.vampiricStrikesSkillVisual;
    }

    public HeroSkills.SkillVisual GetDevourVisual()
    {
        return this.devourSkillVisual;
    }

    public HeroSkills.SkillVisual GetSeductionVisual()
    {
        return this.seductionSkillVisual;
    }
}
