/*
 * ScriptableObject asset holding Ylwa's per-skill settings blocks plus initSettings; the explicit
 * IHeroSettings property reads and writes the same public initSettings field.
 */
using UnityEngine;
using HeroSkills;

[System.Serializable]
public class YlwaSettings : ScriptableObject, IHeroSettings {
	
	/// <summary>
	/// YlwaController loads this same path with a literal string rather than through this constant.
	/// </summary>
	public const string gameSettingsFile = "Hero/YlwaSettings";

	#region ISettings
	InitHeroSettings IHeroSettings.initSettings {
		get {
			return this.initSettings;
		}
        set {
			this.initSettings = value;
        }
    }
	#endregion

	#region Inspector Variables	
	[Header("Skills")]

	public InitHeroSettings initSettings;

	public NorthernCurseSettings northernCurseSettings;

	public UllersIceClusterSettings ullersIceClusterSettings;

	public NifleimsWaveSettings nifleimsWaveSettings;

	public FenrirSwipeSettings fenrirSwipeSettings;
	
	public YlwaSpecialTalentSettings ylwaSpecialTalentSettings;

	public FrostSettings frostSettings;

	public IceArrowSettting iceArrowSettting;

	#endregion
}
