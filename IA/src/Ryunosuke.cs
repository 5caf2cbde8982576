/*
 * Hero visual that builds the skill visual wrappers for YureiDama, Shunpo and Izanami and hands
 * them to the hero controller. SetSettings must be called before SkillsVisualsInitialization,
 * which reads the Shunpo and Izanami settings. Until that initialization has run, the three
 * getters return null.
 */
using HeroSkills;
using PathologicalGames;
using UnityEngine;

public class Ryunosuke : HeroVisual
{

    public GameObject skinContainer;

    
    private RyunosukeSettings settings;

    private HeroSkills.SkillVisual yureiDamaSkillVisual;
    private HeroSkills.SkillVisual izanamiSkillVisual;
    private HeroSkills.SkillVisual shunpoSkillVisual;

    public void SetSettings( RyunosukeSettings settings)
    {
        this.settings = settings;
    }
    public override void SkillsVisualsInitialization()
    {
        HeroSkills.YureiDamaVisual yureiDamaVisual = new HeroSkills.YureiDamaVisual(this, soundManager);
        yureiDamaSkillVisual = new HeroSkills.SkillVisual(yureiDamaVisual);

        // Shunpo shares the visual's spawnPool, while the other two visuals get no pool here.
        HeroSkills.ShunpoVisual shunpoVisual = new HeroSkills.ShunpoVisual( this, settings.shunpoSettings, spawnPool, soundManager);
        shunpoSkillVisual = new HeroSkills.SkillVisual(shunpoVisual);

        HeroSkills.IzanamiVisual izanamiVisual = new HeroSkills.IzanamiVisual(this, settings.izanamiSettings, soundManager);
        izanamiSkillVisual = new HeroSkills.SkillVisual(izanamiVisual);
    }

    public HeroSkills.SkillVisual GetYureiDamaVisual()
    {
        return yureiDamaSkillVisual;
    }

    public HeroSkills.SkillVisual GetShunpoVisual()
    {
        return shunpoSkillVisual;
    }

    public HeroSkills.SkillVisual GetIzanamiVisual()
    {
        return izanamiSkillVisual;
    }
}
