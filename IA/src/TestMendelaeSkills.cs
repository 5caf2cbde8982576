/*
 * Integration tests for Mendelae's basic offensive skill against an opposing Korban, dispatched
 * from Start by the GameObject's name. Each scenario creates a match and both heroes, waits three
 * real seconds and pauses possession. It then gives Mendelae the ball, sets a chosen pair of
 * talent-build flags, fires Basic and checks the opponent's states after timed waits. The two
 * Talent2 scenarios instead attach an ImpactCheck to the opponent and count predicted hits through
 * the shared activeZurgs field. Results are reported through IntegrationTest.Pass and Fail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EditorTools;

[IntegrationTest.SucceedWithAssertions]
public class TestMendelaeSkills : MonoBehaviour
{
	Match match;
	/// <summary>
	/// Set to true only by the TestBasicOffensiveBonificated scenario, which then runs the plain
	/// TestBasicOffensive coroutine.
	/// </summary>
	public bool bonificated = false;
	MendelaeSettings settings;

	HeroCharacter heroLocal;
	HeroCharacter heroRemote;
	HeroCharacter enemyLocal;
	HeroCharacter enemyRemote;
	MendelaeController mendelaeLocal;
	MendelaeController mendelaeRemote;

	public GameObject impactWall;
	/// <summary>
	/// Counts the zurgs still treated as active. CheckBasicOffensiveZurgImpact lowers it by one for
	/// each predicted hit, and TestBasicOffensiveTalent2TwoZurg fails when it is zero or below.
	/// </summary>
	public int activeZurgs = 1;


	public TestMendelaeSkills ()
	{
	}

	/// <summary>
	/// Each name is checked on its own, so one known name starts exactly one coroutine and any
	/// other name starts none.
	/// </summary>
	void Start(){
		if (name.Equals ("TestBasicOffensive"))
			StartCoroutine (TestBasicOffensive ());
		if (name.Equals ("TestBasicOffensiveBonificated")) {
			bonificated = true;
			StartCoroutine (TestBasicOffensive ());
		}
		if (name.Equals ("TestBasicOffensiveOnline"))
			StartCoroutine (TestBasicOffensiveOnline ());
		if (name.Equals ("TestBasicOffensiveTalent1"))
			StartCoroutine (TestBasicOffensiveTalent1 ());
		if (name.Equals ("TestBasicOffensiveTalent2OneZurg"))
			StartCoroutine (TestBasicOffensiveTalent2OneZurg ());
		if (name.Equals ("TestBasicOffensiveTalent2TwoZurg"))
			StartCoroutine (TestBasicOffensiveTalent2TwoZurg ());
	}
	/// <summary>
	/// Both talent builds are off, so Basic runs without either build. The test passes when the
	/// opponent, heroes[0], has the Root state 0.1 real seconds after the cast.
	/// </summary>
	IEnumerator TestBasicOffensive(){
		match = TestCreator.CreateMatch (null, true);
		HeroNetwork[] heroes = new HeroNetwork[2];
		// heroes[0] is the Korban opponent and heroes[1] is Mendelae. Only their HeroNetwork
		// components are kept, and the controllers are reached later through heroCharacter.
		heroes[0] = TestCreator.CreateHeroCharacter (HeroNames.Names.Korban, 1,1,1, true,null,true,null,null,  5).heroNetwork;
		heroes[1] = TestCreator.CreateHeroCharacter (HeroNames.Names.Mendelae, 2,2,1, true,null,true,null,null, 5).heroNetwork;
		yield return SyncClock.Instance.WaitForRealSeconds (3f);
		match.PausePossesion ();
		{
			MendelaeSettings settings = (MendelaeSettings)Resources.Load ("Hero/MendelaeSettings", typeof(MendelaeSettings));
			{
				// The cast relies on heroes[1] having been created as Mendelae; any other
				// controller type would throw here.
				MendelaeController mendelae = (MendelaeController)heroes [1].heroCharacter;
				mendelae.SetHaveBall (true);
				mendelae.talentManager.build1BasicOffensive = false;
				mendelae.talentManager.build2BasicOffensive = false;
				mendelae.heroController.Basic ();
				yield return SyncClock.Instance.WaitForRealSeconds (0.1f);
			}
			if (!heroes [0].heroCondition.StateManager.IsActive (StateData.Type.Root))
				IntegrationTest.Fail ("el heroe oponente no esta root");
			else
				IntegrationTest.Pass ();
		}
		// Both hero objects are destroyed immediately after the pass or fail has been reported,
		// whichever it was.
		DestroyImmediate (heroes [0].gameObject);
		DestroyImmediate (heroes [1].gameObject);
	}

	/// <summary>
	/// Build 1 is enabled and fearChance on the controller's settings is set to 1. The opponent
	/// must be in Fear after the prison duration plus 0.3 seconds, and out of it after a further
	/// fearDuration.
	/// </summary>
	IEnumerator TestBasicOffensiveTalent1(){
		match = TestCreator.CreateMatch (null, true);
		HeroNetwork[] heroes = new HeroNetwork[2];
		// Remembers a failure from the first check so that the final check cannot report a pass
		// after it.
		bool failed = false;
		heroes[0] = TestCreator.CreateHeroCharacter (HeroNames.Names.Korban, 1,1,1, true,null,true,null,null,  5).heroNetwork;
		heroes[1] = TestCreator.CreateHeroCharacter (HeroNames.Names.Mendelae,2,2,1, true,null,true,null,null, 5).heroNetwork;
		yield return SyncClock.Instance.WaitForRealSeconds (3f);
		match.PausePossesion ();
		{
			MendelaeSettings settings = (MendelaeSettings)Resources.Load ("Hero/MendelaeSettings", typeof(MendelaeSettings));
			{
				MendelaeController mendelae = (MendelaeController)heroes [1].heroCharacter;
				mendelae.SetHaveBall (true);
				mendelae.talentManager.build1BasicOffensive = true;
				mendelae.talentManager.build2BasicOffensive = false;
				mendelae.settings.doradusPrisonSettings.fearChance = 1f;
				mendelae.heroController.Basic ();
				// Prediction on the opponent's network is switched off before the waits that check
				// its states.
				heroes [0].heroCharacter.heroNetwork.SetPredictionActive (false);
				// If the duration were 2, for example, the first check would run 2.3 seconds after
				// the cast, and the second one fearDuration after that.
				yield return SyncClock.Instance.WaitForRealSeconds (settings.doradusPrisonSettings.duration + 0.3f);
				if (!heroes [0].heroCondition.StateManager.IsActive (StateData.Type.Fear)) {
					IntegrationTest.Fail ("heroe no esta fear");
					failed = true;
				}
				yield return SyncClock.Instance.WaitForRealSeconds (settings.doradusPrisonSettings.fearDuration);
			}
			// A Fear that is still active fails the test. Otherwise Pass is reported only if the
			// first check did not already fail.
			if (heroes [0].heroCondition.StateManager.IsActive (StateData.Type.Fear))
				IntegrationTest.Fail ("heroe sigue fear");
			else if (!failed)
				IntegrationTest.Pass ();

		}
		DestroyImmediate (heroes [0].gameObject);
		DestroyImmediate (heroes [1].gameObject);
	}

	/// <summary>
	/// Build 2 is enabled instead. After the prison duration, the test fails if activeZurgs is zero
	/// or below, then routes the opponent's impacts to CheckBasicOffensiveZurgImpact.
	/// </summary>
	IEnumerator TestBasicOffensiveTalent2TwoZurg(){
		match = TestCreator.CreateMatch (null, true);
		HeroNetwork[] heroes = new HeroNetwork[2];
		heroes[0] = TestCreator.CreateHeroCharacter (HeroNames.Names.Korban, 1,1,1, true,null,true,null,null, 5).heroNetwork;
		heroes[1] = TestCreator.CreateHeroCharacter (HeroNames.Names.Mendelae, 2,2,1, true,null,true,null,null, 5).heroNetwork;
		yield return SyncClock.Instance.WaitForRealSeconds (3f);
		match.PausePossesion ();
		MendelaeController mendelae = (MendelaeController)heroes [1].heroCharacter;

		mendelae.SetHaveBall (true);
		mendelae.talentManager.build1BasicOffensive = false;
		mendelae.talentManager.build2BasicOffensive = true;
		mendelae.heroController.Basic ();
		MendelaeSettings settings; {
			settings = (MendelaeSettings)Resources.Load ("Hero/MendelaeSettings", typeof(MendelaeSettings));
			yield return SyncClock.Instance.WaitForRealSeconds (settings.doradusPrisonSettings.duration);
		}
		// No impact handler has been attached yet in this scenario, so this reads activeZurgs as
		// configured on the component.
		if (activeZurgs <= 0)
			IntegrationTest.Fail ("desaparecieron todas las minas?");
		// Every interaction reported by the opponent's new ImpactCheck starts its own coroutine,
		// given the touching GameObject and the Mendelae controller.
		heroes [0].heroCharacter.gameObject.AddComponent<ImpactCheck> ().onInteracted += x => {
			StartCoroutine (CheckBasicOffensiveZurgImpact (x, mendelae));
		};
	}

	/// <summary>
	/// Same setup as the two-zurg case, but without the activeZurgs check before the impact handler
	/// is attached.
	/// </summary>
	IEnumerator TestBasicOffensiveTalent2OneZurg(){
		match = TestCreator.CreateMatch (null, true);
		HeroNetwork[] heroes = new HeroNetwork[2];
		heroes[0] = TestCreator.CreateHeroCharacter (HeroNames.Names.Korban, 1,1,1, true,null,true,null,null, 5).heroNetwork;
		heroes[1] = TestCreator.CreateHeroCharacter (HeroNames.Names.Mendelae, 2,2,1, true,null,true,null,null, 5).heroNetwork;
		yield return SyncClock.Instance.WaitForRealSeconds (3f);
		match.PausePossesion ();
		MendelaeController mendelae = (MendelaeController)heroes [1].heroCharacter;
		mendelae.SetHaveBall (true);
		mendelae.talentManager.build1BasicOffensive = false;
		mendelae.talentManager.build2BasicOffensive = true;
		mendelae.heroController.Basic ();
		MendelaeSettings settings; {
			settings = (MendelaeSettings)Resources.Load ("Hero/MendelaeSettings", typeof(MendelaeSettings));
			yield return SyncClock.Instance.WaitForRealSeconds (settings.doradusPrisonSettings.duration);
		}
		heroes [0].heroCharacter.gameObject.AddComponent<ImpactCheck> ().onInteracted += (GameObject x) => {
			StartCoroutine (CheckBasicOffensiveZurgImpact (x, mendelae));
		};
	}

	/// <summary>
	/// Counts a hit only when the touching object has a ColliderPrediction on itself or a parent.
	/// The decrement comes 0.5 seconds later through WaitForSeconds, which follows Time.timeScale,
	/// unlike the SyncClock waits elsewhere.
	/// </summary>
	IEnumerator CheckBasicOffensiveZurgImpact(GameObject other, MendelaeController mendelae){
		if (other.GetComponentInParent<ColliderPrediction>() != null) {
			yield return new WaitForSeconds (0.5f);
			activeZurgs--;
		}
	}

	/// <summary>
	/// Creates only a Mendelae hero and casts the TestCreator result to MendelaeController. It
	/// fires the plain basic offensive, then waits 0.4 and 0.5 real seconds in turn.
	/// </summary>
	IEnumerator TestBasicOffensiveOnline(){
		match = TestCreator.CreateMatch (null, true);
		mendelaeLocal = (MendelaeController)TestCreator.CreateHeroCharacter (HeroNames.Names.Mendelae, 2,2,1, true,null,true,null,null, 5);
		yield return SyncClock.Instance.WaitForRealSeconds (3f);
		mendelaeLocal.SetHaveBall (true);
		mendelaeLocal.talentManager.build1BasicOffensive = false;
		mendelaeLocal.talentManager.build2BasicOffensive = false;
		mendelaeLocal.heroController.Basic ();
		yield return SyncClock.Instance.WaitForRealSeconds (0.4f);
		yield return SyncClock.Instance.WaitForRealSeconds (0.5f);
	}

}
