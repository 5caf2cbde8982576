/*
 * Visual side of the Ylwa hero, holding the four skill visuals. SetSettings must run before
 * SkillsVisualsInitialization, because that method reads per-skill settings from the stored
 * YlwaSettings. It builds each skill visual, giving it this object and, where needed, the
 * inherited soundManager, match and spawnPool. It wraps each one in a SkillVisual. The getters
 * return those wrappers and give null until initialization has run.
 */
using UnityEngine;

public class Ylwa : HeroVisual
{
    private YlwaSettings settings;
    /// <summary>
    /// Each field holds the wrapper, not the concrete visual, so callers only see SkillVisual.
    /// </summary>
    private HeroSkills.SkillVisual northernCurseSkillVisual;
    private HeroSkills.SkillVisual ullersIceClusterSkillVisual;
    private HeroSkills.SkillVisual niflheimsWaveSkillVisual;
    private HeroSkills.SkillVisual fenrirSwipeSkillVisual;
    public void SetSettings(YlwaSettings settings)
    {
        this.settings = settings;
    }

    public override void SkillsVisualsInitialization()
    {
        var northernCurseVisual = new HeroSkills.NorthernCurseVisual(this,
        settings.northernCurseSettings, soundManager);
        northernCurseSkillVisual = new HeroSkills.SkillVisual(northernCurseVisual);

        var ullersIceClusterVisual = new HeroSkills.UllersIceClusterVisual(this);
        ullersIceClusterSkillVisual = new HeroSkills.SkillVisual(ullersIceClusterVisual);

        var niflheimsWaveVisual = new HeroSkills.NiflheimsWaveVisual(this,
        settings.nifleimsWaveSettings, soundManager);
        niflheimsWaveSkillVisual = new HeroSkills.SkillVisual(niflheimsWaveVisual);

        var fenrirVisual = new HeroSkills.FenrirSwipeVisual(this,
        settings.fenrirSwipeSettings, match, spawnPool, soundManager);
        fenrirSwipeSkillVisual = new HeroSkills.SkillVisual(fenrirVisual);
    }
    public HeroSkills.SkillVisual GetNorthernCurseVisual()
    {
        return northernCurseSkillVisual;
    }
    public HeroSkills.SkillVisual GetUllersIceCluster()
    {
        return ullersIceClusterSkillVisual;
    }
    public HeroSkills.SkillVisual GetNiflheimsWaveVisual()
    {
        return niflheimsWaveSkillVisual;
    }
    public HeroSkills.SkillVisual GetFenrirSwipeVisual()
    {
        return fenrirSwipeSkillVisual;
    }
}
