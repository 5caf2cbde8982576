/*
 * Checks that a stun raised on a local hero reaches its remote copy. Awake loads GameSettings with
 * online mode, prediction-ball display and fixed ping values. It then builds a local and a remote
 * ball, one Korban hero for each, and initializes the Match. FixedUpdate runs a script by step
 * count: on step 0 both heroes must hold their ball, on step 10 the local hero is stunned and the
 * state is sent, and on step 20 the same StateData goes to the remote hero. Disabling the
 * component removes all player and ball objects.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

// +testname TestReleaseBallStateOnline

public class TestReleaseBallState : MonoBehaviour
{
    private GameSettings gameSettings;
    private BallController ballLocal;
    private BallController ballRemote;
    private Match match;
    private HeroCharacter heroLocal;
    private HeroCharacter heroRemote;
    private StateData stateData;

    private int countFrames;

    void Awake()
    {
        gameSettings = (GameSettings) Resources.Load("GameSettings", typeof(GameSettings));
        gameSettings.GameNetworkSettings.onlineMode = true; 
        gameSettings.GameNetworkSettings.showPredictionBall = true; 
        gameSettings.SyncClockSettings.PingGoodConnection = 0.1f;
        gameSettings.SyncClockSettings.PingOffset = 0f;
		match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        ballLocal = TestCreator.CreateBallController(gameSettings);
        ballLocal.myTransform.position = new Vector3(-7, 2, 2);
        // Both balls are initialized with the same START_IDBALL, so the local and remote copies
        // carry one ball id.
        ballLocal.Initialize(match, match.manageBall, gameSettings, match.manageBall.START_IDBALL);
        ballLocal.ballVisual.sphereCollider.enabled = true;
		match.CurrentGameState = Match.GameState.Playing;
        ArenaCollidersInitialize arenaCollidersInitialize = FindObjectOfType<ArenaCollidersInitialize>();
        match.Initialize(gameSettings, arenaCollidersInitialize);
        heroLocal = TestCreator.CreateHeroCharacter(HeroNames.Names.Korban, gameSettings: gameSettings, ballController: ballLocal);
        heroLocal.myTransform.position = new Vector3(-7,0,2);

        ballRemote = TestCreator.CreateBallController(gameSettings);
        ballRemote.myTransform.position = new Vector3(-7, 2, 2);
        ballRemote.Initialize(match, match.manageBall, gameSettings, match.manageBall.START_IDBALL);
        ballRemote.ballVisual.sphereCollider.enabled = true;
        // Player number 2 and isLocalPlayer: false make this the remote copy. It stands 4 units from the
        // local hero along z.
        heroRemote = TestCreator.CreateHeroCharacter(HeroNames.Names.Korban, 2, gameSettings: gameSettings, isLocalPlayer: false, ballController: ballRemote);
        heroRemote.myTransform.position = new Vector3(-7, 0, -2);

        countFrames = 0;
    }

    void FixedUpdate()
    {
        if (countFrames == 0)
        {
            // The local hero confirms reception before the checks. A failed check only reports the
            // failure, and the step count keeps running.
            heroLocal.ConfirmHeroReception();
		    if(!heroLocal.HaveBall(true))
			    IntegrationTest.Fail("El Local no tiene la bola, no se puede continuar con el test");
		    if(!heroRemote.HaveBall(true))
			    IntegrationTest.Fail("El Remoto no tiene la bola, no se puede continuar con el test");
        }
        if (countFrames == 10)
        {
            // The stun comes back as StateData, which is sent at once and kept in stateData for
            // step 20.
            stateData = heroLocal.heroCondition.StateManager.EnableStun(false, true, 0, true);
            heroLocal.heroNetwork.SendStateEvent(stateData);

            // localDelay and localClock are set after the send, on the same object that step 20
            // hands to the remote hero.
            stateData.localDelay = 0.1f;
            stateData.localClock = Time.time;
        }

        if (countFrames == 20)
        {
            // remoteClock is taken ten physics steps after localClock, and sourcePosition equals
            // the remote hero's start position.
            stateData.remoteClock = Time.time;
            stateData.sourcePosition = new Vector3(-7, 0, -2);
            heroRemote.heroNetwork.ReceiveState(stateData);
        }


        countFrames++;
    }

    private void OnDisable()
    {
        DestroyTest();
    }

    private void DestroyTest()
    {
        // Destroys every object on the Player, PlayerVisual, Ball or BallOnline layers, so the
        // heroes and balls built in Awake do not remain after the component is disabled.
        GameObject[] gameObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in gameObjects)
        {
            if (go.layer == LayerMask.NameToLayer("Player") || go.layer == LayerMask.NameToLayer("PlayerVisual") || go.layer == LayerMask.NameToLayer("Ball") || 
                go.layer == LayerMask.NameToLayer("BallOnline"))
            {
                DestroyObject(go);
            }
        }
    }
}
