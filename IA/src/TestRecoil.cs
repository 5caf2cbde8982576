/*
 * Integration test that finds the Match by tag, makes goal 2 local, clears team 1's network, puts
 * a created Korban hero into team 2's first slot, then passes once setup finishes.
 */
using UnityEngine;

[IntegrationTest.SucceedWithAssertions]
public class TestRecoil: MonoBehaviour
{
    private HeroNetwork hero;
    private Match match;
    private string testName;

	// Use this for initialization
	void Start ()
    {
        testName = name;
        match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        match.goal2.SetLocalGoal(2);
        match.team1Network = null;
        hero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), 2, 2, 2, true, true, match.ball, new Vector3(10.5f, 0, 3.5f), null, 5);
        match.team2Network[0] = hero;
        IntegrationTest.Pass();
    }
}
