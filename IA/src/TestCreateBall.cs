/*
 * Sets up a single offline ball for wall-collision tests. Awake spawns ballPrefab at (-5,2,0),
 * loads GameSettings with online mode off, and puts the scene Match in Playing. It then
 * initializes the Match with the arena colliders and initializes the ball against the match's ball
 * manager.
 */
using UnityEngine;


//+testname TestReleaseBallWallCollisions + testname TestReleaseThrownWallCollisions

public class TestCreateBall : MonoBehaviour
{
    public GameObject ballPrefab;

    private GameSettings gameSettings;
    private BallController ballController;
    private Match match;

    void Awake()
    {
        GameObject ball = Instantiate(ballPrefab);
        ball.transform.position = new Vector3(-5, 2, 0);
        ballController = ball.GetComponent<BallController>();

        gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));
        // Resources.Load returns the shared loaded asset, so this flag change is seen by any other
        // code that loads the same GameSettings.
        gameSettings.GameNetworkSettings.onlineMode = false;
        match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        match.CurrentGameState = Match.GameState.Playing;
        ArenaCollidersInitialize arenaCollidersInitialize = FindObjectOfType<ArenaCollidersInitialize>();
        match.Initialize(gameSettings, arenaCollidersInitialize);
        ballController.Initialize(match,match.manageBall, gameSettings, match.manageBall.START_IDBALL);
    }

}
