/// <summary>
/// Running network figures per player for the debug panel: the latencies each player reports and,
/// per kind of message, how long messages took to arrive against the delay they were given. Players
/// are numbered from 1. Times come in seconds and are shown in milliseconds.
/// </summary>
public class NetStats
{
    public enum LatencyNetStatsType
    {
        LocalLatency,
        ApplyLatency
    }

    public enum RPCNetStatsType
    {
        Synchro,
        Action,
        Reception,
        Launch,
        Skill,
        State
    }

    /// <summary>
    /// Last, lowest, highest and total of one series of samples.
    /// </summary>
    private class Series
    {
        public int count;
        public float last;
        public float min;
        public float max;
        public float total;

        public void Add(float value)
        {
            if (count == 0 || value < min)
                min = value;
            if (count == 0 || value > max)
                max = value;

            last = value;
            total += value;
            count++;
        }

        public float Average()
        {
            return count == 0 ? 0f : total / count;
        }
    }

    /// <summary>
    /// Trip times of one kind of message, and how many arrived after their expected delay.
    /// </summary>
    private class RPCSeries
    {
        public Series tripTime = new Series();
        public float lastDelayExpected;
        public int late;
    }

    private readonly Series[,] latencies;
    private readonly RPCSeries[,] rpcs;

    public NetStats(int numberOfPlayers)
    {
        int latencyTypes = System.Enum.GetValues(typeof(LatencyNetStatsType)).Length;
        int rpcTypes = System.Enum.GetValues(typeof(RPCNetStatsType)).Length;

        latencies = new Series[latencyTypes, numberOfPlayers];
        rpcs = new RPCSeries[rpcTypes, numberOfPlayers];

        for (int player = 0; player < numberOfPlayers; player++)
        {
            for (int type = 0; type < latencyTypes; type++)
                latencies[type, player] = new Series();

            for (int type = 0; type < rpcTypes; type++)
                rpcs[type, player] = new RPCSeries();
        }
    }

    public void NewLatency(LatencyNetStatsType type, int player, float ping)
    {
        latencies[(int)type, player - 1].Add(ping);
    }

    /// <summary>
    /// Example: samples 0.05 and 0.07 give "70 ms (avg 60, min 50, max 70)".
    /// </summary>
    public string RefreshLatencyStats(LatencyNetStatsType type, int player)
    {
        Series series = latencies[(int)type, player - 1];

        return ToMs(series.last) + " ms (avg " + ToMs(series.Average()) + ", min " + ToMs(series.min) + ", max " + ToMs(series.max) + ")";
    }

    /// <summary>
    /// A message counts as late when its trip took longer than the delay it was sent with.
    /// </summary>
    public void NewRPC(RPCNetStatsType type, int player, float delayExpected, float tripTime)
    {
        RPCSeries series = rpcs[(int)type, player - 1];

        series.tripTime.Add(tripTime);
        series.lastDelayExpected = delayExpected;

        if (tripTime > delayExpected)
            series.late++;
    }

    /// <summary>
    /// Example: trips 0.04 and 0.12 against a 0.1 delay give "120/100 ms (avg 80, max 120) late 1/2".
    /// </summary>
    public string RefreshRPCStats(RPCNetStatsType type, int player)
    {
        RPCSeries series = rpcs[(int)type, player - 1];

        return ToMs(series.tripTime.last) + "/" + ToMs(series.lastDelayExpected) + " ms (avg " + ToMs(series.tripTime.Average()) + ", max " + ToMs(series.tripTime.max) + ") late " + series.late + "/" + series.tripTime.count;
    }

    private static string ToMs(float seconds)
    {
        return UnityEngine.Mathf.RoundToInt(seconds * 1000f).ToString();
    }
}
