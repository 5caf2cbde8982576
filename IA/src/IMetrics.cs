/// <summary>
/// Stores the metrics of a finished match.
/// </summary>
public interface IMetrics
{
    void SaveMetrics(GeneralMetrics metrics, PlayerMetrics[] playerMetrics);
}
