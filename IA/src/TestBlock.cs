/*
 * Drives a block test. Start places a Korban network hero at (7,0,0), ties it to the scene Match's
 * ball and activates its controller. FixedUpdate then counts physics steps and calls Block once,
 * on the step whose count equals blockinFrame.
 */
using UnityEngine;

//+testname BlockInNormalOnline
//+testname BlockInCriticOnline
//+testname BlockInEffectOnline
//+testname BlockInNormalSkillOnline

[IntegrationTest.SucceedWithAssertions]
public class TestBlock : MonoBehaviour
{
    public int blockinFrame;
    private HeroNetwork hero;
    private Match match;
    private string testName;
    private int countFrames;

    // Use this for initialization
    void Start ()
    {
        testName = base.name;
        countFrames = 0;

		match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
		hero = TestCreator.CreateHeroNetwork(HeroNames.Names.Korban, match.GetGameSettings(), position: new Vector3(7,0,0), ballController: match.ball);
        hero.heroCharacter.heroController.active = true;

    }
	
	void FixedUpdate ()
	{
	    countFrames++;

	    // countFrames is incremented before this check, so a blockinFrame of 1 blocks on the first
	    // step, and 0 or a negative value never blocks.
	    if (countFrames == blockinFrame)
	    {
	        hero.heroCharacter.heroController.Block();
	    }
	}
}
