/*
 * Builds an offline match with one enemy hero for an integration test: Start loads GameSettings,
 * turns online mode off, initializes the Match singleton with the scene's arena colliders, then
 * initializes the enemy's HeroNetwork and keeps it in heroes for DestroyEverything.
 */
using UnityEngine;
using static IntegrationTest;

[SucceedWithAssertions]
public class TestSmellyBreath : MonoBehaviour {

	public HeroVisual enemy;
	private HeroNetwork[] heroes = new HeroNetwork[1];

	public UnstableBreathController skill;

	void Start () {
		var settings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));
		settings.GameNetworkSettings.onlineMode = false;

		ArenaCollidersInitialize arenaCollidersInitialize = GameObject.FindObjectOfType<ArenaCollidersInitialize> ();

		// Runs before the hero setup below, which is passed Match.Instance.
		Match.Instance.Initialize (settings, arenaCollidersInitialize, null,
			null, null, null, null, null, null, null, null);

		var heroNetwork2 = enemy.GetComponent<HeroNetwork>();
		heroes[0] = heroNetwork2;
		heroNetwork2.Initialize(settings,
			1,
			1,
			1,
			Match.Instance,
			true,
			HeroController.EntityTypes.Human, 
			null, null, null,
			null, null, null, null,
			null, null, null, null);
	}

	void DestroyEverything()
	{
		Object.DestroyObject (heroes[0].gameObject);
	}
}
