/*
 * Visual side of the hero. It keeps the settings asset and, in SkillsVisualsInitialization, wraps
 * a BiomatterInfectionVisual around itself. GetBiomatterInfectionVisual returns null until that
 * method has run.
 */
using UnityEngine;
using HeroSkills;

public class Mendelae : HeroVisual
{
    MendelaeSettings settings;
    SkillVisual biomatterInfectionSkillVisual;

    public void SetSettings(MendelaeSettings settings)
    {
        this.settings = settings;
    }

    public override void SkillsVisualsInitialization()
    {
        BiomatterInfectionVisual biomatterInfectionVisual = new BiomatterInfectionVisual(this);
        biomatterInfectionSkillVisual = new SkillVisual(biomatterInfectionVisual);
    }

    public SkillVisual GetBiomatterInfectionVisual()
    {
        return biomatterInfectionSkillVisual;
    }
}
