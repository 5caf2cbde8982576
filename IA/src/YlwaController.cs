/*
 * Hero character for Ylwa, whose constant boolean overrides answer capability questions about its
 * skills, while the name and number come from the Ylwa enum value. CustomInitializeHero loads the
 * YlwaSettings asset from Resources and gives it to the Ylwa component on heroVisual.
 * SkillsControllersInitialization then reads both settings and visual to build seven
 * SkillControllers, one per skill type, each wrapping a skill manager. It therefore depends on
 * CustomInitializeHero having run first: with settings still null, the first settings.initSettings
 * access throws.
 */
using UnityEngine;
using static HeroNames;
using HeroSkills;

public class YlwaController : HeroCharacter
{
	/// <summary>
	/// Overwritten by the Resources load in CustomInitializeHero, so a value assigned in the
	/// inspector does not survive initialization.
	/// </summary>
	public YlwaSettings settings;

	//Visual
	public Ylwa visual {get; private set;}
	
	private HeroNames.Names characterName = HeroNames.Names.Ylwa;

	public bool FenrirActive {get; set;}

	//////////////////////////////////////////////////////////////////////////////////
	//												METHODS														//
	//////////////////////////////////////////////////////////////////////////////////

	public override bool MyBasicDefensiveRemoveEffects() { return false; }
	/// <summary>
	/// All four field-control answers are true, while the teleport, block, intercept, heal and
	/// HP-cost answers are false.
	/// </summary>
	public override bool HasEmpoweringUltimateDefensiveSkill() { return false; }
	public override bool MyBasicOffensiveTakesHP() { return false; }
	public override bool MyUltimateOffensiveTakesHP() { return false; }
	public override bool CanTeleportToBallWithBasicSkill() { return false; }
	public override bool CanTeleportToBallWithUltimateSkill() { return false; }
	public override bool HasFieldControlBasicOffensiveSkill() { return true; }
	public override bool HasFieldControlUltimateOfensiveSkill() { return true; }
	public override bool IsBasicOffensiveAutoTarget() { return false; }
	public override bool CanBlockBallWithBasicSkill() { return false; }
	public override bool CanBlockBallWithUltimateSkill() { return false; }
	public override bool HasHealUltimateDefensive() { return false; }
	public override bool HasFieldControlUltimateDefensiveSkill() { return true; }
	public override bool HasFieldControlBasicDefensiveSkill() { return true; }
	public override bool CanInterceptBallWithBasicSkill() { return false; }
	public override bool CanInterceptBallWithUltimateSkill() { return false; }
	public override bool MyBasicDefensiveStopSkills() { return false; }
	/// <summary>
	/// Only the ultimate defensive reports that it stops skills; the basic one does not.
	/// </summary>
	public override bool MyUltimateDefensiveStopSkills() { return true;}
	public override bool HasHealBasicDefensive() { return false; }
	/// <summary>
	/// Both offensive skills report aiming at the goal rather than at a player.
	/// </summary>
	public override bool AIMUltimateOffensiveToPlayer () {return false;}
	public override bool AIMUltimateOffensiveToGoal () {return true;}
	public override bool AIMBasicOffensiveToPlayer () {return false;}
	public override bool AIMBasicOffensiveToGoal () {return true;}

	public override int GetCharacterNumber()
	{
		// The number is the enum value cast to int, and both name methods below return the same
		// enum name text.
		return (int) HeroNames.Names.Ylwa;
	}

	public override string GetCharacterName()
	{
		return characterName.ToString();
	}

	public override string GetCharacterNameNormal()
	{
		return characterName.ToString ();
	}

	
	
	#region private methods
	protected override void CustomInitializeHero()
	{
		// The path is spelled out here and matches YlwaSettings.gameSettingsFile; if no asset of
		// that type loads, settings becomes null.
		settings = (YlwaSettings)Resources.Load ("Hero/YlwaSettings", typeof(YlwaSettings));

		// heroVisual must carry a Ylwa component, or visual is null and the next call throws.
		visual = heroVisual.GetComponent<Ylwa>();
		visual.SetSettings(settings);
	}
	#endregion
	public override void SkillsControllersInitialization () {
		// Seven slots, matching the seven AssingController calls below.
		Skills = new Skills(this,7);

		//BasicOffensive
		NorthernCurseManager northernCurseManager = new NorthernCurseManager(settings,this,
		                                                                     heroVisual.spawnPool,soundManager);
		// The Northern curse receives the whole YlwaSettings, unlike the other skills, which get
		// their own block; every controller takes initSettings from that same object.
		SkillController basicOffensiveController = new SkillController(gameSettings,SkillData.SkillType.BasicOffensive,northernCurseManager,
		                                                              visual.GetNorthernCurseVisual(),this,heroNetwork,match,settings.initSettings);
		Skills.AssingController(basicOffensiveController);	
		
		
		//BasicDefensive
		UllersIceClusterManager ullersIceClusterManager = new UllersIceClusterManager(settings.ullersIceClusterSettings,this,
		                                                                              heroVisual.spawnPool,soundManager);
		SkillController basicDefensiveController = new SkillController(gameSettings,SkillData.SkillType.BasicDefensive,ullersIceClusterManager,
		                                                              visual.GetUllersIceCluster(),this,heroNetwork,match,settings.initSettings);
		Skills.AssingController(basicDefensiveController);
		
		//UltimateOffensive
		NiflheimsWaveManager niflheimsWaveManager = new NiflheimsWaveManager(settings.nifleimsWaveSettings,this,
		                                                                     heroVisual.spawnPool,soundManager);
		SkillController ultimateOffensiveController = new SkillController(gameSettings,SkillData.SkillType.UltimateOffensive,niflheimsWaveManager,
		                                                                 visual.GetNiflheimsWaveVisual(),this,heroNetwork,match,settings.initSettings);
		Skills.AssingController(ultimateOffensiveController);
		
		//UltimateDefensive
		FenrirSwipeManager fenrirSwipeManager = new FenrirSwipeManager(settings.fenrirSwipeSettings,this,heroVisual.spawnPool,
		                                                               soundManager);
		SkillController ultimateDefensiveontroller = new SkillController(gameSettings,SkillData.SkillType.UltimateDefensive,fenrirSwipeManager,
		                                                                 visual.GetFenrirSwipeVisual(),this,heroNetwork,match,settings.initSettings);
		Skills.AssingController(ultimateDefensiveontroller);

		//Aux1
		IceArrowManager iceArrowManager = new IceArrowManager(settings, this,heroVisual.spawnPool, soundManager);
		// Aux1 has no visual, so null is passed, as for both special talents below.
		SkillController aux1Controller = new SkillController(gameSettings, SkillData.SkillType.Aux1,iceArrowManager,null,
		                                                   this,heroNetwork,match,settings.initSettings);
		Skills.AssingController(aux1Controller);

		// Both the cluster and wave managers receive the aux1 controller, so these calls have to
		// come after aux1Controller is built.
		ullersIceClusterManager.AssignIceArrowkillController(aux1Controller);
		niflheimsWaveManager.AssignIceArrowkillController(aux1Controller);

		//Special1
		LycanthropeFormManager lycanthropeFormManager = new LycanthropeFormManager(settings.ylwaSpecialTalentSettings, this);
		// Both special talents read the same ylwaSpecialTalentSettings block.
		SkillController special1Controller = new SkillController(gameSettings,SkillData.SkillType.Special1,lycanthropeFormManager,null,
		                                                         this,heroNetwork,match,settings.initSettings);
		Skills.AssingController(special1Controller);

		//Special2
		FerocityManager ferocityManager = new FerocityManager(settings.ylwaSpecialTalentSettings, this);
		SkillController special2Controller = new SkillController(gameSettings,SkillData.SkillType.Special2,ferocityManager,null,
		                                                         this,heroNetwork,match,settings.initSettings);
		Skills.AssingController(special2Controller);
	}
}
