// The start's metrics service: the stand-in service (stubs/MetricsService) on a local port, and the
// game's settings pointed at it.
using Metrics;
using UnityEngine;

static partial class Program
{
    static MetricsService metricsService;

    static partial void StartMetricsService()
    {
        metricsService = new MetricsService();
        GameSettings gameSettings = (GameSettings)Resources.Load(GameSettings.gameSettingsFile, typeof(GameSettings));
        gameSettings.BackendSettings.MetricsServiceAddress = metricsService.Address;
        Say("metrics service at " + metricsService.Address);
    }
}
