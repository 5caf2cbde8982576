using System;
using UnityEngine;

[Serializable]
public class Zythrall : HeroVisual
{
    /// <summary>
    /// Referencia del core (diamante del pecho)
    /// </summary>
    [Tooltip("Referencia del core (diamante del pecho)")]
    public Transform coreReference;

    /// <summary>
    /// Referencia de la mano izquierda (Para el lanzamiento del Madness Core
    /// </summary>
    [Tooltip("Referencia de la mano izquierda (Para el lanzamiento del Madness Core")]
    public GameObject secondHand;

    private ZythrallSettings settings;

    private HeroSkills.SkillVisual madnessCoreSkillVisual;

    /// <summary>
    /// Must be called before SkillsVisualsInitialization, which reads settings.madnessCoreSettings.
    /// </summary>
    public void SetSettings(ZythrallSettings settings)
    {
        this.settings = settings;
    }

    public override void SkillsVisualsInitialization()
    {
        HeroSkills.MadnessCoreVisual madnessCoreVisual = new HeroSkills.MadnessCoreVisual(this, settings.madnessCoreSettings, soundManager);

        madnessCoreSkillVisual = new HeroSkills.SkillVisual(madnessCoreVisual);
    }

    /// <summary>
    /// Null until SkillsVisualsInitialization has run.
    /// </summary>
    public HeroSkills.SkillVisual GetMadnessCoreVisual()
    {
        return madnessCoreSkillVisual;
    }
}
