using HeroSkills;

/// <summary>
/// Hero visual for Korban. It builds the skill visuals KorbanController hands to its skill
/// controllers and exposes them through the getters below.
/// </summary>
public class Korban : HeroVisual
{
    private KorbanSettings settings;

    private SkillVisual zeusStormSkillVisual;

    /// <summary>
    /// Must be called before SkillsVisualsInitialization, which reads settings.zeusStormSettings.
    /// </summary>
    public void SetSettings(KorbanSettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Only Zeus Storm has a visual; the other skills' controllers are built with null.
    /// </summary>
    public override void SkillsVisualsInitialization()
    {
        ZeusStormVisual zeusStormVisual = new ZeusStormVisual(this, settings.zeusStormSettings, soundManager, match);
        zeusStormSkillVisual = new SkillVisual(zeusStormVisual);
    }

    public SkillVisual GetApoloArrowVisual()
    {
        return null;
    }

    public SkillVisual GetHephaestusShieldVisual()
    {
        return null;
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
        return null;
    }
}
