using HeroSkills;

/// <summary>
/// Hero visual for Korban. It builds the skill visuals KorbanController hands to its skill
/// controllers and exposes them through the getters below.
/// </summary>
public class Korban : HeroVisual
{
    private KorbanSettings settings;

    private SkillVisual apoloArrowSkillVisual;
    private SkillVisual hephaestusShieldSkillVisual;
    private SkillVisual zeusStormSkillVisual;
    private SkillVisual athenaHandSkillVisual;

    /// <summary>
    /// Must be called before SkillsVisualsInitialization, which reads settings.zeusStormSettings.
    /// </summary>
    public void SetSettings(KorbanSettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Only Zeus Storm has a visual. The other getters stay null, and their controllers are built
    /// with null.
    /// </summary>
    public override void SkillsVisualsInitialization()
    {
        ZeusStormVisual zeusStormVisual = new ZeusStormVisual(this, settings.zeusStormSettings, soundManager, match);
        zeusStormSkillVisual = new SkillVisual(zeusStormVisual);
    }

    public SkillVisual GetApoloArrowVisual()
    {
        return apoloArrowSkillVisual;
    }

    public SkillVisual GetHephaestusShieldVisual()
    {
        return hephaestusShieldSkillVisual;
    }

    /// <summary>
    /// Null until SkillsVisualsInitialization has run.
    /// </summary>
    public SkillVisual GetZeusStormVisual()
    {
        return zeusStormSkillVisual;
    }

    public SkillVisual GetAthenaHandVisual()
    {
        return athenaHandSkillVisual;
    }
}
