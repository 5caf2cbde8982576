/*
 * Plays FMOD Studio sounds and music from enum keys and keeps the master volume levels in step.
 * Awake fills two lookup tables: one from SoundType to event paths and one from BankType to bank
 * names. Each play call looks up a path, fills in the **player** and **arena** placeholders from
 * its string arguments, and then either fires the event or keeps its instance. Kept instances go
 * into eventsList, so the stop, pause and resume calls can reach them. Instances tied to a
 * Transform go into positionEvents, and Update moves them each frame and then pushes the three
 * stored volumes to their VCAs.
 */
using UnityEngine;
using FMOD.Studio;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class SoundManager : MonoBehaviour
{	
	/// <summary>
	/// Each of these three levels goes to its VCA on every Update, so a change made through
	/// ChangeFXVolume, ChangeMusicVolume or ChangeRefereeVolume is heard from the next frame.
	/// </summary>
	[Range(0, 1)]
	private float musicVolume = 1;
	[Range(0, 1)]
	private float fxVolume = 1;
	[Range(0, 1)]
	private float refereeVolume = 1;

	/// <summary>
	/// Holds the fully resolved path of the track PlayMusic last started. It starts as null, so the
	/// first PlayMusic call always gets past the repeat check.
	/// </summary>
	private string lastMusic;
	/// <summary>
	/// Filled once by loadEvents and read by every play method.
	/// </summary>
	private Dictionary<SoundType, string> conversionSoundTypeToPath;
	/// <summary>
	/// Filled once by loadBanks and read by LoadBank and UnloadBank.
	/// </summary>
	private Dictionary<BankType, string> conversionBankTypeToPath;

	/// <summary>
	/// Placeholders inside event paths. They are replaced by plain string substitution, so the
	/// caller's text becomes one folder name in the path.
	/// </summary>
	private const string playerWildcard = "**player**";
	private const string arenaWildcard = "**arena**";

	/// <summary>
	/// Keys for conversionBankTypeToPath. Sakara and Story get no bank name in loadBanks, so
	/// LoadBank and UnloadBank must not be given them.
	/// </summary>
	public enum BankType
	{
		Master,
		Shared,
		Ryunosuke,
		Korban,		
		Mendelae,
		Pryckon,
		Ylwa,
		Zythrall,
		Darcey,
		Sakara,

		ArenaDivine,
		ArenaVolcano,
		HUD,
		Menu,
		Referee,
		Story
	}


	/// <summary>
	/// Keys for conversionSoundTypeToPath. Every value passed to a play method needs an entry in
	/// loadEvents, because the lookup result is used without a check.
	/// </summary>
	public enum SoundType
	{
		// Hero
		// Global
		Jump,
		JumpFloor,
		Dash,
		Block,
		GodBlessing,
		BallCatch,
		BallBlock,
		BallImpact,
		LaunchVoice,
		LaunchNormal,
		LaunchEffect,
		LaunchParabolic,
		Pass,
		EnergyFull,
		StaminaLow,
		StartSentence,
		WinSentence,
		Mocking,
		// Ryunosuke
		RyunosukeYureiDama,
		RyunosukeYureiDamaLaunch,
		RyunosukeIzanamiNoKeshinSummon,
		RyunosukeIzanamiNoKeshinLaunch,
		RyunosukeIzanamiNoKeshinImpact,
		RyunosukeSaidai,
		RyunosukeShunpo,
		// Korban
		KorbanAthenaHand,
		KorbanAthenaImpact,
		KorbanAthenaRelease,
		KorbanZeusThunder,
		KorbanZeusStorm,
		KorbanZeusLaunch,
		KorbanApoloArrow,
		KorbanApoloArrowLaunch,
		KorbanHephaestusShield,
		KorbanHephaestusBallHit,
		KorbanInsatiableWrath,
		// Mendelae
		MendelaeInfectedFloor,
		MendelaeDoradussPrisonLaunch,
		MendelaeDoradussPrisonCatch,
		MendelaeDoradussPrisonRelease,
		MendelaeDoradussPrisonExplode,
		MendelaeSilentVoiceLaunch,
		MendelaeSilentVoiceExplode,
		MendelaeZurgAppear,
		MendelaeZurgRun,
		MendelaeZurgAttack,
		MendelaeDrainAir,
		MendelaeDrainObtain,
		// Pryckon
		PryckonMagneticAnomaly,
		PryckonTurretPKG03Arrive,
		PryckonTurretPKG03Depart,
		PryckonTurretPKG03Idle,
		PryckonTurretPKG03Shot,
		PryckonDrunkBarrelsLaunch,
		PryckonDrunkBarrelsExplosion,
		PryckonSupportDroidAppear,
		PryckonSupportDroidExplosion,
		PryckonSupportDroidColumn,
		PryckonShellIn,
		PryckonShellOut,
		// Ylwa
		YlwaFenrirSwipe,
		YlwaUllersLaunch,
		YlwaUllersImpact,
		YlwaUllersFreeze,
		YlwaUllersIdle,
		YlwaNorthernCurse,
		YlwaNiflheimsWaveCast,
		YlwaNiflheimsWave,
		//Zythrall
		ZythrallZyhonEnhancersAppear,
		ZythrallZyhonEnhancersIdle,
		ZythrallMadnessCoreIdle,
		ZythrallMadnessCoreLaunch,
		ZythrallMadnessCoreImpact,
		ZythrallMechanicalSlavesArrive,
		ZythrallMechanicalSlavesIdle,
		ZythrallMechanicalSlavesDestroy,
		ZythrallGravitationalPylonIdle,
		ZythrallGravitationalPylonOut,
		ZythrallRunic,
		//Darcey
		DarceyVampiricStrikes,
		DarceyVampiricStrikesLaunch,
		DarceyVampiricStrikesGoal,
		DarceyDevour,
		DarceyDevourFly,
		DarceyDevourLaunch,
		DarceyDevourImpact,
		DarceyDevourHurt,
		DarceyDevourHeal,
		DarceySacrifice,
		DarceySeduction,
		DarceySeductionTerror,

		// Arena
		// Common
		BallImpactFloor,
		BallImpactWall,
		BallGoal,
		GoalDestroy,
		// Volcano
		VolcanoActiveZone,
		VolcanoKeepZone,
		VolcanoConquerZone,
		VolcanoMeteorFall,
		VolcanoMeteorImpact,
		VolcanoMeteorZone,

		// Referee
		RefereeComboDivine,
		RefereeComboOMG,
		RefereeComboOP,
		Referee1,
		Referee2,
		Referee3,
		RefereeRedemption,
		RefereeAutogoal,
		RefereeCounterCombo,
		RefereeNoMagic,
		RefereeLowLife,
		RefereeStreaksFight,
		RefereePJReceivesGoal,
		RefereePJMakesGoal,
		RefereeApplause,
		RefereeTeamRed,
		RefereeTeamBlue,
		
		// Volcano
		RefereeVolcanoWinEvent,
		RefereeVolcanoNoCapturing,
		RefereeVolcanoStartCapturing,

		//
		// HUD sounds
		//
		HUDGodBlessingReady,

		// 
		// Menu sounds
		//

		MenuButtonClick,
		MenuChangeEffect,
		MenuCancelOption,
		MenuChangeTab,
		MenuSelectPlayer,
		MenuSelectStartGame,
		MenuMatchPlayer,  
		MenuMatchGame,
		MenuChestLegendaryOpen,

		//
		// Music
		//

		MusicMenu,
		MusicTutorial,		
		MusicHero,    // Fixed (HeroName)
		MusicArena,   // Fixed teams (HeroName)
		MusicArenaRound,  // Teams not fixed (ArenaName)

		ControlIngamePause
	}
	
	private static SoundManager instance;
	/// <summary>
	/// If no instance exists, this creates a new GameObject and adds the component. Awake runs
	/// during AddComponent and sees instance still null, so it claims the slot, marks it to survive
	/// scene loads and runs Init before this getter returns.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject();
				instance = go.AddComponent<SoundManager>();
				instance.name = "SoundManager";				
			}
			return instance;
		}
	}

	void Awake()
	{
		// A second SoundManager, for example one placed in a later scene, destroys its own
		// GameObject. This leaves the first instance, with its tables and tracked events, in
		// charge.
		if (instance != null && instance != this)
		{
			DestroyObject(this.gameObject);
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(this);
			// Init runs only for the instance that is kept. This matters because Dictionary.Add
			// would throw on a second fill of the same tables.
			Init();
		}
	}

	void Update()
	{
		// Moving sounds are polled here. Once FMOD reports an instance as STOPPED, it is dropped
		// from the list. Otherwise its 3D position is copied from the Transform it follows.
		if (positionEvents != null && positionEvents.Count > 0)
		{
			for (int i = 0; i < positionEvents.Count; ++i)
			{
				EventInstance soundEvent = positionEvents[i].GetEventInstance();
				PLAYBACK_STATE soundState;
				soundEvent.getPlaybackState(out soundState);
				if (soundState == PLAYBACK_STATE.STOPPED)
				{
					positionEvents.RemoveAt(i);
				}
				else
				{
					// This skips instances whose entry or Transform is null, such as a destroyed
					// object. Their position stays where it was last set.
					if (positionEvents[i] != null && positionEvents[i].GetTransform() != null)
					{
						soundEvent.set3DAttributes(RuntimeUtils.To3DAttributes(positionEvents[i].GetTransform().position));
					}
				}
			}
		}

		// The volumes are pushed every frame, not only when they change. A VCA that could not be
		// found earlier is looked up again each time.
		SetFXVolume();
		SetMusicVolume(); 
		SetRefereeVolume();
	}
	
	private void Init()
	{		
		// The lists are created before the tables are filled, so the tracking calls never meet a
		// null list once Awake has run.
		eventsList = new List<EventInstance>();
		positionEvents = new List<SoundManagerMovingSound>();

		loadBanks();
		loadEvents();
	}

	/// <summary>
	/// Maps each BankType to the bank name passed to RuntimeManager. There are fourteen entries,
	/// one per line below.
	/// </summary>
	private void loadBanks()
	{
		conversionBankTypeToPath = new Dictionary<BankType, string>();

		conversionBankTypeToPath.Add(BankType.Master, "Master Bank");

		conversionBankTypeToPath.Add(BankType.ArenaDivine, "Divine");
		conversionBankTypeToPath.Add(BankType.ArenaVolcano, "Volcano");

		conversionBankTypeToPath.Add(BankType.Referee, "Referee");
		conversionBankTypeToPath.Add(BankType.Shared, "_Shared");

		conversionBankTypeToPath.Add(BankType.Korban, "Korban");
		conversionBankTypeToPath.Add(BankType.Ryunosuke, "Ryunosuke");
		conversionBankTypeToPath.Add(BankType.Mendelae, "Mendelae");
		conversionBankTypeToPath.Add(BankType.Pryckon, "Pryckon");
		conversionBankTypeToPath.Add(BankType.Ylwa, "Ylwa");
		conversionBankTypeToPath.Add(BankType.Zythrall, "Zythrall");
		conversionBankTypeToPath.Add(BankType.Darcey, "Darcey");

		conversionBankTypeToPath.Add(BankType.HUD, "HUD");

		conversionBankTypeToPath.Add(BankType.Menu, "Menu");

	}

	/// <summary>
	/// Each SoundType is added once. A duplicate key would make Dictionary.Add throw and stop the
	/// rest of the table from filling. Paths with **player** or **arena** are completed per call.
	/// For example, Jump with player "Korban" becomes "event:/FX/Hero/Korban/Jump".
	/// </summary>
	private void loadEvents()
	{
		conversionSoundTypeToPath = new Dictionary<SoundType, string>();

		//
		// Hero sounds
		//

		// common
		conversionSoundTypeToPath.Add(SoundType.Jump, "event:/FX/Hero/**player**/Jump");
		conversionSoundTypeToPath.Add(SoundType.JumpFloor, "event:/FX/Hero/**player**/JumpFloor");
		conversionSoundTypeToPath.Add(SoundType.Block, "event:/FX/Hero/**player**/Block");
		conversionSoundTypeToPath.Add(SoundType.Dash, "event:/FX/Hero/**player**/Dash");
		conversionSoundTypeToPath.Add(SoundType.GodBlessing, "event:/FX/Hero/**player**/GodBlessing");
		conversionSoundTypeToPath.Add(SoundType.BallCatch, "event:/FX/Hero/**player**/BallCatch");
		conversionSoundTypeToPath.Add(SoundType.BallBlock, "event:/FX/Hero/**player**/BallBlock");
		conversionSoundTypeToPath.Add(SoundType.BallImpact, "event:/FX/Hero/**player**/BallImpact");
		conversionSoundTypeToPath.Add(SoundType.LaunchVoice, "event:/FX/Hero/**player**/LaunchVoice");
		conversionSoundTypeToPath.Add(SoundType.LaunchNormal, "event:/FX/Hero/_Shared/LaunchNormal");
		conversionSoundTypeToPath.Add(SoundType.LaunchEffect, "event:/FX/Hero/_Shared/LaunchEffect");
		conversionSoundTypeToPath.Add(SoundType.LaunchParabolic, "event:/FX/Hero/_Shared/LaunchParabolic");
		// Pass resolves inside the hero's own folder. LaunchNormal, above, always points at the
		// _Shared folder, even though both end in the same event name.
		conversionSoundTypeToPath.Add(SoundType.Pass, "event:/FX/Hero/**player**/LaunchNormal");
		conversionSoundTypeToPath.Add(SoundType.EnergyFull, "event:/FX/Hero/**player**/EnergyFull");
		conversionSoundTypeToPath.Add(SoundType.StaminaLow, "event:/FX/Hero/**player**/StaminaLow");
		conversionSoundTypeToPath.Add(SoundType.StartSentence, "event:/FX/Hero/**player**/StartSentence");
		conversionSoundTypeToPath.Add(SoundType.WinSentence, "event:/FX/Hero/**player**/WinSentence");
		conversionSoundTypeToPath.Add(SoundType.Mocking, "event:/FX/Hero/**player**/Mocking");

		// ryunosuke 
		conversionSoundTypeToPath.Add(SoundType.RyunosukeYureiDama, "event:/FX/Hero/Ryunosuke/Clone");
		conversionSoundTypeToPath.Add(SoundType.RyunosukeYureiDamaLaunch, "event:/FX/Hero/Ryunosuke/CloneLaunch");		
		conversionSoundTypeToPath.Add(SoundType.RyunosukeIzanamiNoKeshinSummon, "event:/FX/Hero/Ryunosuke/MultiShot");
		conversionSoundTypeToPath.Add(SoundType.RyunosukeIzanamiNoKeshinLaunch, "event:/FX/Hero/Ryunosuke/MultiShotLaunch");
		conversionSoundTypeToPath.Add(SoundType.RyunosukeIzanamiNoKeshinImpact, "event:/FX/Hero/Ryunosuke/MultiShotImpact");
		conversionSoundTypeToPath.Add(SoundType.RyunosukeShunpo, "event:/FX/Hero/Ryunosuke/Blink");
		conversionSoundTypeToPath.Add(SoundType.RyunosukeSaidai, "event:/FX/Hero/Ryunosuke/Supreme");

		// korban 
		conversionSoundTypeToPath.Add(SoundType.KorbanAthenaHand, "event:/FX/Hero/Korban/Athena");
		conversionSoundTypeToPath.Add(SoundType.KorbanAthenaImpact, "event:/FX/Hero/Korban/AthenaImpact");
		conversionSoundTypeToPath.Add(SoundType.KorbanAthenaRelease, "event:/FX/Hero/Korban/AthenaRelease");
		conversionSoundTypeToPath.Add(SoundType.KorbanZeusThunder, "event:/FX/Hero/Korban/ZeusThunder");
		conversionSoundTypeToPath.Add(SoundType.KorbanZeusStorm, "event:/FX/Hero/Korban/Zeus");
		conversionSoundTypeToPath.Add(SoundType.KorbanZeusLaunch, "event:/FX/Hero/Korban/ZeusLaunch");
		conversionSoundTypeToPath.Add(SoundType.KorbanApoloArrow, "event:/FX/Hero/Korban/Apolo");
		conversionSoundTypeToPath.Add(SoundType.KorbanApoloArrowLaunch, "event:/FX/Hero/Korban/ApoloLaunch");
		conversionSoundTypeToPath.Add(SoundType.KorbanHephaestusShield, "event:/FX/Hero/Korban/Hefesto");
		conversionSoundTypeToPath.Add(SoundType.KorbanHephaestusBallHit, "event:/FX/Hero/Korban/HefestoBallHit");
		conversionSoundTypeToPath.Add(SoundType.KorbanInsatiableWrath, "event:/FX/Hero/Korban/InsatiableWrath");

		// mendelae
		conversionSoundTypeToPath.Add(SoundType.MendelaeInfectedFloor, "event:/FX/Hero/Mendelae/InfectedFloor");
		conversionSoundTypeToPath.Add(SoundType.MendelaeDoradussPrisonLaunch, "event:/FX/Hero/Mendelae/MineLaunch");
		conversionSoundTypeToPath.Add(SoundType.MendelaeDoradussPrisonCatch, "event:/FX/Hero/Mendelae/MineCatch");
		conversionSoundTypeToPath.Add(SoundType.MendelaeDoradussPrisonRelease, "event:/FX/Hero/Mendelae/MineRelease");
		conversionSoundTypeToPath.Add(SoundType.MendelaeDoradussPrisonExplode, "event:/FX/Hero/Mendelae/MineExplode");
		conversionSoundTypeToPath.Add(SoundType.MendelaeSilentVoiceExplode, "event:/FX/Hero/Mendelae/SilenceImpact");
		conversionSoundTypeToPath.Add(SoundType.MendelaeSilentVoiceLaunch, "event:/FX/Hero/Mendelae/SilenceLaunch");
		conversionSoundTypeToPath.Add(SoundType.MendelaeZurgAppear, "event:/FX/Hero/Mendelae/ZurgAppear");
		conversionSoundTypeToPath.Add(SoundType.MendelaeZurgRun, "event:/FX/Hero/Mendelae/ZurgRun");
		conversionSoundTypeToPath.Add(SoundType.MendelaeZurgAttack, "event:/FX/Hero/Mendelae/ZurgAttack");
		conversionSoundTypeToPath.Add(SoundType.MendelaeDrainAir, "event:/FX/Hero/Mendelae/DrainAir");
		conversionSoundTypeToPath.Add(SoundType.MendelaeDrainObtain, "event:/FX/Hero/Mendelae/DrainObtain");

		// pryckon
		conversionSoundTypeToPath.Add(SoundType.PryckonMagneticAnomaly, "event:/FX/Hero/Pryckon/PEM");
		conversionSoundTypeToPath.Add(SoundType.PryckonTurretPKG03Arrive, "event:/FX/Hero/Pryckon/TurretArrive");
		conversionSoundTypeToPath.Add(SoundType.PryckonTurretPKG03Depart, "event:/FX/Hero/Pryckon/TurretDepart");
		conversionSoundTypeToPath.Add(SoundType.PryckonTurretPKG03Idle, "event:/FX/Hero/Pryckon/TurretIdle");
		conversionSoundTypeToPath.Add(SoundType.PryckonTurretPKG03Shot, "event:/FX/Hero/Pryckon/TurretLaser");
		conversionSoundTypeToPath.Add(SoundType.PryckonDrunkBarrelsLaunch, "event:/FX/Hero/Pryckon/BarrelLaunch");
		conversionSoundTypeToPath.Add(SoundType.PryckonDrunkBarrelsExplosion, "event:/FX/Hero/Pryckon/BarrelImpact");
		conversionSoundTypeToPath.Add(SoundType.PryckonSupportDroidAppear, "event:/FX/Hero/Pryckon/PKAppear");
		conversionSoundTypeToPath.Add(SoundType.PryckonSupportDroidExplosion, "event:/FX/Hero/Pryckon/PKExplode");
		conversionSoundTypeToPath.Add(SoundType.PryckonSupportDroidColumn, "event:/FX/Hero/Pryckon/PKColumn");
		conversionSoundTypeToPath.Add(SoundType.PryckonShellIn, "event:/FX/Hero/Pryckon/ShellIn");
		conversionSoundTypeToPath.Add(SoundType.PryckonShellOut, "event:/FX/Hero/Pryckon/ShellOut");

		// ylwa
		conversionSoundTypeToPath.Add(SoundType.YlwaFenrirSwipe, "event:/FX/Hero/Ylwa/FenrirSwipe");
		conversionSoundTypeToPath.Add(SoundType.YlwaUllersLaunch, "event:/FX/Hero/Ylwa/IceLaunch");
		conversionSoundTypeToPath.Add(SoundType.YlwaUllersImpact, "event:/FX/Hero/Ylwa/IceImpact");
		conversionSoundTypeToPath.Add(SoundType.YlwaUllersFreeze, "event:/FX/Hero/Ylwa/IceFreeze");
		conversionSoundTypeToPath.Add(SoundType.YlwaUllersIdle, "event:/FX/Hero/Ylwa/IceIdle");
		conversionSoundTypeToPath.Add(SoundType.YlwaNorthernCurse, "event:/FX/Hero/Ylwa/NorthernCurse");
		conversionSoundTypeToPath.Add(SoundType.YlwaNiflheimsWave, "event:/FX/Hero/Ylwa/Wave");
		conversionSoundTypeToPath.Add(SoundType.YlwaNiflheimsWaveCast, "event:/FX/Hero/Ylwa/WaveCast");

		// zythral
		conversionSoundTypeToPath.Add(SoundType.ZythrallZyhonEnhancersAppear, "event:/FX/Hero/Zythrall/ZyhonEnhancersAppear");
		conversionSoundTypeToPath.Add(SoundType.ZythrallZyhonEnhancersIdle, "event:/FX/Hero/Zythrall/ZyhonEnhancersIdle");
		conversionSoundTypeToPath.Add(SoundType.ZythrallMadnessCoreIdle, "event:/FX/Hero/Zythrall/MadnessCoreIdle");
		conversionSoundTypeToPath.Add(SoundType.ZythrallMadnessCoreLaunch, "event:/FX/Hero/Zythrall/MadnessCoreLaunch");
		conversionSoundTypeToPath.Add(SoundType.ZythrallMadnessCoreImpact, "event:/FX/Hero/Zythrall/MadnessCoreImpact");
		conversionSoundTypeToPath.Add(SoundType.ZythrallMechanicalSlavesArrive, "event:/FX/Hero/Zythrall/MechanicalSlavesArrive");
		conversionSoundTypeToPath.Add(SoundType.ZythrallMechanicalSlavesIdle, "event:/FX/Hero/Zythrall/MechanicalSlavesIdle");
		conversionSoundTypeToPath.Add(SoundType.ZythrallMechanicalSlavesDestroy, "event:/FX/Hero/Zythrall/MechanicalSlavesDestroy");
		conversionSoundTypeToPath.Add(SoundType.ZythrallGravitationalPylonIdle, "event:/FX/Hero/Zythrall/GravitationalPylonIdle");
		conversionSoundTypeToPath.Add(SoundType.ZythrallGravitationalPylonOut, "event:/FX/Hero/Zythrall/GravitationalPylonOut");
		conversionSoundTypeToPath.Add(SoundType.ZythrallRunic, "event:/FX/Hero/Zythrall/Runic");

		// darcey
		conversionSoundTypeToPath.Add(SoundType.DarceyVampiricStrikes, "event:/FX/Hero/Darcey/VampiricStrikes");
		conversionSoundTypeToPath.Add(SoundType.DarceyVampiricStrikesLaunch, "event:/FX/Hero/Darcey/VampiricStrikesLaunch");
		conversionSoundTypeToPath.Add(SoundType.DarceyVampiricStrikesGoal, "event:/FX/Hero/Darcey/VampiricStrikesGoal");
		conversionSoundTypeToPath.Add(SoundType.DarceyDevour, "event:/FX/Hero/Darcey/DarceyDevour");
		conversionSoundTypeToPath.Add(SoundType.DarceyDevourLaunch, "event:/FX/Hero/Darcey/DevourLaunch");
		conversionSoundTypeToPath.Add(SoundType.DarceyDevourFly, "event:/FX/Hero/Darcey/DevourFly");
		conversionSoundTypeToPath.Add(SoundType.DarceyDevourImpact, "event:/FX/Hero/Darcey/DevourImpact");
		conversionSoundTypeToPath.Add(SoundType.DarceyDevourHurt, "event:/FX/Hero/Darcey/DevourHurt");
		conversionSoundTypeToPath.Add(SoundType.DarceyDevourHeal, "event:/FX/Hero/Darcey/DevourHeal");
		conversionSoundTypeToPath.Add(SoundType.DarceySacrifice, "event:/FX/Hero/Darcey/Sacrifice");
		conversionSoundTypeToPath.Add(SoundType.DarceySeduction, "event:/FX/Hero/Darcey/Seduction");
		conversionSoundTypeToPath.Add(SoundType.DarceySeductionTerror, "event:/FX/Hero/Darcey/SeductionTerror");

		//
		// Arena sounds
		//

		// common
		conversionSoundTypeToPath.Add(SoundType.BallImpactFloor, "event:/FX/Arena/_Shared/BallImpactFloor");
		conversionSoundTypeToPath.Add(SoundType.BallImpactWall, "event:/FX/Arena/_Shared/BallImpactWall");
		conversionSoundTypeToPath.Add(SoundType.BallGoal, "event:/FX/Arena/_Shared/BallGoal");
		conversionSoundTypeToPath.Add(SoundType.GoalDestroy, "event:/FX/Arena/_Shared/GoalDestroy");

		// volcano
		conversionSoundTypeToPath.Add(SoundType.VolcanoActiveZone, "event:/FX/Arena/Volcano/ActiveZone");
		conversionSoundTypeToPath.Add(SoundType.VolcanoKeepZone, "event:/FX/Arena/Volcano/KeepZone");
		conversionSoundTypeToPath.Add(SoundType.VolcanoConquerZone, "event:/FX/Arena/Volcano/ConquerZone");
		conversionSoundTypeToPath.Add(SoundType.VolcanoMeteorFall, "event:/FX/Arena/Volcano/MeteorFall");
		conversionSoundTypeToPath.Add(SoundType.VolcanoMeteorImpact, "event:/FX/Arena/Volcano/MeteorImpact");
		conversionSoundTypeToPath.Add(SoundType.VolcanoMeteorZone, "event:/FX/Arena/Volcano/MeteorZone");

		// Referee
		conversionSoundTypeToPath.Add(SoundType.RefereeComboDivine, "event:/FX/Arena/Referee/ComboDivine");
		conversionSoundTypeToPath.Add(SoundType.RefereeComboOMG, "event:/FX/Arena/Referee/ComboOMG");
		conversionSoundTypeToPath.Add(SoundType.RefereeComboOP, "event:/FX/Arena/Referee/ComboOverpowered");
		conversionSoundTypeToPath.Add(SoundType.Referee1, "event:/FX/Arena/Referee/1");
		conversionSoundTypeToPath.Add(SoundType.Referee2, "event:/FX/Arena/Referee/2");
		conversionSoundTypeToPath.Add(SoundType.Referee3, "event:/FX/Arena/Referee/3");
		conversionSoundTypeToPath.Add(SoundType.RefereeRedemption, "event:/FX/Arena/Referee/Redemption");
		conversionSoundTypeToPath.Add(SoundType.RefereeTeamBlue, "event:/FX/Arena/Referee/TeamBlueRedeemed");
		conversionSoundTypeToPath.Add(SoundType.RefereeTeamRed, "event:/FX/Arena/Referee/TeamRedRedeemed");
		conversionSoundTypeToPath.Add(SoundType.RefereeAutogoal, "event:/FX/Arena/Referee/AutoGoal");
		conversionSoundTypeToPath.Add(SoundType.RefereeCounterCombo, "event:/FX/Arena/Referee/CounterCombo");
		conversionSoundTypeToPath.Add(SoundType.RefereeNoMagic, "event:/FX/Arena/Referee/NoMagic");
		conversionSoundTypeToPath.Add(SoundType.RefereeLowLife, "event:/FX/Arena/Referee/LowLife");
		conversionSoundTypeToPath.Add(SoundType.RefereeStreaksFight, "event:/FX/Arena/Referee/StrikesFight");
		conversionSoundTypeToPath.Add(SoundType.RefereePJReceivesGoal, "event:/FX/Arena/Referee/PJReceivesGoal");
		conversionSoundTypeToPath.Add(SoundType.RefereePJMakesGoal, "event:/FX/Arena/Referee/PJMakesGoal");
		conversionSoundTypeToPath.Add(SoundType.RefereeApplause, "event:/FX/Arena/Referee/Applause");

		// volcano
		conversionSoundTypeToPath.Add(SoundType.RefereeVolcanoNoCapturing, "event:/FX/Arena/Referee/Volcano/NoCapturing");
		conversionSoundTypeToPath.Add(SoundType.RefereeVolcanoWinEvent, "event:/FX/Arena/Referee/Volcano/WinEvent");
		conversionSoundTypeToPath.Add(SoundType.RefereeVolcanoStartCapturing, "event:/FX/Arena/Referee/Volcano/StartCapturing");

		//
		// HUD sounds
		//
		conversionSoundTypeToPath.Add(SoundType.HUDGodBlessingReady, "event:/FX/HUD/GodBlessingReady");

		// 
		// Menu sounds
		//
		
		conversionSoundTypeToPath.Add(SoundType.MenuButtonClick, "event:/FX/Menu/ButtonClick");
		conversionSoundTypeToPath.Add(SoundType.MenuChangeEffect, "event:/FX/Menu/ChangeEffect");
		conversionSoundTypeToPath.Add(SoundType.MenuCancelOption, "event:/FX/Menu/CancelOption");
		conversionSoundTypeToPath.Add(SoundType.MenuChangeTab, "event:/FX/Menu/ChangeTab");
		conversionSoundTypeToPath.Add(SoundType.MenuSelectPlayer, "event:/FX/Menu/SelectPlayer");
		conversionSoundTypeToPath.Add(SoundType.MenuSelectStartGame, "event:/FX/Menu/SelectStartGame");
		conversionSoundTypeToPath.Add(SoundType.MenuMatchPlayer, "event:/FX/Menu/MatchPlayer");
		conversionSoundTypeToPath.Add(SoundType.MenuMatchGame, "event:/FX/Menu/MatchGame");
		conversionSoundTypeToPath.Add(SoundType.MenuChestLegendaryOpen, "event:/FX/Menu/ChestLegendaryOpen");

		//
		// Music
		//

		conversionSoundTypeToPath.Add(SoundType.MusicMenu, "event:/Music/Menu/Menu");
		conversionSoundTypeToPath.Add(SoundType.MusicTutorial, "event:/Music/Menu/Tutorial");
		// PlayMusic replaces **player** here with its arena argument, which carries the hero name
		// for this track.
		conversionSoundTypeToPath.Add(SoundType.MusicHero, "event:/Music/Hero/**player**");
		// MusicArena and MusicArenaRound differ only in the last path segment. For arena
		// "Volcano", they resolve to ".../Arena/Volcano/Main" and ".../Arena/Volcano/Round".
		conversionSoundTypeToPath.Add(SoundType.MusicArena, "event:/Music/Arena/**arena**/Main");
		conversionSoundTypeToPath.Add(SoundType.MusicArenaRound, "event:/Music/Arena/**arena**/Round");


		conversionSoundTypeToPath.Add(SoundType.ControlIngamePause, "event:/Control/IngamePause");
	}

	/// <summary>
	/// Plays at the listener's position, so the sound is heard as if at the listener and does not
	/// move.
	/// </summary>
	public void PlayOneShotSound(SoundType soundType, string player = "", string arena = "")
	{

		PlayOneShotSound(soundType, RuntimeManager.GetListenerPosition(), player, arena);
	}

	public void PlayOneShotSound(SoundType soundType, Vector3 pos, string player = "", string arena = "")
	{
		// If the tables do not exist yet, the call does nothing. This is the only play method with
		// this guard.
		if (conversionSoundTypeToPath == null)
		{
			return;
		}

		string path = string.Empty;
		conversionSoundTypeToPath.TryGetValue(soundType, out path);

		// An empty player or arena argument removes the placeholder but keeps the slashes. For
		// example, Jump with "" resolves to "event:/FX/Hero//Jump".
		if (path.Contains(playerWildcard))
		{
			path = path.Replace(playerWildcard, player);
		}
		if (path.Contains(arenaWildcard))
		{
			path = path.Replace(arenaWildcard, arena);
		}

		// PlayOneShot starts the event and lets FMOD free it when it ends. No handle comes back,
		// so this sound cannot be stopped or paused later.
		RuntimeManager.PlayOneShot(path, pos);

	}

	/// <summary>
	/// Like the positioned one-shot, but it creates the instance itself so the parameters can be
	/// set before start. The event therefore begins with those values. The parameters list must not
	/// be null.
	/// </summary>
	public void PlayOneShotSound(SoundType soundType, Vector3 pos, List<SoundManagerParameter> parameters, string player = "", string arena = "")
	{
		string path = string.Empty;
		conversionSoundTypeToPath.TryGetValue(soundType, out path);

		if (path.Contains(playerWildcard))
		{
			path = path.Replace(playerWildcard, player);
		}
		if (path.Contains(arenaWildcard))
		{
			path = path.Replace(arenaWildcard, arena);
		}

		EventInstance soundEvent = RuntimeManager.CreateInstance(path);
		if (soundEvent != null)
		{
			for (int i = 0; i < parameters.Count; ++i)
			{
				soundEvent.setParameterValue(parameters[i].GetName(), parameters[i].GetValue());
			}
			soundEvent.set3DAttributes(RuntimeUtils.To3DAttributes(pos));
			// The instance is released right after start. FMOD frees it once playback ends, and it
			// is never added to eventsList.
			soundEvent.start();
			soundEvent.release();
		}
	}	

	/// <summary>
	/// Starts a one-shot that follows a Transform. The instance goes into positionEvents so Update
	/// can keep moving it. Because it is released and not put in eventsList, StopEvent and
	/// StopAllEvents cannot reach it.
	/// </summary>
	public void PlayOneShotSound(SoundType soundType, Transform transform, string player = "", string arena = "")
	{
		string path = string.Empty;
		conversionSoundTypeToPath.TryGetValue(soundType, out path);

		if (path.Contains(playerWildcard))
		{
			path = path.Replace(playerWildcard, player);
		}
		if (path.Contains(arenaWildcard))
		{
			path = path.Replace(arenaWildcard, arena);
		}

		EventInstance soundEvent = RuntimeManager.CreateInstance(path);
		if (soundEvent != null)
		{
			// The position is set before start, so the first frame of audio is already at the
			// Transform's place, before Update first moves it.
			soundEvent.set3DAttributes(RuntimeUtils.To3DAttributes(transform.position));
			soundEvent.start();
			SoundManagerMovingSound soundToMove = new SoundManagerMovingSound(transform, soundEvent);
			positionEvents.Add(soundToMove);
			soundEvent.release();
		}
	}

	/// <summary>
	/// Plays at the listener's position with an empty player name. Any **player** in the path
	/// therefore becomes an empty folder name.
	/// </summary>
	public EventInstance PlayEvent(SoundType soundType)
	{		
		return PlayEvent(soundType, RuntimeManager.GetListenerPosition(), string.Empty);
	}

	/// <summary>
	/// Starts an event and returns its instance without releasing it. The instance is recorded in
	/// eventsList so StopEvent, PauseEvent and the *All methods can control it. Only **player** is
	/// replaced here; an **arena** placeholder would stay in the path.
	/// </summary>
	public EventInstance PlayEvent(SoundType soundType, Vector3 pos, string player = "")
	{
		string path = string.Empty;
		conversionSoundTypeToPath.TryGetValue(soundType, out path);

		if (path.Contains(playerWildcard))
		{
			path = path.Replace(playerWildcard, player);
		}

		EventInstance soundEvent = RuntimeManager.CreateInstance(path);
		if (soundEvent != null)
		{
			soundEvent.set3DAttributes(RuntimeUtils.To3DAttributes(pos));
			soundEvent.start();

			eventsList.Add(soundEvent);
		}

		return soundEvent;
	}	

	/// <summary>
	/// Like the positioned PlayEvent, but the instance is also added to positionEvents. Update
	/// makes it follow the Transform until it stops, and the caller can still control it through
	/// eventsList.
	/// </summary>
	public EventInstance PlayEvent(SoundType soundType, Transform transform, string player = "")
	{		
		string path = string.Empty;
		conversionSoundTypeToPath.TryGetValue(soundType, out path);

		if (path.Contains(playerWildcard))
		{
			path = path.Replace(playerWildcard, player);
		}

		EventInstance soundEvent = RuntimeManager.CreateInstance(path);
		if (soundEvent != null)
		{
			soundEvent.set3DAttributes(RuntimeUtils.To3DAttributes(transform.position));
			soundEvent.start();
			SoundManagerMovingSound soundToMove = new SoundManagerMovingSound(transform, soundEvent);
			positionEvents.Add(soundToMove);

			eventsList.Add(soundEvent);
		}

		return soundEvent;
	}

	/// <summary>
	/// Sets one parameter on any instance the caller holds. It does not check that the instance is
	/// tracked.
	/// </summary>
	public void UpdateEventParameter(EventInstance soundEvent, SoundManagerParameter parameter)
	{
		soundEvent.setParameterValue(parameter.GetName(), parameter.GetValue());
	}

	public void UpdateEventParameters(EventInstance soundEvent, List<SoundManagerParameter> parameters)
	{
		for (int i = 0; i < parameters.Count; ++i)
		{
			soundEvent.setParameterValue(parameters[i].GetName(), parameters[i].GetValue());
		}
	}
	
	/// <summary>
	/// Acts only on instances that eventsList still holds. Removing first means a second StopEvent
	/// on the same instance does nothing. ALLOWFADEOUT lets the event play its fade or release
	/// tail, while IMMEDIATE cuts it at once.
	/// </summary>
	public void StopEvent(EventInstance soundEvent, bool fadeout)
	{
		if (eventsList.Remove(soundEvent))
		{
			if (fadeout)
			{
				soundEvent.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			}
			else
			{
				soundEvent.stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
			}
		}
	}
	
	/// <summary>
	/// Untracked instances, such as those already stopped through StopEvent or those started as
	/// one-shots, are ignored.
	/// </summary>
	public void PauseEvent(EventInstance soundEvent)
	{
		if (eventsList.Contains(soundEvent))
		{
			soundEvent.setPaused(true);			
		}
	}
	
	public void ResumeEvent(EventInstance soundEvent)
	{
		if (eventsList.Contains(soundEvent))
		{
			soundEvent.setPaused(false);
		}
	}

	/// <summary>
	/// Stops every tracked event in the same mode and then empties the list, so later StopEvent
	/// calls on those instances do nothing. The current music is not in eventsList, so it keeps
	/// playing.
	/// </summary>
	public void StopAllEvents(bool fadeout)
	{		
		for (int i = 0; i < eventsList.Count; ++i)
		{
			if (fadeout)
			{
				eventsList[i].stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
			}
			else
			{
				eventsList[i].stop(FMOD.Studio.STOP_MODE.IMMEDIATE);
			}
		}
		eventsList.Clear();
	}

	/// <summary>
	/// Pauses only the instances in eventsList. One-shots and the current music keep playing.
	/// </summary>
	public void PauseAllEvents()
	{		
		for (int i = 0; i < eventsList.Count; ++i)
		{
			eventsList[i].setPaused(true);
		}
	}

	public void ResumeAllEvents()
	{		
		for (int i = 0; i < eventsList.Count; ++i)
		{
			eventsList[i].setPaused(false);
		}
	}
	
	/// <summary>
	/// Resolves and plays a track at the listener's position with no parameters.
	/// </summary>
	public void PlayMusic(SoundType soundType, string arena = "")
	{		
		PlayMusic(soundType, RuntimeManager.GetListenerPosition(), arena);
	}

	/// <summary>
	/// Both placeholders are filled from the arena argument. If the resolved path equals lastMusic,
	/// nothing happens, so repeated calls for the same track do not restart it. For example,
	/// MusicArena with "Volcano" twice starts the music once. Switching to MusicArenaRound with
	/// "Volcano" resolves to a new path, which fades the old track out and starts the new one.
	/// </summary>
	public void PlayMusic(SoundType soundType, Vector3 pos, string arena = "", List<SoundManagerParameter> parameters = null)
	{
		string path = string.Empty;
		conversionSoundTypeToPath.TryGetValue(soundType, out path);

		if (path.Contains(arenaWildcard))
		{
			path = path.Replace(arenaWildcard, arena);
		}
		if (path.Contains(playerWildcard))
		{
			path = path.Replace(playerWildcard, arena);
		}

		if (lastMusic == path)
		{
			return;
		}

		// lastMusic is updated before the new instance is created, so a call with the same path
		// returns early from now on.
		lastMusic = path;

		if (music != null)
		{
			music.stop(FMOD.Studio.STOP_MODE.ALLOWFADEOUT);
		}		
		music = RuntimeManager.CreateInstance(path);		
		if (music != null)
		{
			// Parameters are applied before start, so the track begins in the requested state.
			if (parameters != null)
			{
				for(int i = 0; i < parameters.Count; ++i)
				{
					music.setParameterValue(parameters[i].GetName(), parameters[i].GetValue());					
				}
			}

			music.set3DAttributes(RuntimeUtils.To3DAttributes(pos));			
			music.start();
		}
	}

	/// <summary>
	/// Triggering the cue moves the timeline past a sustain point, letting an event held there
	/// continue. Any instance may be passed, not only the current music.
	/// </summary>
	public void ResumeMusic(EventInstance soundEvent)
	{
		if (soundEvent != null) {
			soundEvent.triggerCue();
		}
	}

	public void CueTrigger(EventInstance soundEvent, SoundType cuePath) {
	}

	/// <summary>
	/// The second argument asks RuntimeManager to load the bank's sample data with its metadata.
	/// The bank name comes from conversionBankTypeToPath.
	/// </summary>
	public void LoadBank(BankType bankType)
	{
		string bank = string.Empty;
		conversionBankTypeToPath.TryGetValue(bankType, out bank);

		RuntimeManager.LoadBank(bank, true);
	}

	/// <summary>
	/// Unloads the bank named for this BankType through the same table lookup.
	/// </summary>
	public void UnloadBank(BankType bankType)
	{
		string bank = string.Empty;
		conversionBankTypeToPath.TryGetValue(bankType, out bank);

		RuntimeManager.UnloadBank(bank);
	}

	/// <summary>
	/// The one music instance that PlayMusic controls. It is replaced on each track change and is
	/// kept apart from eventsList.
	/// </summary>
	private EventInstance music;
	/// <summary>
	/// Instances started by PlayEvent that stay under this manager's control until StopEvent or
	/// StopAllEvents removes them.
	/// </summary>
	private List<EventInstance> eventsList;
	/// <summary>
	/// Instances whose 3D position Update copies from a Transform. Entries leave the list once FMOD
	/// reports them stopped.
	/// </summary>
	private List<SoundManagerMovingSound> positionEvents;

	/// <summary>
	/// The level the audio settings last set (ChangeFXVolume), or the one ChangeAndSaveFXVolume
	/// saved since; RestoreFXVolume brings it back at each round's start.
	/// </summary>
	private float savedFXVolume;
	/// <summary>
	/// Sets the live level and the saved level together, so a later RestoreFXVolume returns to this
	/// value.
	/// </summary>
	public void ChangeFXVolume(float newVolume)
	{
		fxVolume = savedFXVolume = newVolume;
	}
	/// <summary>
	/// Saves the current live level and applies a temporary one. Calling it twice without a restore
	/// saves the temporary level. For example, at 0.8, calling with 0.2 and then 0.1 leaves saved
	/// at 0.2, so RestoreFXVolume gives 0.2.
	/// </summary>
	public void ChangeAndSaveFXVolume(float newVolume)
	{
		savedFXVolume = fxVolume;
		fxVolume = newVolume;
	}
	/// <summary>
	/// savedFXVolume starts at 0, so calling this before either setter has run sets the FX level to
	/// 0.
	/// </summary>
	public void RestoreFXVolume()
	{
		fxVolume = savedFXVolume;
	}

	/// <summary>
	/// Looks up the FX VCA every frame. If the lookup fails, for example before a bank defining the
	/// VCA is loaded, it logs an error and leaves the volume alone.
	/// </summary>
	private void SetFXVolume()
	{
		VCA vca;
		if (RuntimeManager.StudioSystem.getVCA("vca:/FX", out vca) != FMOD.RESULT.OK)
		{
			Debug.LogError("FX VCA not found");
			return;
		}
		
		vca.setVolume(fxVolume);
	}

	/// <summary>
	/// No clamp is applied here. The value is passed to the Music VCA as given on the next Update.
	/// </summary>
	public void ChangeMusicVolume(float newVolume)
	{
		musicVolume = newVolume;
	}

	private void SetMusicVolume()
	{
		VCA vca;
		if (RuntimeManager.StudioSystem.getVCA("vca:/Music", out vca) != FMOD.RESULT.OK)
		{
			Debug.LogError("Music VCA not found");
			return;
		}
		
		vca.setVolume(musicVolume);
	}

	/// <summary>
	/// Like ChangeMusicVolume, but for the Referee VCA. The value is stored unclamped and applied
	/// on the next Update.
	/// </summary>
	public void ChangeRefereeVolume(float newVolume)
	{
		refereeVolume = newVolume;
	}

	/// <summary>
	/// Uses the same per-frame lookup and error logging as SetFXVolume, for the Referee VCA.
	/// </summary>
	private void SetRefereeVolume()
	{
		VCA vca;
		if (RuntimeManager.StudioSystem.getVCA("vca:/Referee", out vca) != FMOD.RESULT.OK)
		{
			Debug.LogError("Referee VCA not found");
			return;
		}

		vca.setVolume(refereeVolume);
	}
}
