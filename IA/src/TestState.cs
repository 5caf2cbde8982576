/*
 * Checks that a control state created on a local hero is mirrored on a remote hero and that both
 * heroes drop it together. FixedUpdate runs a script by physics step: the local state is created
 * on step 0 and given to the remote hero on step 10, and the two are compared on step 100. On step
 * 160 both must have ended before the state is created again, and step 170 mirrors it. On steps
 * 200 and 210 immunity is set locally and then received remotely, and the final check decides pass
 * or fail. createdState is the single StateData shared by each create-and-receive pair.
 */
using UnityEngine;

//+testname StateAccelerateOnline_Local
//+testname StateDrunkOnline_Local
//+testname StateFearOnline_Local
//+testname StateFellOnline_Local
//+testname StateRootOnline_Local
//+testname StateSilenceOnline_Local
//+testname StateSlowOnline_Local
//+testname StateStunOnline_Local
//+testname StateConfusedOnline_Local
//+testname StateEnergyRegModOnline_Local
//+testname StateStaminaRegModOnline_Local
//+testname StateModifierOnline_Local
//+testname StateWeakOnline_Local
//+testname StateAccelerateOnline_Remote
//+testname StateDrunkOnline_Remote
//+testname StateFearOnline_Remote
//+testname StateFellOnline_Remote
//+testname StateRootOnline_Remote

public class TestState : MonoBehaviour
{
    /// <summary>
    /// Chooses the branch in CreateLocalState and the state type looked up in every check.
    /// </summary>
    public StateData.Type stateType;

    private GameSettings gameSettings;
    private Match match;
    private HeroCondition heroLocal;
    private HeroCondition heroRemote;

    private int countFrames;
    /// <summary>
    /// Holds the last StateData made locally. The remote hero receives this same object, and its id
    /// is used to look the state up on both heroes.
    /// </summary>
    private StateData createdState;

    void Awake()
    {
        gameSettings = TestCreator.CreateGameSettings();
        gameSettings.GameNetworkSettings.onlineMode = true;
        match = GameObject.FindGameObjectWithTag("Match").GetComponent<Match>();
        match.CurrentGameState = Match.GameState.Playing;
        // Instantiates the 1vs1 arena colliders from the settings rather than finding them in the
        // scene.
        ArenaCollidersInitialize arenaCollidersInitialize = Instantiate(gameSettings.MatchSettings.arenaColliders1vs1);
        match.Initialize(gameSettings, arenaCollidersInitialize);
        heroLocal = TestCreator.CreateHeroCondition(HeroNames.Names.Korban, gameSettings:gameSettings);
        heroLocal.myTransform.position = new Vector3(-5, 0, 0);
        // The remote copy starts ten units away from the local one along x.
        heroRemote = TestCreator.CreateHeroCondition(HeroNames.Names.Korban, gameSettings:gameSettings, isLocalPlayer:false);
        heroRemote.myTransform.position = new Vector3(5, 0, 0);
        countFrames = 0;
    }

    void FixedUpdate()
    {
        if (countFrames == 0)
        {
            CreateLocalState();
        }

        if (countFrames == 10)
        {
            CreateRemoteState();
        }

        // By step 100, both heroes must still hold matching and active states of the tested type.
        if (countFrames == 100)
        {
            if (!CompareStates(heroLocal.StateManager.GetState(stateType, createdState.id), heroRemote.StateManager.GetState(stateType, createdState.id), "Comprobación intermedia"))
            {
                TestCreator.TestPass();
            }
            if(!heroLocal.StateManager.IsActive(stateType) || !heroRemote.StateManager.IsActive(stateType))
                TestCreator.TestFail("Alguno de los dos estados no está activo en el intermedio");
        }

        // FinalCheck must find the state gone on both heroes, and only then is a new one created
        // for the second round.
        if (countFrames == 160)
        {
            if(FinalCheck())
                CreateLocalState();
            else
                TestCreator.TestFail("Frame 160, fallo porque no se han eliminado los estados correctamente");
        }

        if (countFrames == 170)
        {
            CreateRemoteState();
        }

        if (countFrames == 200)
        {
            ActivateLocalInmunity();
        }

        if (countFrames == 210)
        {
            ActivateRemoteInmunity();
        }

        countFrames++;
    }

    void CreateLocalState()
    {
        // A state type with no case leaves createdState unchanged. On the first call it is still
        // null, so the test fails below. Every case passes 1.5 as its last numeric argument.
        switch (stateType)
        {
            case StateData.Type.Accelerate:
                createdState = heroLocal.StateManager.EnableAccelerate(false, true, 2f, 1.5f, false);
                break;
            case StateData.Type.Drunk:
                createdState = heroLocal.StateManager.EnableDrunk(false, true, 2f, 1.5f, false);
                break;
            case StateData.Type.Fear:
                // Fear uses this test object's own position as its point argument.
                createdState = heroLocal.StateManager.EnableFear(true, true, transform.position, 1.5f, false);
                break;
            case StateData.Type.Felled:
                createdState = heroLocal.StateManager.EnableFelled(true, true, heroLocal.myTransform, 1.5f, false);
                break;
            case StateData.Type.Root:
                createdState = heroLocal.StateManager.EnableRoot(true, true, 1.5f, false);
                break;
            case StateData.Type.Silence:
                createdState = heroLocal.StateManager.EnableSilence(true, true, 1.5f, false);
                break;
            case StateData.Type.Slow:
                createdState = heroLocal.StateManager.EnableSlow(false, true, 2f, 1.5f, false);
                break;
            case StateData.Type.Stun:
                createdState = heroLocal.StateManager.EnableStun(false, true, 1.5f, false);
                break;
            case StateData.Type.Confused:
                createdState = heroLocal.StateManager.EnableConfused(true, true, 1.5f, false);
                break;
            case StateData.Type.EnergyRegMod:
                createdState = heroLocal.StateManager.EnableEnergyRegMod(true, true, 2f, 1.5f, false);
                break;
            case StateData.Type.StaminaRegMod:
                createdState = heroLocal.StateManager.EnableStaminaRegMod(true, true, 2f, 1.5f, false);
                break;
            case StateData.Type.Modified:
                createdState = heroLocal.StateManager.EnableModified(true, true, 2f, 2f, 2f, 2f, 1.5f, false);
                break;
            case StateData.Type.Weak:
                createdState = heroLocal.StateManager.EnableWeak(true, true, 1.5f, false);
                break;
        }

        if (createdState == null)
        {
            TestCreator.TestFail("No se ha creado el estado local correctamente");
            return;
        }

        // localClock is set before sending and localDelay after, both on the object that
        // CreateRemoteState later hands to the remote hero.
        createdState.localClock = Time.time;
        heroLocal.heroNetwork.SendStateEvent(createdState);
        createdState.localDelay = 0.1f;
    }

    /// <summary>
    /// Must run after CreateLocalState, because it reads createdState. It stamps remoteClock,
    /// delivers the state, then requires matching values and both states active.
    /// </summary>
    void CreateRemoteState()
    {
        //Esto está aquí para que salte la comprobación de que coinciden ambos heroes
        createdState.remoteClock = Time.time;
        heroRemote.heroNetwork.ReceiveState(createdState);
        CompareStates(heroLocal.StateManager.GetState(stateType, createdState.id), heroRemote.StateManager.GetState(stateType, createdState.id), "Al inicializar el remoto no coinciden");
        if (!heroLocal.StateManager.IsActive(stateType) || !heroRemote.StateManager.IsActive(stateType))
            TestCreator.TestFail("Alguno de los dos estados no está activo al Inicializar");
    }

    void ActivateLocalInmunity()
    {
        // Immunity is set directly on the local manager. A separate Inmune event then replaces
        // createdState so that the remote hero receives it on step 210.
        heroLocal.StateManager.SetInmune(stateType,true,false);
        createdState = new StateData(stateType,StateData.StateEvent.Inmune);
        createdState.inmunity = true;
        createdState.localClock = Time.time;
        heroLocal.heroNetwork.SendStateEvent(createdState);
        createdState.localDelay = 0.1f;
        // Setting immunity must cancel the active local state immediately.
        if (heroLocal.StateManager.IsActive(stateType))
            TestCreator.TestFail("Después de crear la inmunidad el estado local sigue estando activo");
    }

    void ActivateRemoteInmunity()
    {
        // After the remote hero receives the immunity event, FinalCheck must find no state on
        // either hero.
        createdState.remoteClock = Time.time;
        heroRemote.heroNetwork.ReceiveState(createdState);
        if(FinalCheck())
            TestCreator.TestPass();
        else
            TestCreator.TestFail("La inmunidad no se está aplicando correctamente en local y remoto");
    }

    /// <summary>
    /// Fails the test with the given message and returns false unless id, type and all four
    /// coefficients match exactly and the durations differ by at most 0.0001. For example,
    /// durations of 1.5 and 1.50005 pass.
    /// </summary>
    bool CompareStates(StateData state1, StateData state2, string message)
    {
        if (state1.id != state2.id ||
            state1.coef != state2.coef ||
            state1.coef2 != state2.coef2 ||
            state1.coef3 != state2.coef3 ||
            state1.coef4 != state2.coef4 ||
            Mathf.Abs(state1.duration - state2.duration) > 0.0001f ||
            state1.type != state2.type)
        {
            TestCreator.TestFail(message);
            return false;
        }

        return true;
    }

    bool FinalCheck()
    {
        // Passes only when neither hero has a state with the current id and neither has any active
        // state of this type. Stun, Root and Felled also need both heroes at the same position
        // under Unity's Vector3 equality, which allows only a tiny difference.
        if (heroLocal.StateManager.GetState(stateType, createdState.id) == null &&
            heroRemote.StateManager.GetState(stateType, createdState.id) == null &&
            !heroLocal.StateManager.IsActive(stateType) && !heroRemote.StateManager.IsActive(stateType))
        {
            if (stateType == StateData.Type.Stun || stateType == StateData.Type.Root || stateType == StateData.Type.Felled)
            {
                if (heroRemote.myTransform.position == heroLocal.myTransform.position)
                    return true;
                else
                    return false;
            }
            return true;
        }
        return false;
    }

    void OnDisable()
    {
        DestroyTest(); ;
    }

    void DestroyTest()
    {
        // Removes every object on the Player, PlayerVisual, Ball or BallOnline layers when the
        // component is disabled.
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
