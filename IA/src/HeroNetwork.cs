/*
 * Keeps one hero in step across Photon clients. On the owning client, SendNewMovement fills
 * lastSynchronizeState and OnPhotonSerializeView writes it each serialization tick. On other
 * clients, the same callback reads it, RemoteMovementSync either queues it by arrival time
 * (EncolingPackage) or applies it at once, and FixedUpdate dequeues due entries and steers with
 * Movement. Jumps, dashes, blocks and blessings travel as RPCs stamped with the sender's network
 * time and an expected delay. The receiver runs them at once if the delay has passed; otherwise it
 * queues a countdown in fixed steps that CheckActionDelay consumes. Launches, clearances,
 * receptions, skills, states and modifiers are serialized with WoRTools, and their timing fields
 * are filled on arrival. Initialize must run before any other member, because it creates the
 * queues and the shared state.
 */
using System.Collections.Generic;

using PathologicalGames;
using UnityEngine;
using BehaviorDesigner.Runtime;

using MessageData;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Deriving from Photon.MonoBehaviour supplies the photonView that every Send method uses to issue
/// its RPC.
/// </summary>
public class HeroNetwork : Photon.MonoBehaviour
{

    #region Properties
    //Components
    public HeroController heroPrediction;

    //Networking
    private const float SEND_PING_INTERVAL = 5;
    /// <summary>
    /// Raised by SendLaunch with the unserialized launch data, before the CanSendRPC check, so
    /// subscribers see it even when no RPC goes out.
    /// </summary>
    public event onSendLaunchData OnSendLaunchData;
    /// <summary>
    /// Raised by SendBallReception after the ball's remote values are reset, before the CanSendRPC
    /// check.
    /// </summary>
    public event onSendHeroReception OnSendHeroReception;
    
    /// <summary>
    /// Cached in Initialize and null until then; RestartPrediction checks it for that reason.
    /// </summary>
    public Transform myTransform { get; private set; }

    /// <summary>
    /// Copy of the transform position, refreshed each FixedUpdate once heroMovement exists.
    /// </summary>
    public UnityEngine.Vector3 monitorPosition;

    
    /// <summary>
    /// Reference speed that Movement divides by to scale its distance thresholds. At lastSpeed
    /// equal to this value the thresholds are used unchanged; at twice this value they double.
    /// </summary>
    [UnityEngine.SerializeField] protected float baseSpeedTarget = 8f;
    [UnityEngine.SerializeField] protected float adjustDistance;
    /// <summary>
    /// Base radius inside which the remote hero counts as having reached its synchronized target;
    /// Movement scales it by lastSpeed / baseSpeedTarget.
    /// </summary>
    [UnityEngine.SerializeField] protected float targetReachedDistance;
    /// <summary>
    /// Base radius of the steering zone: outside the reach radius but inside this one, Movement
    /// heads straight at the target at normal speed. Beyond it, speed is boosted.
    /// </summary>
    [UnityEngine.SerializeField] protected float proximityTargetDistance;

    /// <summary>
    /// Copied into the static PhotonNetwork.sendRate in Initialize, so the hero initialized last
    /// sets the value for the whole client.
    /// </summary>
    [UnityEngine.SerializeField] protected int sendRate = 20;
    /// <summary>
    /// Copied into the static PhotonNetwork.sendRateOnSerialize in Initialize; it sets how often
    /// OnPhotonSerializeView is asked to write.
    /// </summary>
    [UnityEngine.SerializeField] protected int serializeRate = 10;

    /// <summary>
    /// Scaled thresholds, recomputed at the start of every Movement call from the speed being
    /// applied.
    /// </summary>
    private float _currentTargetDistance;
    private float _currentProximityTargetDistance;

    /// <summary>
    /// For remote heroes, InitializeRemote adds the concrete controller when this is null. The
    /// local path reads this field directly, so it must already be assigned before Initialize.
    /// </summary>
    public HeroCharacter heroCharacter;
    /// <summary>
    /// Prediction instance cloned from heroPrediction. OnPhotonSerializeView checks whether it is
    /// active before init is set.
    /// </summary>
    private HeroController heroController;

    public HeroVisual heroVisual;
    /// <summary>
    /// Assigned in InitializeRemote when heroCharacter was null. FixedUpdate and Movement return at
    /// once while it is null.
    /// </summary>
    protected HeroMovement heroMovement;
    public HeroCondition heroCondition;
    
    private OnlineTrace onlineTrace = null;
    
    private int playerNumber;
    private int team;

    /// <summary>
    /// Rpc030InitializeRemote reloads this from Resources before calling Initialize, which stores
    /// it again.
    /// </summary>
    public GameSettings _gameSettings = null;
    private ScoreManager _scoreManager = null;
    private SoundManager _soundManager = null;
    private GUIControlller _guiController = null;
    private Match match = null;
    private ChatSystemManager _chatSystemManager = null;
    private ExternalAPISManager _externalAPISManager;
    private TestLauncherController _testLauncherController = null;
    private MetricsController _metricsController = null;
    private ControlSettings _controlSettings = null;

    /// <summary>
    /// Movement flag. It is true once the hero is within reach distance while moving, and from then
    /// on Movement pushes along the last direction without steering. It is cleared whenever a new
    /// state is dequeued or applied directly.
    /// </summary>
    private bool targetReached = false;


    /// <summary>
    /// The one stored set of dash values. Every queued dash count in listDash executes with
    /// whatever values Rpc013Dash saved last.
    /// </summary>
    private float lastDashSpeed = 0;
    private Vector3 lastDashDirection = Vector3.zero;
    private Vector3 lastDashPosition = Vector3.zero;
    
    
    /// <summary>
    /// Shared movement state. On the owner it is the outbound snapshot that SendNewMovement fills
    /// and OnPhotonSerializeView serializes. On other clients it is the state Movement is currently
    /// steering toward.
    /// </summary>
    private SynchronizeData lastSynchronizeState;

    /// <summary>
    /// Incremented once per FixedUpdate and sent with most RPCs. SendLaunch overwrites it with 1, 2
    /// or 3 as the launch type code.
    /// </summary>
    public int step;

    /// <summary>
    /// Gates remote steering in FixedUpdate. It is changed only through SetPredictionActive, which
    /// leaves it untouched while blocked is true.
    /// </summary>
    bool predictionActive = false;
        
    /// <summary>
    /// While true, SetPredictionActive calls are ignored, so predictionActive keeps its current
    /// value.
    /// </summary>
    bool blocked = false;
        
    /// <summary>
    /// Future movement states in ascending moveClock order. EncolingPackage keeps the order by
    /// cutting off any later entries before it appends, and FixedUpdate consumes from index 0.
    /// </summary>
    private List<TimePosition> listTimePosition;
    /// <summary>
    /// A class rather than a struct, so CheckActionDelay can decrement listBlock[0].steps in place
    /// through the list indexer.
    /// </summary>
    private class BlockPositions
    {
        public int steps;
        public Vector2 blockDirection;
        public float finalSpeedMovement;
    }
    /// <summary>
    /// Countdown queues measured in fixed steps. Only the head entry is decremented, so later
    /// entries start counting only after the ones ahead of them have fired.
    /// </summary>
    private List<BlockPositions> listBlock;
    private List<int> listDash;
    private List<int> listGoodBlessing;
    private List<int> listJump;
    /// <summary>
    /// A struct, so a changed copy has to be stored back into the list. moveClock is the local
    /// Time.time at which FixedUpdate applies the entry.
    /// </summary>
    private struct TimePosition
    {
        public float moveClock;
        public Vector3 targetPosition;
        public Vector2 direction;
        public float speed;
        public float speedCoef;
        public Vector3 velocity;
        public int step;

        public bool doLaunch;
        public HeroLaunchData launchData;

        public bool doCleareance;
        
        public bool doHeroReception;
        
        public bool doBasic;
        public bool doUltimate;
    }

    public PathologicalGames.SpawnPool spawnPool;
    
    /// <summary>
    /// Set at the end of Initialize. Before then, OnPhotonSerializeView only proceeds if
    /// heroController exists and is active.
    /// </summary>
    private bool init = false;

    /// <summary>
    /// Selects the initialization path. It also decides whether FixedUpdate steers from network
    /// data (false) or leaves movement to local input (true).
    /// </summary>
    public bool isLocalPlayer = false;
    
    /// <summary>
    /// When true, Rpc029GodBlessing treats its time argument as a ready-made trip time and skips
    /// the net stats.
    /// </summary>
    public bool enableOnlineTrace = false;
    #endregion
    
    public int PlayerNumberEditorHelper;
    public bool IsControlledByIAEditorHelper;

    #region Delegates
    public delegate void onSendHeroReception(HeroReceptionData heroReceptionData);
    public delegate void onSendLaunchData(HeroLaunchData data);
    #endregion
    #region Initialization
    
    /// <summary>
    /// Entry point for both local and remote heroes. It sets the Photon rates, builds fresh state
    /// and queues, stores the service references, and then branches. The queues and
    /// lastSynchronizeState exist only after this call, so RPCs or SendNewMovement arriving earlier
    /// would find null collections.
    /// </summary>
    public void Initialize(GameSettings gameSettings, int playerNumb, int currentTeam, int padIndex, Match matchRef, bool isLocalPlayer = true, HeroController.EntityTypes controllingEntity = HeroController.EntityTypes.Human, BallController ballController = null, GUIControlller guiController = null, SoundManager soundManager = null, ScoreManager scoreManager = null, ExternalAPISManager externalAPISManager = null, ChatSystemManager chatSystemManager = null, MetricsController metricsController = null, TestLauncherController testLauncherController = null, ControlSettings controlSettings = null, InitializeRemoteData initializeRemoteData = null, SkinData skinData = null)
    {
        heroVisual = GetComponent<HeroVisual>();
        
        myTransform = this.transform;
        
        PhotonNetwork.sendRate = sendRate; 
        PhotonNetwork.sendRateOnSerialize = serializeRate;

        // A new instance replaces any earlier one, so values written into lastSynchronizeState
        // before Initialize are lost. Rpc030InitializeRemote therefore sets the initial target
        // afterwards.
        lastSynchronizeState = new SynchronizeData();
            
        // CheckActionDelay tolerates null action lists, but EncolingPackage, SetTargetPosition and
        // RestartPrediction use listTimePosition without a check.
        listTimePosition = new List<TimePosition>();
        listBlock = new List<BlockPositions>();
        listDash = new List<int>();
        listGoodBlessing = new List<int>();
        listJump = new List<int>();
        
        
        _gameSettings = gameSettings;
        _scoreManager = scoreManager;
        _soundManager = soundManager;
        _guiController = guiController;
        this.match = matchRef;
        _chatSystemManager = chatSystemManager;
        _externalAPISManager = externalAPISManager;
        _metricsController = metricsController;
        _testLauncherController = testLauncherController;
        _controlSettings = controlSettings;
        
        playerNumber = playerNumb;
        team = currentTeam;

        this.isLocalPlayer = isLocalPlayer;
        
        // Local heroes get a prediction HeroController; remote heroes get controller components
        // built from the received InitializeRemoteData.
        if (isLocalPlayer)
        {
            InitializeLocal(controllingEntity, ballController, padIndex, skinData);    
        }
        else
        {
            InitializeRemote(initializeRemoteData);
        }
        
        // Set last, so OnPhotonSerializeView does not treat a half-initialized hero as ready.
        init = true;
    }

    /// <summary>
    /// Clones the prediction controller only once. For a human player it disables every
    /// BehaviorTree and the IAController on the clone, so AI logic doesn't drive it. For any other
    /// entity type the pad index is replaced with -1.
    /// </summary>
    private void InitializeLocal(HeroController.EntityTypes controllingEntity, BallController ballController, int padIndex, SkinData skinData)
    {
        if (heroController == null)
        {
            heroController = Instantiate(heroPrediction, myTransform.position, myTransform.rotation);
            if (controllingEntity == HeroController.EntityTypes.Human)
            {
                BehaviorTree[] bTrees = heroController.GetComponents<BehaviorTree>();
                foreach (var t in bTrees)
                {
                    t.enabled = false;
                }
                heroController.GetComponent<IAController>().enabled = false;
            }
            else
            {
                padIndex = -1;
            }
        }
        
        // Order matters: the controller and its character are initialized before heroVisual, which
        // needs the character number and name. Skill visuals come before skill controllers.
        heroController.Initialize(this, _gameSettings, match, _scoreManager, _soundManager, _chatSystemManager, _controlSettings, team, padIndex, controllingEntity);

        heroController.heroCharacter.Initialize(playerNumber, team, this, _gameSettings, match, ballController, _guiController, _soundManager, _scoreManager, _metricsController, _testLauncherController, _externalAPISManager, skinData: skinData);
        heroVisual.Initialize(_gameSettings, match, ballController, _soundManager, isLocalPlayer, heroCharacter.GetCharacterNumber(), heroCharacter.GetCharacterName(), playerNumber, team, padIndex, skinData, heroController.heroCharacter);
        heroVisual.SkillsVisualsInitialization();
        heroCharacter.SkillsControllersInitialization();
        // Local heroes never steer from network data; FixedUpdate also excludes them through
        // isLocalPlayer.
        SetPredictionActive(false);
    }

    /// <summary>
    /// Builds the remote hero on first use. It maps the received character number to one of eight
    /// controller components and adds HeroMovement and HeroCondition alongside it. Later calls only
    /// re-initialize the existing character, using the stored playerNumber and team, which
    /// Initialize has just set.
    /// </summary>
    public void InitializeRemote(InitializeRemoteData initializeRemoteData)
    {
        HeroNames.Names heroNameType = HeroNames.GetHeroByIndex(initializeRemoteData.CharacterNumber);

        if (heroCharacter == null)
        {
            switch (heroNameType)
            {
                case HeroNames.Names.Korban:
                    heroCharacter = gameObject.AddComponent<KorbanController>();
                    break;
                case HeroNames.Names.Ryunosuke:
                    heroCharacter = gameObject.AddComponent<RyunosukeController>();
                    break;
                case HeroNames.Names.Mendelae:
                    heroCharacter = gameObject.AddComponent<MendelaeController>();
                    break;
                case HeroNames.Names.Pryckon:
                    heroCharacter = gameObject.AddComponent<PryckonController>();
                    break;
                case HeroNames.Names.Ylwa:
                    heroCharacter = gameObject.AddComponent<YlwaController>();
                    break;
                case HeroNames.Names.Zythrall:
                    heroCharacter = gameObject.AddComponent<ZythrallController>();
                    break;
                case HeroNames.Names.Darcey:
                    heroCharacter = gameObject.AddComponent<DarceyController>();
                    break;
                case HeroNames.Names.Sakara:
                    heroCharacter = gameObject.AddComponent<SakaraController>();
                    break;
            }

            heroMovement = gameObject.AddComponent<HeroMovement>();
            heroCondition = gameObject.AddComponent<HeroCondition>();
            heroCharacter.Initialize(initializeRemoteData.PlayerNumber, initializeRemoteData.Team, this, _gameSettings, match, null, _guiController, _soundManager, _scoreManager, _metricsController, _testLauncherController, _externalAPISManager, remoteData: initializeRemoteData);
        }
        else
        {   
            heroCharacter.Initialize(playerNumber, team, this, _gameSettings, match, null, _guiController, _soundManager, _scoreManager, _metricsController, _testLauncherController, _externalAPISManager, remoteData : initializeRemoteData);
        }
        
        // Disabled so Unity stops calling the controller's own update callbacks; the remote hero
        // is driven from this component's FixedUpdate and RPC handlers.
        heroCharacter.enabled = false;
        // Remote visuals get no ball and a pad index of -1.
        heroVisual.Initialize(_gameSettings, match, null, _soundManager, isLocalPlayer, heroCharacter.GetCharacterNumber(), heroCharacter.GetCharacterName(), playerNumber, team, -1, initializeRemoteData.SkinData, heroCharacter);
        heroVisual.SkillsVisualsInitialization();
        heroCharacter.SkillsControllersInitialization();
        // Turns on network-driven steering, unless blocked is set.
        SetPredictionActive(true);
    }

    #endregion

    /// <summary>
    /// Per physics step: advances step and, for a remote hero that may move, applies at most one
    /// due queued state before steering toward lastSynchronizeState. It also advances remote dashes
    /// and ticks the action countdowns for every hero, local ones included.
    /// </summary>
    void FixedUpdate()
    {
        if (heroMovement == null)
        {
            return;
        }
            
        monitorPosition = myTransform.position;

        step++;      

        if (!isLocalPlayer && predictionActive && !heroMovement.IsMoveBlocked())
        {
            if (listTimePosition.Count > 0)
            {
                // An entry counts as due when its time has passed or is within half a fixed step.
                // With a fixed step of 0.02 and moveClock 10.000, Time.time 9.995 differs by 0.005
                // ≤ 0.01, so the entry is applied one step early rather than almost a full step
                // late.
                if (Time.time > listTimePosition[0].moveClock || Mathf.Abs(Time.time - listTimePosition[0].moveClock) <= Time.fixedDeltaTime / 2)
                {
                    lastSynchronizeState.targetPosition = listTimePosition[0].targetPosition;
                    lastSynchronizeState.direction = listTimePosition[0].direction;
                    lastSynchronizeState.speed = listTimePosition[0].speed;
                    lastSynchronizeState.speedCoef = listTimePosition[0].speedCoef;
                    lastSynchronizeState.velocity = listTimePosition[0].velocity;

                    targetReached = false;

                    listTimePosition.RemoveAt(0);
                }
            }

            
            // Runs even when nothing was dequeued, so the hero keeps converging on, or moving
            // along, the last applied state between packets.
            Vector3 targetPos = lastSynchronizeState.targetPosition;
            Vector3 lastDir = lastSynchronizeState.direction;
            float lastSpeed = lastSynchronizeState.speed;
            float lastSpeedCoef = lastSynchronizeState.speedCoef;
            Vector3 velocity = lastSynchronizeState.velocity;

            Movement(targetPos, lastDir, lastSpeed, lastSpeedCoef, velocity);
            
        }

        // Dash motion continues regardless of predictionActive, which ExecuteDash turns off.
        if (!isLocalPlayer && heroMovement.IsDashing())
        {
            heroMovement.Dashing();
        }

        // Runs for local heroes too, so delays added through SetJumpDelay and SetGodBlessingDelay
        // count down on the owner's client as well.
        CheckActionDelay();
    }
    
    /// <summary>
    /// Steers the remote hero toward targetPos in one of three zones. Near the target it snaps or
    /// locks on, in the middle band it aims straight at the target, and farther out it also raises
    /// the speed. The zone radii scale with speed. Example: targetReachedDistance 0.5 and
    /// baseSpeedTarget 8 at lastSpeed 16 give a reach radius of 1.0.
    /// </summary>
    public void Movement(Vector3 targetPos, Vector2 lastDir, float lastSpeed, float lastSpeedCoef, Vector3 velocity)
    {
        if (heroMovement == null)
        {
            return;
        }
        _currentTargetDistance = targetReachedDistance * lastSpeed / baseSpeedTarget;
        _currentProximityTargetDistance = proximityTargetDistance * lastSpeed / baseSpeedTarget;
        
        // Ajust velocity, conmpensate for delay
        Vector3 tempVelocity = heroCharacter.myRigidBody.velocity;
        // Only the horizontal components come from the network. Keeping the rigidbody's own y
        // velocity stops each step from overwriting falls and jumps.
        velocity.y = tempVelocity.y;

        // Once reached, no distance test is made: the hero keeps moving along the last direction
        // until a new state clears targetReached.
        if (targetReached)
        {
            heroMovement.NewMovement(ref lastDir, team, lastSpeed);
            heroVisual.Effects(lastDir, lastSpeed, lastSpeedCoef);
            heroCharacter.myRigidBody.velocity = velocity;
        }
        else
        {
            // Distance is taken against the hero's position flattened to y = 0, since
            // SetTargetPosition zeroes y on the sender.
            float distanceTarget = Vector3.Distance(targetPos, new Vector3 (myTransform.position.x, 0, myTransform.position.z));

            if (distanceTarget < _currentTargetDistance) //targetReachedDistance
            { 
                // Zero direction means the sender stopped. The hero snaps onto the target on the
                // XZ plane (unless receding), and Effects gets speed 0 so the idle visuals play.
                // targetReached stays false, so this repeats every step.
                if (lastDir == Vector2.zero) //If there is no direction to move, just set position
                {
                    if (!heroMovement.IsReceding())
                    {
                        myTransform.position = new Vector3(targetPos.x, myTransform.position.y, targetPos.z);
                    }

                    heroMovement.NewMovement(ref lastDir, team, lastSpeed);
                    heroVisual.Effects(lastDir, 0, lastSpeedCoef);
                    heroCharacter.myRigidBody.velocity = velocity;
                }
                else
                {
                    // Moving and close enough: lock on and continue along the sent direction from
                    // the next step on.
                    targetReached = true;
                    heroMovement.NewMovement(ref lastDir, team, lastSpeed);
                    heroVisual.Effects(lastDir, lastSpeed, lastSpeedCoef);
                    heroCharacter.myRigidBody.velocity = velocity;
                }
            }
            else if (distanceTarget < _currentProximityTargetDistance)
            {
                // Middle band: the sent direction is replaced with one pointing straight at the
                // target, and the speed stays unchanged.
                Vector3 auxVec = targetPos;
                Vector3 newDirection = (auxVec - new Vector3 (myTransform.position.x, 0, myTransform.position.z)).normalized;
                lastDir = new Vector2(newDirection.x, newDirection.z);
                heroMovement.NewMovement(ref lastDir, team, lastSpeed);
                heroVisual.Effects(new Vector2(newDirection.x, newDirection.z), lastSpeed, lastSpeedCoef);
                heroCharacter.myRigidBody.velocity = velocity;
            }
            else
            {
                Vector3 newDirection = (targetPos - new Vector3 (myTransform.position.x, 0, myTransform.position.z)).normalized;
                // Far band: speed grows with distance as lastSpeed × (1 + distance). For example,
                // speed 8 at distance 0.5 becomes 12, which pulls a lagging hero back quickly.
                lastSpeed += lastSpeed * distanceTarget;
                lastDir = new Vector2(newDirection.x, newDirection.z);
                heroMovement.NewMovement(ref lastDir, team, lastSpeed);
                heroVisual.Effects(new Vector2(newDirection.x, newDirection.z), lastSpeed, lastSpeedCoef);
                heroCharacter.myRigidBody.velocity = velocity;
            }
        }
    }
    
    #region Network Debugging

    /// <summary>
    /// Forwards RPC timing to the GUI only when showNetStats is on and a GUI controller exists. It
    /// reports this hero's playerNumber.
    /// </summary>
    private void SetRPCStats(NetStats.RPCNetStatsType type, int player, float tripTime, float delayExpected)
    {
        if(!_gameSettings.GameNetworkSettings.showNetStats) return;
        
        if (_guiController != null)
        {
            _guiController.SetRPCNetStats(type, playerNumber, delayExpected, tripTime);
        }
    }
    
    
    /// <summary>
    /// Like SetRPCStats, but for latency values, and it forwards the player argument it is given.
    /// </summary>
    private void SetLatencyStats(NetStats.LatencyNetStatsType type, int player, float latency)
    {
        if(!_gameSettings.GameNetworkSettings.showNetStats) return;
        
        if (_guiController != null)
        {
            _guiController.SetLatencyNetStats(type, player, latency);
        }
    }
    #endregion
    #region RemotePlayer
    /// <summary>
    /// Decides what to do with one received movement state, comparing its trip time with the delay
    /// the sender asked for. On-time packets are queued for later. Late packets are applied at once
    /// or dropped, depending on whether the hero has reached its target and on the queue.
    /// </summary>
    public void RemoteMovementSync(SynchronizeData newSynchroData, float tripTime)
    {
        if (targetReached)
        {
            // Already locked on and the packet is late but still points the same way, so applying
            // it would change nothing worth a correction.
            if (tripTime > newSynchroData.delay && lastSynchronizeState.direction == newSynchroData.direction)
            {
                return;
            }
            
            // Arrived before its intended apply time. Example: delay 0.1 and trip 0.06 queue it
            // for 0.04 s from now.
            if (tripTime <= newSynchroData.delay)
            {   
                EncolingPackage(newSynchroData, tripTime);
                return;
            }
            else
            {
                lastSynchronizeState.targetPosition = newSynchroData.targetPosition;
                // The Vector2 cast keeps x and y and zeroes z, matching how SendNewMovement stores
                // a Vector2 direction.
                lastSynchronizeState.direction = (Vector2)newSynchroData.direction;
                lastSynchronizeState.speed = newSynchroData.speed;
                lastSynchronizeState.speedCoef = newSynchroData.speedCoef;
                lastSynchronizeState.velocity = newSynchroData.velocity;
                targetReached = false;
            }
        }
        else
        {
            // While still converging, a late packet's data is discarded. If nothing else is
            // queued, the hero locks on and keeps going in the current direction.
            if (tripTime <= newSynchroData.delay)
            {   
                EncolingPackage(newSynchroData, tripTime);
                return;
            }
            else if (listTimePosition.Count == 0)
            {
                targetReached = true;
            }
        }
    }

    /// <summary>
    /// Ticks each action queue once per call. A head entry with count n fires on the (n+1)-th call:
    /// it is decremented to 0 and then executed. Because only heads count, queued entries add up.
    /// Jumps queued as [3, 3] fire on calls 4 and 8.
    /// </summary>
    private void CheckActionDelay()
    {
        if(listJump != null && listJump.Count > 0)
        {
            if (listJump[0] <= 0)
            {
                ExecuteJump();
                
                listJump.RemoveAt(0);
            }
            else
            {
                listJump[0] = listJump[0] - 1;
            }
        }

        if(listDash != null && listDash.Count > 0)
        {
            if (listDash[0] <= 0)
            {
                ExecuteDash(lastDashSpeed, lastDashDirection, lastDashPosition);
                
                listDash.RemoveAt(0);
            }
            else
            {
                listDash[0] = listDash[0] - 1;
            }
        }

        if(listBlock != null && listBlock.Count > 0)
        {
            if (listBlock[0].steps <= 0)
            {
                // Reads the head's fields before RemoveAt; the order matters because removing
                // first would shift the next block into index 0.
                ExecuteBlock(listBlock[0].blockDirection, listBlock[0].finalSpeedMovement);

                listBlock.RemoveAt(0);
            }
            else
            {
                listBlock[0].steps = (listBlock[0].steps - 1);
            }
        }

        if (listGoodBlessing != null && listGoodBlessing.Count > 0)
        {
            if (listGoodBlessing[0] <= 0)
            {
                heroVisual.GodBlessingEffect();
                
                listGoodBlessing.RemoveAt(0);
            }
            else
            {
                listGoodBlessing[0] = listGoodBlessing[0] - 1;
            }
        }
    }
    
    private void ExecuteBlock(Vector2 blockDirection, float finalSpeedMovement)
    {
        heroMovement.Block(blockDirection, finalSpeedMovement);

        heroVisual.BlockEffect(blockDirection);
    }

    private void ExecuteJump()
    {
        heroMovement.Jump();
        heroVisual.JumpEffect();
    }

    /// <summary>
    /// Places the hero at the sender's dash start before dashing, so both clients dash from the
    /// same point. Prediction is switched off so queued steering doesn't fight the dash;
    /// SetPredictionActive(true) callers such as FinishLaunch and RestartPrediction turn it back
    /// on.
    /// </summary>
    private void ExecuteDash(float dashSpeed, Vector3 dashDirection, Vector3 dashPosition)
    {
        myTransform.position = dashPosition;
        
        heroCharacter.finalDashSpeed = dashSpeed;
        heroMovement.Dash(dashSpeed, dashDirection);

        SetPredictionActive(false);
        
        heroVisual.DashEffect();
    }
    #endregion
    #region NetworkBridge

    #region Set Heroes
    /// <summary>
    /// Every RPC sender here follows the same pattern: it sends only if CanSendRPC allows, then
    /// calls SendOutgoingCommands to flush at once instead of waiting for Photon's next send tick.
    /// </summary>
    public void SendSetHero(int currentPlayer)
    {
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc021SetHero", PhotonTargets.Others, currentPlayer);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Runs on every other client. It registers this hero for currentPlayer, and when the match
    /// reports everyone ready, that client sends the final signal.
    /// </summary>
    [PunRPC]
    protected void Rpc021SetHero(int currentPlayer)
    {   
        match.AssignMatchHero(currentPlayer, this);
        if (match.CheckAllReady())
        {
            GameNetworkManager.Instance.SendFinalSignal();
        }
    }
    #endregion
    
    #region Initialize Remote
    
    /// <summary>
    /// The payload is serialized before the CanSendRPC check, so the cost is paid even when nothing
    /// is sent.
    /// </summary>
    public void SendInitializeRemote(InitializeRemoteData initializeRemoteData)
    {
        byte[] compressedInitializeData = WoRTools.Serialize(initializeRemoteData.GetInternal());
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc030InitializeRemote", PhotonTargets.Others, compressedInitializeData);
            PhotonNetwork.SendOutgoingCommands();
        }
    }   
    
    /// <summary>
    /// Creates the remote copy of a hero on the receiving clients. GameSettings is loaded from
    /// Resources because the copy has not been given one, and services come from their singletons.
    /// Metrics are passed only offline or on the master client. isLocalPlayer is false, so the pad
    /// index 0 passed here is not used by the remote path.
    /// </summary>
    [PunRPC]
    public void Rpc030InitializeRemote(byte[] compressedInitializeData)
    {
        InitializeRemoteData initializeRemoteData = new InitializeRemoteData(WoRTools.Deserialize<MessageData.InitializeRemoteData>(compressedInitializeData));
        _gameSettings = (GameSettings)Resources.Load("GameSettings", typeof(GameSettings));
        MetricsController metricsController = null;

        if (!_gameSettings.GameNetworkSettings.onlineMode || _gameSettings.GameNetworkSettings.IsMasterClient())
        {
            metricsController = MetricsController.Instance;
        }

        Initialize(
            _gameSettings, 
            initializeRemoteData.PlayerNumber, 
            initializeRemoteData.Team, 
            0, 
            Match.Instance, 
            false, 
            HeroController.EntityTypes.Human, 
            Match.Instance.ball, 
            GUIControlller.Instance,
            SoundManager.Instance,
            ScoreManager.Instance,
            ExternalAPISManager.Instance,
            ChatSystemManager.Instance,
            metricsController: metricsController,
            testLauncherController: TestLauncherController.Instance,
            controlSettings: ControlSettings.Instance, 
            initializeRemoteData: initializeRemoteData);

        // Must follow Initialize, which replaced lastSynchronizeState. Without it the first
        // FixedUpdate would steer toward the default zero target instead of the spawn position.
        lastSynchronizeState.targetPosition = initializeRemoteData.InitialPos;
        // heroCondition exists here because InitializeRemote added it.
        heroCondition.normalLaunchDistance = initializeRemoteData.NormalDistance;
        heroCondition.criticLaunchDistance = initializeRemoteData.CriticDistance;
        heroCondition.parabolicLaunchDistance = initializeRemoteData.ParabolicDistance;
    }
    
    #endregion
    #region Movement
    /// <summary>
    /// Owner-only: stages the next outbound snapshot, which OnPhotonSerializeView sends on its next
    /// write. delay arrives in fixed steps and is stored in seconds, so 5 steps at 0.02 become 0.1
    /// s.
    /// </summary>
    public void SendNewMovement(Vector3 finalPos, Vector2 direction, int delay, float realDelay, float speed, float speedCoef, UnityEngine.Vector3 velocity, float currentStamina, float currentEnergy)
    {
        if (isLocalPlayer)
        {
            lastSynchronizeState.delay = delay * Time.fixedDeltaTime;
            lastSynchronizeState.realDelay = realDelay;
            // Also clears listTimePosition and zeroes y, so the sent target lies on the ground
            // plane that Movement compares against.
            SetTargetPosition(finalPos);
            lastSynchronizeState.direction = (Vector3) direction;
            lastSynchronizeState.speed = speed;
            lastSynchronizeState.speedCoef = speedCoef;
            lastSynchronizeState.velocity = velocity;
            lastSynchronizeState.currentStamina = currentStamina;
            lastSynchronizeState.currentEnergy = currentEnergy;
            
            SetLatencyStats(NetStats.LatencyNetStatsType.LocalLatency, playerNumber, realDelay);
            SetLatencyStats(NetStats.LatencyNetStatsType.ApplyLatency, playerNumber, lastSynchronizeState.delay);
        }
    }

    /// <summary>
    /// Photon serialization callback. The writer stamps the snapshot with step and the shared
    /// network time. The reader derives the trip time from the same clock, applies stamina and
    /// energy at once, records ping and stats, and hands movement to RemoteMovementSync.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (!init && (heroController == null || !heroController.active))
        {
            return;
        }
		
        if (stream.isWriting)
        {   
            lastSynchronizeState.step = step;
            lastSynchronizeState.time = PhotonNetwork.timeFloat;

            byte[] synchronizeData = WoRTools.Serialize(lastSynchronizeState.GetInternal());
            stream.SendNext(synchronizeData);

        }
        else
        {
            SynchronizeData newSynchroData = new SynchronizeData(WoRTools.Deserialize<MessageData.SynchronizeData>((byte[])stream.ReceiveNext()));
            // Both ends use PhotonNetwork.timeFloat, so the difference is the one-way time in
            // seconds, not a round trip.
            float tripTime = PhotonNetwork.timeFloat - newSynchroData.time;
            heroCharacter.SetCurrentStamina(newSynchroData.currentStamina);
            heroCharacter.SetCurrentEnergy(newSynchroData.currentEnergy);
            
            SyncClock.Instance.SetRemotePlayerPing(playerNumber, newSynchroData.realDelay);
                
            SetLatencyStats(NetStats.LatencyNetStatsType.LocalLatency, playerNumber, newSynchroData.realDelay);
            SetLatencyStats(NetStats.LatencyNetStatsType.ApplyLatency, playerNumber, newSynchroData.delay);
            SetRPCStats(NetStats.RPCNetStatsType.Synchro, playerNumber, tripTime, newSynchroData.delay);
            
            RemoteMovementSync(newSynchroData, tripTime);
        }
    }

    /// <summary>
    /// Converts a network state into a local-time queue entry. moveClock = now + delay − tripTime;
    /// with Time.time 20.0, delay 0.1 and trip 0.03 it is 20.07. Entries scheduled later than the
    /// new one are removed first: the newer state supersedes them and the queue stays in ascending
    /// order. Entries at the same time are kept because the test is strict.
    /// </summary>
    protected void EncolingPackage(SynchronizeData newSyncroData, float tripTime)
    {
        TimePosition tempTimePosition = new TimePosition();

        tempTimePosition.moveClock = Time.time + newSyncroData.delay - tripTime;
        tempTimePosition.targetPosition = newSyncroData.targetPosition;
        tempTimePosition.direction = (Vector2)newSyncroData.direction;
        tempTimePosition.speed = newSyncroData.speed;
        tempTimePosition.speedCoef = newSyncroData.speedCoef;
        tempTimePosition.velocity = newSyncroData.velocity;
        tempTimePosition.step = newSyncroData.step;
        
        if (listTimePosition.Count > 0)
        {
            // Search if I have another package after this one, and destroy it
            int auxIndex = listTimePosition.FindIndex(x => x.moveClock > tempTimePosition.moveClock);
            
            if (auxIndex > -1)
            {
                listTimePosition.RemoveRange(auxIndex, listTimePosition.Count - auxIndex);
            }
        }
        
        listTimePosition.Add(tempTimePosition);
    }

    /// <summary>
    /// Any queued remote states are discarded along with setting the new target.
    /// </summary>
    public void SetTargetPosition(Vector3 position)
    {
        listTimePosition.Clear();
        position.y = 0;
        lastSynchronizeState.targetPosition = position;
    }

    #endregion
    #region Jump

    /// <summary>
    /// Sends the current step, the network send time, the expected delay and the new stamina to
    /// other clients.
    /// </summary>
    public void SendJump(float delay, float newStamina)
    {
        float clockOrTripTime = PhotonNetwork.timeFloat;
        float delayExpected = delay;

        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc031Jump", PhotonTargets.Others, step, clockOrTripTime, delayExpected, newStamina);
            PhotonNetwork.SendOutgoingCommands();
        }
    }
    
    /// <summary>
    /// Converts the time left until the intended moment into whole fixed steps, rounding up. With
    /// delayExpected 0.1, trip 0.035 and a 0.02 step, 0.065 / 0.02 = 3.25 gives 4 steps. If the
    /// delay has already passed, the jump runs at once.
    /// </summary>
    [PunRPC]
    public void Rpc031Jump(int readStep, float clockOrTripTime, float delayExpected, float newStamina)
    {
        float finalTripTime = 0;
        float _clock = PhotonNetwork.timeFloat;
        finalTripTime = _clock - clockOrTripTime;
        
        SetRPCStats(NetStats.RPCNetStatsType.Action, playerNumber, finalTripTime, delayExpected);
        
        if (finalTripTime < delayExpected)
        {
            listJump.Add(Mathf.CeilToInt((delayExpected - finalTripTime) / Time.fixedDeltaTime));
        }
        else
        {
            ExecuteJump();
        }
    }

    /// <summary>
    /// Queues a jump already measured in fixed steps, without any network timing.
    /// </summary>
    public void SetJumpDelay(int delay)
    {
        listJump.Add(delay);
    }

    #endregion
    #region Dash

    /// <summary>
    /// Sends the dash speed, direction and start position along with the same timing fields as
    /// SendJump.
    /// </summary>
    public void SendDash(float delay, float speed, Vector3 direction, Vector3 position)
    {
        float clockOrTripTime = PhotonNetwork.timeFloat;
        float delayExpected = delay;

        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc013Dash", PhotonTargets.Others, step, clockOrTripTime, delayExpected, speed, direction, position);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Same timing rule as Rpc031Jump. When the dash is delayed, its values go into the single
    /// lastDash fields because listDash stores only counts.
    /// </summary>
    [PunRPC]
    public void Rpc013Dash(int readStep, float clockOrTripTime, float delayExpected, float dashSpeed, Vector3 dashDirection, Vector3 dashPosition)
    {
        float finalTripTime = 0;
        float _clock = PhotonNetwork.timeFloat;
        
        finalTripTime = _clock - clockOrTripTime;
        
        SetRPCStats(NetStats.RPCNetStatsType.Action, playerNumber, finalTripTime, delayExpected);  
        
        if (finalTripTime < delayExpected)
        {
            // Saving variables to execute dash later
            lastDashSpeed = dashSpeed;
            lastDashDirection = dashDirection;
            lastDashPosition = dashPosition;
            
            listDash.Add(Mathf.CeilToInt((delayExpected - finalTripTime) / Time.fixedDeltaTime));
        }
        else
        {
            ExecuteDash(dashSpeed, dashDirection, dashPosition);
        }
    }
    #endregion
    #region GoodBlessing

    /// <summary>
    /// Unlike jumps and dashes, no step is sent.
    /// </summary>
    public void SendGodBlessing(float delayExpected)
    {
        float clockOrTripTime = PhotonNetwork.timeFloat;
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc029GodBlessing", PhotonTargets.Others, clockOrTripTime, delayExpected);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Only the blessing effect is delayed. heroCharacter.GodBlessing runs on every receipt,
    /// whether the effect is queued or shown at once.
    /// </summary>
    [PunRPC]
    public void Rpc029GodBlessing(float clockOrTripTime, float delayExpected)
    {       
        float finalTripTime = 0;
        float _clock = PhotonNetwork.timeFloat;

        if (enableOnlineTrace)
        {
            finalTripTime = clockOrTripTime;
        }
        else
        {
            finalTripTime = _clock - clockOrTripTime;
            
            SetRPCStats(NetStats.RPCNetStatsType.Action, playerNumber, finalTripTime, delayExpected);
        }
        
        
        if (finalTripTime < delayExpected)
        {
            listGoodBlessing.Add(Mathf.CeilToInt((delayExpected - finalTripTime) / Time.fixedDeltaTime));
        }
        else
        {
            heroVisual.GodBlessingEffect();
        }
        
        heroCharacter.GodBlessing();
    }
    
    /// <summary>
    /// Queues the blessing effect directly in fixed steps.
    /// </summary>
    public void SetGodBlessingDelay(int delay)
    {
        listGoodBlessing.Add(delay);
    }
    #endregion
    #region Block
    /// <summary>
    /// The argument order (step, direction, clock, speed, delay) differs from the other action RPCs
    /// and must match Rpc009Block's parameters.
    /// </summary>
    public void SendBlock(Vector2 blockDirection, float finalSpeedMovement, float delay)
    {
        float clockOrTripTime = PhotonNetwork.timeFloat;
        float delayExpected = delay;
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc009Block", PhotonTargets.Others, step, blockDirection, clockOrTripTime, finalSpeedMovement, delayExpected);
            PhotonNetwork.SendOutgoingCommands();
        }
    }
    
    /// <summary>
    /// Same rounding-up delay rule as Rpc031Jump, but the direction and speed travel inside the
    /// queued BlockPositions entry, so each block keeps its own values.
    /// </summary>
    [PunRPC]
    public void Rpc009Block(int readStep, Vector2 direction, float clockOrTripTime, float finalSpeedMovement, float delayExpected)
    {
        float tripTime = 0;
        float _clock = PhotonNetwork.timeFloat;
        
        tripTime = _clock - clockOrTripTime;
        
        SetRPCStats(NetStats.RPCNetStatsType.Action, playerNumber, tripTime, delayExpected);
        if (tripTime < delayExpected)
        {
            BlockPositions blockPosition = new BlockPositions();
            blockPosition.blockDirection = direction;
            blockPosition.steps = Mathf.CeilToInt((delayExpected - tripTime) / Time.fixedDeltaTime);
            blockPosition.finalSpeedMovement = finalSpeedMovement;
            listBlock.Add(blockPosition);
        }
        else
        {
            ExecuteBlock(direction, finalSpeedMovement);
        }
    }
    #endregion
    #region Launch
    
    /// <summary>
    /// Online, the clearance is sent AllViaServer, so the sender also receives it through the
    /// server and handles it on the same path as everyone else. Offline, it is stamped with
    /// Time.time and handled directly.
    /// </summary>
    public void SendClearance(ClearanceData clearanceData)
    {
        if (_gameSettings.isOnline)
        {
            clearanceData.localClock = PhotonNetwork.timeFloat;
            
            if (_gameSettings.GameNetworkSettings.CanSendRPC())
            {
                byte[] byteClearanceData = WoRTools.Serialize(clearanceData.GetInternal());
                photonView.RPC("Rpc012Clearance", PhotonTargets.AllViaServer, byteClearanceData);
                PhotonNetwork.SendOutgoingCommands();
            }
        }
        else
        {
            clearanceData.localClock = Time.time;
            ReceiveClearance(clearanceData);
        }
    }

    [PunRPC]
    public void Rpc012Clearance(byte[] byteClearanceData)
    {
        ClearanceData clearanceData = new ClearanceData(WoRTools.Deserialize<MessageData.ClearanceData>(byteClearanceData));

        // The trip time is measured with the same clock that stamped localClock, the network clock
        // online and Time.time offline.
        clearanceData.tripTime = (_gameSettings.isOnline ? PhotonNetwork.timeFloat : Time.time) - clearanceData.localClock;

        ReceiveClearance(clearanceData);
    }

    /// <summary>
    /// Applies a clearance on every client. It updates the score, tags ownership, converts the trip
    /// time into frame delays for the ball, and starts the ball's clearance coroutine. A local
    /// parabolic launch compensates only for the trip. A remote one adds the gap between this
    /// client's delay and the sender's, each in frames: for example 3 trip frames + (5 − 4) gives
    /// 4.
    /// </summary>
    public void ReceiveClearance(ClearanceData clearanceData)
    {
        BallController ballController = match.ball;
        
        if (_scoreManager != null)
        {
            _scoreManager.SetBallParam((ballController.myRigidbody.velocity.magnitude), ballController.GetDamage());
            _scoreManager.StopBall(clearanceData.playerNumber, clearanceData.team, myTransform.position.x);
        }
        
        clearanceData.isLocal = clearanceData.playerNumber == heroCharacter.GetPlayerNumber() && isLocalPlayer;
        
        ballController.SetLastLaunchPlayerAndTeam(clearanceData.playerNumber, clearanceData.team, false);

        SetRPCStats(NetStats.RPCNetStatsType.Launch, clearanceData.playerNumber, clearanceData.tripTime, clearanceData.parabolicLaunchData.localDelay);
 
        ballController.ballControllerParameters.tripDelayFrames = SyncClock.DelayToFrames(clearanceData.tripTime);

        if (clearanceData.parabolicLaunchData.isLocal)
        {
            clearanceData.parabolicLaunchData.confirmationCompensation = SyncClock.DelayToFrames(clearanceData.tripTime);
        }
        else
        {
            clearanceData.parabolicLaunchData.remoteDelay = SyncClock.Instance.GetDelayTime();
            clearanceData.parabolicLaunchData.applyDelay = clearanceData.parabolicLaunchData.remoteDelay;

            // The sender's local delay in whole fixed steps, rounded up.
            ballController.ballControllerParameters.otherLaunchApplyDelay = Mathf.CeilToInt(clearanceData.parabolicLaunchData.localDelay / Time.fixedDeltaTime);
	            
            clearanceData.parabolicLaunchData.confirmationCompensation = SyncClock.DelayToFrames(clearanceData.tripTime) + (SyncClock.DelayToFrames(clearanceData.parabolicLaunchData.applyDelay) - ballController.ballControllerParameters.otherLaunchApplyDelay);//Reciprocal for bounce apply delay
        }
            
        // The animation is shortened by the time already spent in transit. delayCompensation goes
        // negative when the message arrived before the sender's delay ran out.
        clearanceData.parabolicLaunchData.baseAnimationTime -= clearanceData.tripTime;
        clearanceData.parabolicLaunchData.delayCompensation = clearanceData.tripTime - clearanceData.parabolicLaunchData.localDelay;
        
        heroCharacter.SetClearanceTime();
        
        StartCoroutine(ballController.BlockClearance(clearanceData.CloneSerialized()));
    }

    /// <summary>
    /// Stamps the send time, resets the ball's remote values on this client, notifies subscribers
    /// and then sends the reception to other clients.
    /// </summary>
    public void SendBallReception(HeroReceptionData heroReceptionData)
    {
        heroReceptionData.localClock = PhotonNetwork.timeFloat;
        
        float launchApplyDelay = heroReceptionData.launchApplyFrameDelay * Time.fixedDeltaTime;
        BallController ballController = match.ball;
        ballController.SetRemoteValues (0, 0, false);
        if (OnSendHeroReception != null)
        {
            OnSendHeroReception(heroReceptionData);
        }
        
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            byte[] byteHeroReceptionData = WoRTools.Serialize(heroReceptionData.GetInternal());
            photonView.RPC("Rpc024SendBallReception", PhotonTargets.Others, byteHeroReceptionData);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    public void Rpc024SendBallReception(byte[] byteHeroReceptionData)
    {
        HeroReceptionData heroReceptionData = new HeroReceptionData(WoRTools.Deserialize<MessageData.HeroReceptionData>(byteHeroReceptionData));

        ReceiveHeroReception(heroReceptionData);
    }

    /// <summary>
    /// Fills the receiver-side timing of a reception and applies it through RemoteHeroReception.
    /// The ball is looked up by idBall instead of taking match.ball.
    /// </summary>
    public void ReceiveHeroReception(HeroReceptionData heroReceptionData)
    {
        heroReceptionData.otherLaunchApplyDelay = heroReceptionData.launchApplyFrameDelay;
        
        heroReceptionData.remoteClock = PhotonNetwork.timeFloat;
        heroReceptionData.tripTime = heroReceptionData.remoteClock - heroReceptionData.localClock;

        SetRPCStats(NetStats.RPCNetStatsType.Reception, heroReceptionData.playerNumber, heroReceptionData.tripTime, heroReceptionData.delayExpected);

        // Trip time in fixed steps, rounded to the nearest step: 0.045 s at 0.02 gives 2.
        int tripFrames = Mathf.RoundToInt(heroReceptionData.tripTime / Time.fixedDeltaTime);
        int applyDelayOffset = 0;

        BallController ballController = match.manageBall.GetBallController(heroReceptionData.idBall);
	    if (ballController.ballControllerParameters.launchApplyFrameDelay == heroReceptionData.otherLaunchApplyDelay)
	    {
		    applyDelayOffset = ballController.ballControllerParameters.launchApplyFrameDelay - tripFrames;
	    }
	    else
	    {
		    applyDelayOffset = heroReceptionData.otherLaunchApplyDelay - (tripFrames + ballController.ballControllerParameters.launchApplyFrameDelay);
	    }

	    RemoteHeroReception(heroReceptionData, ballController);
    }

    
    /// <summary>
    /// Puts the catching hero into possession. With fixedPosition it snaps to the sent XZ position
    /// and keeps the current height. Prediction stops, rotations reset, any dash effect ends, and
    /// the ball and possession are assigned.
    /// </summary>
    public void RemoteHeroReception(HeroReceptionData heroReceptionData, BallController ballController)
    {
        if (heroReceptionData.fixedPosition)
        {
            heroReceptionData.heroPosition = new Vector3(heroReceptionData.heroPosition.x, myTransform.position.y, heroReceptionData.heroPosition.z);
            myTransform.position = heroReceptionData.heroPosition;
        }
        
        SetPredictionActive(false);
        if(heroMovement != null)
        {
            heroMovement.SetDefaultRotation();
        }

        heroVisual.SetDefaultRotation();
        heroVisual.FinishDashEffect();

        heroCharacter.AssignRealBall(ballController);
        heroCharacter.HeroReception(heroReceptionData);

        match.NewPossesion(heroVisual.heroCharacter.GetTeam());
    }
    
    /// <summary>
    /// Remote heroes only: resumes network steering and unblocks movement after a launch.
    /// heroMovement must exist, which InitializeRemote ensures.
    /// </summary>
    public void FinishLaunch()
    {
        if (!isLocalPlayer)
        {
            SetPredictionActive(true);
            heroMovement.UnblockMove();
        }
    }

    public void SendResetPlayer()
    {
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc023SendResetPlayer", PhotonTargets.Others);
            PhotonNetwork.SendOutgoingCommands();
        }
    }
    
    /// <summary>
    /// After the character resets, RestartPrediction makes the hero hold its current position until
    /// new states arrive.
    /// </summary>
    [PunRPC]
    public void Rpc023SendResetPlayer()
    {
        heroCharacter.ResetPlayer();
        RestartPrediction();
    }
    
    /// <summary>
    /// Serializes the concrete launch type and sends it AllViaServer, so the launcher's own client
    /// also receives it and can measure the trip for confirmationCompensation. step is overwritten
    /// with 1, 2 or 3 as the type code. The test is an exact type match, so any other runtime type
    /// logs an error and sends an empty payload.
    /// </summary>
    public void SendLaunch(HeroLaunchData ld)
    {
        ld.localClock = PhotonNetwork.timeFloat;
        
        byte[] byteLaunchData = new byte[0];
        if(ld.GetType() == typeof(HeroNormalLaunchData))
        {
            step = 1;
            byteLaunchData = WoRTools.Serialize(((HeroNormalLaunchData)ld).GetInternal());
        }
        else if (ld.GetType() == typeof(HeroEffectLaunchData))
        {
            step = 2;
            byteLaunchData = WoRTools.Serialize(((HeroEffectLaunchData)ld).GetInternal());
        }
        else if (ld.GetType() == typeof(HeroParabolicLaunchData))
        {
            step = 3;
            byteLaunchData = WoRTools.Serialize(((HeroParabolicLaunchData)ld).GetInternal());
        }
        else
        {
            Debug.LogError("Ball Controller: Se intenta lanzar con la estructura base en lugar de uno de los 3 lanzamientos");
        }
        
        if(OnSendLaunchData != null)
        {
            OnSendLaunchData(ld);
        }
        
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc036SendLaunch", PhotonTargets.AllViaServer, step, byteLaunchData);
            PhotonNetwork.SendOutgoingCommands();
        }
    }
    
    /// <summary>
    /// readStep picks the deserializer using SendLaunch's codes. Any other value leaves launchData
    /// null.
    /// </summary>
    [PunRPC]
    public void Rpc036SendLaunch(int readStep, byte[] byteLaunchData)
    {
        HeroLaunchData launchData = null;

        switch (readStep)
        {
            case 1:
                launchData = new HeroNormalLaunchData(WoRTools.Deserialize<MessageData.HeroNormalLaunchData>(byteLaunchData));
                break;
            case 2:
                launchData = new HeroEffectLaunchData(WoRTools.Deserialize<MessageData.HeroEffectLaunchData>(byteLaunchData));
                break;
            case 3:
                launchData = new HeroParabolicLaunchData(WoRTools.Deserialize<MessageData.HeroParabolicLaunchData>(byteLaunchData));
                break;
        }
        
        ReceiveLaunch(launchData);
    }
    
    /// <summary>
    /// isLocal holds only on the owner's client, where this hero's player number matches its
    /// character and isLocalPlayer is true. There the trip is converted to frames as confirmation
    /// compensation. Other clients record their own delay, converted from frames to seconds.
    /// </summary>
    public void ReceiveLaunch(HeroLaunchData launchData)
    {
        float time = PhotonNetwork.timeFloat;
        float tripTime = 0;

        tripTime = time - launchData.localClock;
        
        launchData.isLocal = playerNumber == heroCharacter.GetPlayerNumber() && isLocalPlayer;
        
        if (launchData.isLocal)
        {
            launchData.confirmationCompensation = SyncClock.DelayToFrames(tripTime); // Trying to compensate delay and tripTime
        }
        else
        {
            launchData.remoteDelay = SyncClock.Instance.GetDelayFrames() * Time.fixedDeltaTime;
        }

        launchData.tripTime = tripTime;
        // Positive when the message took longer than the sender's local delay, negative when it
        // arrived early.
        launchData.delayCompensation = tripTime - launchData.localDelay;

        SetRPCStats(NetStats.RPCNetStatsType.Launch, playerNumber, tripTime, launchData.localDelay);      

        ExecuteLaunch(launchData);
    }

    /// <summary>
    /// Confirms the launch on the character first, then, for animated hero launches, hands the
    /// visuals a new launch object holding only the animation-relevant fields.
    /// </summary>
    public void ExecuteLaunch(HeroLaunchData launchData)
    {        
        heroCharacter.ConfirmLaunch(launchData);

        if(launchData.withAnimation && launchData.isLaunchHero)
        {
            HeroLaunchData tempLaunchData = new HeroLaunchData();
            tempLaunchData.baseAnimationTime = launchData.baseAnimationTime;
            tempLaunchData.localDelay = launchData.localDelay;
            if (launchData.isLocal)
            {
                // The launching client animates with its own delay, and every other client uses
                // the delay it recorded.
                tempLaunchData.remoteDelay = launchData.localDelay;
            }
            else
            {
                tempLaunchData.remoteDelay = launchData.remoteDelay;
            }

            tempLaunchData.type = launchData.type;
            tempLaunchData.isCritic = launchData.isCritic;
            tempLaunchData.direction = launchData.direction;
            tempLaunchData.defaultDirection = launchData.defaultDirection;
            tempLaunchData.position = launchData.position;

            heroVisual.InitLaunch(tempLaunchData);
        }
    }
    #endregion
    #region Skills

    /// <summary>
    /// Fills in the sender-side data even offline, where the event is handled immediately instead
    /// of sent. The default target is Others, so the sender does not receive its own event unless a
    /// caller passes another target.
    /// </summary>
    public void SendSkillEvent(SkillData skillData, PhotonTargets target = PhotonTargets.Others)
    {
        CalculateLocalData(skillData);
        
        if (_gameSettings.isOnline)
        {
            if (_gameSettings.GameNetworkSettings.CanSendRPC())
            {
                photonView.RPC("Rpc034SendSkillEvent", target, step, WoRTools.Serialize(skillData.GetInternal()));
                PhotonNetwork.SendOutgoingCommands();
            }
        }
        else
        {
            ReceiveSkillEvent(skillData);
        }
    }

    /// <summary>
    /// Uses the network clock online and Time.time offline, matching ReceiveSkillEvent so the two
    /// times can be subtracted. Despawn events keep whatever localDelay they already carry.
    /// </summary>
    public void CalculateLocalData(SkillData skillData)
    {
        skillData.localClock = _gameSettings.isOnline ? PhotonNetwork.timeFloat : Time.time;
        if (skillData.eventType != SkillData.EventType.Despawn)
        {
            skillData.localDelay = SyncClock.Instance.GetDelayTime();
        }

        skillData.isLocal = isLocalPlayer;
        skillData.teamOwner = team;
        skillData.playerOwner = playerNumber;
        skillData.characterNumber = heroCharacter.GetCharacterNumber();
    }
    
    [PunRPC]
    public void Rpc034SendSkillEvent(int readStep, byte[] byteSkillData, PhotonMessageInfo info)
    {
        SkillData skillData = new SkillData(WoRTools.Deserialize<MessageData.SkillData>(byteSkillData));

        ReceiveSkillEvent(skillData);
    }

    /// <summary>
    /// Fills the receiver-side timing and passes the event to the character's skills.
    /// delayCompensation is the delay still left: localDelay 0.1 with trip 0.03 leaves 0.07.
    /// Offline, both clocks read Time.time in the same frame, so the trip is 0 and remoteDelay is
    /// set to 0.
    /// </summary>
    public void ReceiveSkillEvent(SkillData skillData)
    {
        skillData.remoteClock = _gameSettings.isOnline ? PhotonNetwork.timeFloat : Time.time;
        skillData.tripTime = skillData.remoteClock - skillData.localClock;
        skillData.remoteDelay = _gameSettings.isOnline ? SyncClock.Instance.GetDelayTime() : 0;
        skillData.delayCompensation = skillData.localDelay - skillData.tripTime;
        
        heroCharacter.Skills.Event(skillData);

        SetRPCStats(NetStats.RPCNetStatsType.Skill, playerNumber, skillData.tripTime, skillData.localDelay);
    }

    /// <summary>
    /// Offline only: the modifier goes straight to the match's client skill manager.
    /// </summary>
    public void RegisterOfflineSkillModifier(SkillData skillData)
    {
        if (!_gameSettings.GameNetworkSettings.onlineMode)
        {
            match.skillManagerClient.AddModifier(skillData);
        }
    }
    
    public void RemoveOfflineSkillModifier(SkillData skillData)
    {
        if (!_gameSettings.GameNetworkSettings.onlineMode)
        {
            match.skillManagerClient.RemoveModifier(skillData);
        }
    }

    /// <summary>
    /// Offline only: picks the affected player from the target group through the match.
    /// </summary>
    public void FilterNearestUntraceable(SkillData skillData)
    {
        if (!_gameSettings.GameNetworkSettings.onlineMode)
        {
            skillData.playerAffected = match.GetFirstUntraceable(skillData.groupTargetPlayerNumber);
        }
    }
    
    #endregion
    #region States

    /// <summary>
    /// localClock is stamped only when an RPC can be sent. localDelay and isLocal are set
    /// regardless.
    /// </summary>
    public void SendStateEvent(StateData stateData)
    {
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            stateData.localClock = PhotonNetwork.timeFloat;
        }

        stateData.localDelay = SyncClock.Instance.GetDelayTime();

        stateData.isLocal = isLocalPlayer;

        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc001SendStateEvent", PhotonTargets.Others, step, WoRTools.Serialize(stateData.GetInternal()));
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    public void Rpc001SendStateEvent(int readStep, byte[] byteSkillData)
    {
        StateData stateData = new StateData(WoRTools.Deserialize<MessageData.StateData>(byteSkillData));
        
        ReceiveState(stateData);
    }
    
    /// <summary>
    /// The state's duration is cut by the trip time, so it ends when it would have on the sender.
    /// With duration 2.0 and trip 0.05, 1.95 remains.
    /// </summary>
    public void ReceiveState(StateData stateData)
    {
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            stateData.remoteClock = PhotonNetwork.timeFloat;
        }

        stateData.tripTime = stateData.remoteClock - stateData.localClock;
                
        stateData.remoteDelay = SyncClock.Instance.GetDelayTime();

        stateData.delayCompensation = stateData.localDelay - stateData.tripTime;
        stateData.duration -= stateData.tripTime;
        
        SetRPCStats(NetStats.RPCNetStatsType.State, playerNumber, stateData.tripTime, stateData.localClock);

        // EVENT PATH: State -> StateEvent.cs -> StateManager.cs
        heroCondition.StateManager.HandleStateEvent(stateData);
    }

    /// <summary>
    /// Sends the ball's speed, damage and stop position to other clients so their score managers
    /// record the stop.
    /// </summary>
    public void SendStopBall(float ballSpeed, float ballDamage, int playerNumber, int team, float posX)
    {
        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            photonView.RPC("Rpc027SendStopBall", PhotonTargets.Others, ballSpeed, ballDamage, playerNumber, team, posX);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    [PunRPC]
    public void Rpc027SendStopBall(float ballSpeed, float ballDamage, int playerNumber, int team, float posX)
    {
        if (_scoreManager != null)
        {
            _scoreManager.SetBallParam(ballSpeed, ballDamage);
            _scoreManager.StopBall(playerNumber, team, posX);
        }
    }
    #endregion
    #region Modifiers

    /// <summary>
    /// Snapshots the ball's velocity, direction, angle, gravity and frame delay at send time, with
    /// the height forced to the normal launch height. The snapshot goes AllViaServer, so the sender
    /// receives it too.
    /// </summary>
    public void SendAddSpeedModification(ModifierData modifierData)
    {
        BallController ball = match.ball;
        
        modifierData.playerOwner = heroCharacter.GetPlayerNumber();
        modifierData.teamOwner = heroCharacter.GetTeam();
        modifierData.velocity = ball.myRigidbody.velocity;
        modifierData.position = new Vector3(ball.myTransform.position.x, _gameSettings.HeroSettings.normalLaunchHeight, ball.myTransform.position.z);
        modifierData.isBallUp = ball.ballControllerParameters.isBallUp;
        modifierData.direction = ball.GetDirection();
        modifierData.decreasingAngle = ball.GetDecreasingAngle();
        modifierData.gravity = ball.ballBaseParameters.gravity;
        modifierData.launchApplyFrameDelay = ball.ballControllerParameters.launchApplyFrameDelay;

        float clockOrTripTime = PhotonNetwork.timeFloat;

        if (_gameSettings.GameNetworkSettings.CanSendRPC())
        {
            byte[] ballDataBytes = WoRTools.Serialize(modifierData.GetInternal());
            photonView.RPC("Rpc015AddSkillSpeedModification", PhotonTargets.AllViaServer, clockOrTripTime,
                ballDataBytes);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Rebuilds the modifier, converts the trip to rounded fixed steps, and marks it local when its
    /// owner is the match's local player; otherwise it records this client's delay.
    /// </summary>
    [PunRPC]
    public void Rpc015AddSkillSpeedModification(float clockOrTripTime, byte[] ballDataBytes)
    {
        ModifierData modifierData = new ModifierData(WoRTools.Deserialize<MessageData.ModifierData>(ballDataBytes));
        
        float _clock = PhotonNetwork.timeFloat;
        float tripTime = 0;
        
        tripTime = _clock - clockOrTripTime;

        SetRPCStats(NetStats.RPCNetStatsType.Skill, playerNumber, tripTime, modifierData.localDelay);
        
        int tripTimeToFrames = Mathf.RoundToInt(tripTime / Time.fixedDeltaTime);
        modifierData.confirmationDelayFrames = tripTimeToFrames;
        
        if (modifierData.playerOwner == match.GetLocalPlayer())
        {
            modifierData.isLocal = true;        
        }
        else
        {
            modifierData.isLocal = false;
            modifierData.remoteDelay = SyncClock.Instance.GetDelayTime();   
        }
    }

    /// <summary>
    /// Gated on onlineMode rather than CanSendRPC, unlike the other senders.
    /// </summary>
    public void SendRemoveSpeedModification(ModifierData data)
    {
        float clockOrTripTime = PhotonNetwork.timeFloat;

        if (_gameSettings.GameNetworkSettings.onlineMode)
        {
            byte[] ballDataBytes = WoRTools.Serialize(data.GetInternal());
            photonView.RPC("Rpc006RemoveSkillSpeedModification", PhotonTargets.AllViaServer, clockOrTripTime,
                ballDataBytes);
            PhotonNetwork.SendOutgoingCommands();
        }
    }

    /// <summary>
    /// Mirrors Rpc015AddSkillSpeedModification's timing and ownership steps for removal.
    /// </summary>
    [PunRPC]
    public void Rpc006RemoveSkillSpeedModification(float clockOrTripTime, byte[] ballDataBytes)
    {
        ModifierData modifierData = new ModifierData(WoRTools.Deserialize<MessageData.ModifierData>(ballDataBytes));
        
        float _clock = PhotonNetwork.timeFloat;
        float tripTime = 0;
        
        tripTime = _clock - clockOrTripTime;
        
        int tripTimeToFrames = Mathf.RoundToInt(tripTime / Time.fixedDeltaTime);
        modifierData.confirmationDelayFrames = tripTimeToFrames;

        if (modifierData.playerOwner == match.GetLocalPlayer())
        {
            modifierData.isLocal = true;        
        }
        else
        {
            modifierData.isLocal = false;
            modifierData.remoteDelay = SyncClock.Instance.GetDelayTime();   
        }
        
        SetRPCStats(NetStats.RPCNetStatsType.Skill, playerNumber, tripTime, modifierData.localDelay);
    }
    #endregion
    #region Prediction

    /// <summary>
    /// Does nothing while blocked, so the value frozen at SetBlocked(true) stays until the block is
    /// lifted and another call is made.
    /// </summary>
    public void SetPredictionActive(bool value)
    {
        if (!blocked)
        {
            predictionActive = value;
        }   
    }
    
    /// <summary>
    /// Only sets the flag; predictionActive keeps its current value.
    /// </summary>
    public void SetBlocked(bool active)
    {
        blocked = active;
    }
    
    /// <summary>
    /// Drops queued states and makes the current position the target with a zero direction.
    /// Movement's zero-direction branch then holds the hero in place. Steering is re-enabled unless
    /// blocked.
    /// </summary>
    public void RestartPrediction()
    {
        listTimePosition.Clear();

        if (myTransform != null && lastSynchronizeState != null)
        {
            lastSynchronizeState.targetPosition = myTransform.position;
            lastSynchronizeState.direction = new Vector2(0f,0f);
        }

        SetPredictionActive(true);
    }

    #endregion
    #endregion
}
