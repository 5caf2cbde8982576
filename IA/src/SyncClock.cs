/*
 * Keeps a shared estimate of network latency and turns it into an input delay counted in
 * FixedUpdate steps. While online, Update samples the Photon ping every frame into a rolling
 * queue, and the queue's mean becomes the average ping in seconds. The working delay follows that
 * average when DynamicPing is on; otherwise SetLocalDelay fixes it. The delay getters add a floor
 * and an offset and convert the result to fixed steps, and the Wait coroutines yield through those
 * steps. Latencies for each player are kept in milliseconds, indexed by player number minus one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SyncClock : MonoBehaviour {

    [System.Serializable]
    public class PingColors {
        public int value;
        public Color color;
    }
    [System.Serializable]
    public class Settings {
        public bool DynamicPing;
        public float PingGoodConnection;
        public float PingOffset;
        public float DelayOffline;
        public float QueueSize;
        public float MaxPingToStartMatchmaking;
        public float MaxPingInGameplay;
        public PingColors[] pingColors;
    }

    /// <summary>
    /// Latest latency of each of four players in milliseconds; slot player-1 belongs to player
    /// number player.
    /// </summary>
    public struct PlayerLatencies{
        public int[] playerAvg;
    }

    //La cola de la que calculamos el promedio de ping ultimamente
    private Queue<float> delays;

    /// <summary>
    /// Working delay in seconds, read by CalculateDelayTime and the ping checks. Only UpdatePing
    /// (with DynamicPing on) and SetLocalDelay change it.
    /// </summary>
    private float delay;
    //El promedio actual
    private float averagePing;

    private int delayFrames;

    private PlayerLatencies _currentPlayerLatencies;
    private WaitForFixedUpdate _waitForFixedUpdate;

    private bool isInitialized;
    private static SyncClock instance;

   
    public GameSettings gameSettings { get; set; }

    /// <summary>
    /// Creates a host GameObject on first access when none exists. Awake already runs inside
    /// AddComponent and registers the component, so the Initialize call after it runs the setup
    /// again, reloading the settings and emptying the queue.
    /// </summary>
    public static SyncClock Instance{
    
        get{
            if (instance == null) {
                GameObject go = new GameObject ();
                instance = go.AddComponent<SyncClock> ();
                instance.Initialize ();
            }
            return instance;
        }
    }

    private void Awake(){
        // A second SyncClock destroys its own GameObject, so only the first registered one stays.
        if (instance != null && instance != this) {
            DestroyObject (gameObject);
        } else {
            instance = this;
            Initialize ();
        }
    }
    private void Initialize(){

        // GameSettings is loaded by name from a Resources folder; Update and every delay method
        // read it.
        gameSettings = (GameSettings)Resources.Load ("GameSettings", typeof(GameSettings));

        delays = new Queue<float>();
        _currentPlayerLatencies = new PlayerLatencies ();
        _currentPlayerLatencies.playerAvg = new int[4];
        _currentPlayerLatencies.playerAvg[0] = 0;
        _currentPlayerLatencies.playerAvg[1] = 0;
        _currentPlayerLatencies.playerAvg[2] = 0;
        _currentPlayerLatencies.playerAvg[3] = 0;
        _waitForFixedUpdate = new WaitForFixedUpdate ();
        isInitialized = true;
    }

    private void Update(){
        if (gameSettings.GameNetworkSettings.onlineMode) {
            UpdatePing ();
        }
    }

    public void UpdatePing(){
        // Photon reports the round-trip time in whole milliseconds; GetAverageDelay converts the
        // mean to seconds.
        int pingMS = PhotonNetwork.GetPing();

        // Creamos queues con los delays, cuando ya se lleguo al maximo de la cola, comenzamos a sacar los viejos
        if (delays.Count == gameSettings.SyncClockSettings.QueueSize) {
            delays.Dequeue ();
            delays.Enqueue (pingMS);
        } else { // mientras tanto seguimos llenando la queue con pings 
            delays.Enqueue (pingMS);
        }

        //Calculamos el promedio de ping
        averagePing = GetAverageDelay();
        // With DynamicPing off, delay keeps the value from SetLocalDelay while the average goes on
        // updating.
        if (gameSettings.SyncClockSettings.DynamicPing) {
            delay = averagePing;
        }
    }

    public float GetTimeStamp(){
        return PhotonNetwork.timeFloat;
    }

    /// <summary>
    /// Result in seconds. Offline it returns DelayOffline; online the delay is raised to at least
    /// PingGoodConnection, then PingOffset is added. Example with PingGoodConnection 0.1 and
    /// PingOffset 0.05: a delay of 0.06 gives 0.15, and a delay of 0.2 gives 0.25.
    /// </summary>
    private float CalculateDelayTime(){
        if (!gameSettings.GameNetworkSettings.onlineMode)
        {
            return gameSettings.SyncClockSettings.DelayOffline;
        }

        float delayTime = delay;
        
        if (delay < gameSettings.SyncClockSettings.PingGoodConnection) {
            delayTime = gameSettings.SyncClockSettings.PingGoodConnection + gameSettings.SyncClockSettings.PingOffset;
        } else { // delay alto
            delayTime = delay + gameSettings.SyncClockSettings.PingOffset;
        }

        return delayTime;
    }

    /// <summary>
    /// Rounds up so the wait never falls short of the delay time: 0.15 s at a 0.02 s step is 7.5,
    /// which gives 8 frames. The result is also cached in delayFrames.
    /// </summary>
    public int GetDelayFrames(){
        float delayTime = CalculateDelayTime ();

        //devolvemos el numero de frames actual del delay ideal
        delayFrames = Mathf.CeilToInt(delayTime / Time.fixedDeltaTime);

        return delayFrames;
    }

    /// <summary>
    /// Whole-step delay: 8 frames at 0.02 s gives 0.16 s, slightly above CalculateDelayTime.
    /// </summary>
    public float GetDelayTime(){
        return GetDelayFrames () * Time.fixedDeltaTime;
    }

    public float GetDelay(){
        return delay;
    }

    /// <summary>
    /// Sums the millisecond samples and returns the mean in seconds; samples of 80, 100 and 120
    /// give 0.1. An empty queue divides 0 by 0, giving NaN.
    /// </summary>
    public float GetAverageDelay()
    {
        float total = 0;
        foreach (float item in delays)
        {
            total += item;
        }
        total = total / delays.Count / 1000;
        return total;

    }

    /// <summary>
    /// player is 1-based (1 to 4); other values throw IndexOutOfRangeException.
    /// </summary>
    public int GetAveragePingPlayer(int player)
    {
        return _currentPlayerLatencies.playerAvg [player - 1];
    }

    /// <summary>
    /// Clears all four stored latencies before the local player's own latency is recorded.
    /// </summary>
    public void InitializeDelay(int player){
        _currentPlayerLatencies.playerAvg[0] = 0;
        _currentPlayerLatencies.playerAvg[1] = 0;
        _currentPlayerLatencies.playerAvg[2] = 0;
        _currentPlayerLatencies.playerAvg[3] = 0;

        SetLocalDelay (player);
    }

    /// <summary>
    /// Offline, it sets DelayOffline and touches no latency. Online, nothing changes while
    /// PredictionTool reports a mobile object. Otherwise the average is adopted and stored in
    /// milliseconds (0.1 s becomes 100) if it is below MaxPingInGameplay; if not, the flow manager
    /// leaves the game.
    /// </summary>
    public void SetLocalDelay(int player){
        if (!gameSettings.GameNetworkSettings.onlineMode)
        {
            delay = gameSettings.SyncClockSettings.DelayOffline;

        }
        else if (!PredictionTool.ExistAnyMobileObject())
        {
            if (averagePing < gameSettings.SyncClockSettings.MaxPingInGameplay)
            {
                delay = averagePing;
                _currentPlayerLatencies.playerAvg[player - 1] = Mathf.RoundToInt(delay * 1000);
            }
            else{
                GameNetworkManager.Instance.FlowManager.LeaveGameForHighLatency();
            }
        }
    }
    /// <summary>
    /// currentLatency is in seconds. Player 0 is ignored; other players index slot player-1.
    /// </summary>
    public void SetRemotePlayerPing(int currentPlayer, float currentLatency)
    {
        if(currentPlayer != 0)
        {
            _currentPlayerLatencies.playerAvg[currentPlayer - 1] = Mathf.RoundToInt(currentLatency * 1000);
        }
    }

    /// <summary>
    /// Writes into the shared settings object, so it affects every later UpdatePing call.
    /// </summary>
    public void SetDynamicPing(bool value) {
        gameSettings.SyncClockSettings.DynamicPing = value;
    }

    /// <summary>
    /// Both checks compare the working delay in seconds and pass only when it is strictly below the
    /// limit.
    /// </summary>
    public bool IsMyPingAllowedToStartMatchmaking() {
        return GetDelay () < gameSettings.SyncClockSettings.MaxPingToStartMatchmaking;
    }

    public bool IsMyPingAllowedToPlay() {
        return GetDelay () < gameSettings.SyncClockSettings.MaxPingInGameplay;
    }

    public Coroutine WaitForRealSeconds(float time){
        return StartCoroutine (_waitForRealSeconds (time));
    }

    /// <summary>
    /// Subtracts fixedDeltaTime after each fixed step until at least time has elapsed: 0.05 s at
    /// 0.02 s steps takes three steps. A time of 0 or less ends at once.
    /// </summary>
    private IEnumerator _waitForRealSeconds(float time){
        while (time > 0) {
            yield return _waitForFixedUpdate;
            time -= Time.fixedDeltaTime;
        }
    }

    public Coroutine WaitForDelayFrames(){
        return StartCoroutine (_waitForDelayFrames());
    }

    private IEnumerator _waitForDelayFrames(){
        // The frame count is read once at the start, so delay changes during the wait don't affect
        // it.
        for (int frames = GetDelayFrames (); frames > 0; frames--) {
            yield return _waitForFixedUpdate;
        }
    }

    public Coroutine WaitForFrames(int delayFrames){
        return StartCoroutine (_waitForFrames (delayFrames));
    }

    private IEnumerator _waitForFrames(int delayFrames){
        int frames = delayFrames;
        while (frames > 0) {
            yield return _waitForFixedUpdate;
            frames--;
        }
    }

    public Coroutine WaitForDelayTime(){
        return StartCoroutine (_waitForDelayTime());
    }

    private IEnumerator _waitForDelayTime(){
        // Starting one step below GetDelayTime makes this wait about one step shorter than
        // WaitForDelayFrames; floating-point remainders can shift the count by one.
        for (float time = GetDelayTime () - Time.fixedDeltaTime; time > 0; time -= Time.fixedDeltaTime) {
            yield return _waitForFixedUpdate;
        }
    }  

    /// <summary>
    /// Rounds to the nearest frame, unlike GetDelayFrames: 0.045 s at 0.02 s gives 2 frames, where
    /// GetDelayFrames would give 3.
    /// </summary>
    public static int DelayToFrames(float delay){
        return Mathf.RoundToInt (delay / Time.fixedDeltaTime);
    }

    public static float FramesToDelay(int delay){
        return delay * Time.fixedDeltaTime;
    }
}
