/*
 * Shows per-player network statistics in UI Text fields. Initialize takes whether the panel should
 * show. When it should, Initialize creates a NetStats sized to the match's player count, then
 * shows and colours the text slots of players in the match and hides the rest. SetLatencyNetStats
 * and SetRPCNetStats record each sample into that NetStats and write the refreshed summary it
 * returns into the matching field. Initialize(true) must run before any sample arrives, since
 * netStats is created only there.
 */
using UnityEngine;
using UnityEngine.UI;

public class NetStatsController : MonoBehaviour
{
	/// <summary>
	/// Indexed by the 0-based player slot, so it needs an entry for every player in the match.
	/// </summary>
	[SerializeField] private Color[] colorsStats;
	[SerializeField] private Text[] localLatency;
	[SerializeField] private Text[] applyLatency;
	[SerializeField] private Text[] synchroPosStats;
	[SerializeField] private Text[] actionStats;
	[SerializeField] private Text[] receptionStats;
	[SerializeField] private Text[] launchStats;
	[SerializeField] private Text[] skillStats;
	[SerializeField] private Text[] stateStats;
	[SerializeField] private Text[] goalStats;

	NetStats netStats;

	public void Initialize(bool active)
	{
		gameObject.SetActive(active);
		if (active)
		{
			netStats = new NetStats(GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers);
			// Always walks four slots, so each Text array needs at least four entries even when
			// fewer players join. With 2 players, slots 0 and 1 are shown and coloured, and slots
			// 2 and 3 are hidden.
			for (int player = 0; player < 4; player++)
			{
				if (player < GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers)
				{
					ActiveAndColorStats(localLatency, player);
					ActiveAndColorStats(applyLatency, player);
					ActiveAndColorStats(synchroPosStats, player);
					ActiveAndColorStats(actionStats, player);
					ActiveAndColorStats(receptionStats, player);
					ActiveAndColorStats(launchStats, player);
					ActiveAndColorStats(skillStats, player);
					ActiveAndColorStats(stateStats, player);
					ActiveAndColorStats(goalStats, player);
				}
				else
				{
					SetActive(localLatency, player, false);
					SetActive(applyLatency, player, false);
					SetActive(synchroPosStats, player, false);
					SetActive(actionStats, player, false);
					SetActive(receptionStats, player, false);
					SetActive(launchStats, player, false);
					SetActive(skillStats, player, false);
					SetActive(stateStats, player, false);
					SetActive(goalStats, player, false);
				}
			}
		}
	}

	void ActiveAndColorStats(Text[] UIText, int player)
	{
		SetActive(UIText, player, true);
		UIText[player].color = colorsStats[player];
	}

	void SetActive(Text[] UITest, int player, bool active)
	{
		UITest[player].gameObject.SetActive(active);
	}

	public void SetLatencyNetStats(NetStats.LatencyNetStatsType type, int player, float ping)
	{
		// The sample is stored before the switch, so the text written below already includes it.
		netStats.NewLatency(type, player, ping);

		switch (type)
		{
			case NetStats.LatencyNetStatsType.LocalLatency:
				// The player argument is 1-based here, unlike the 0-based slots used in
				// Initialize: player 1 writes to element 0.
				localLatency[player - 1].text = netStats.RefreshLatencyStats(type, player);
				break;
			case NetStats.LatencyNetStatsType.ApplyLatency:
				applyLatency[player - 1].text = netStats.RefreshLatencyStats(type, player);
				break;
		}
	}

	public void SetRPCNetStats(NetStats.RPCNetStatsType type, int player, float delayExpected, float tripTime)
	{
		netStats.NewRPC(type, player, delayExpected, tripTime);

		// A type with no case below is still recorded in netStats but updates no text.
		switch (type)
		{
			case NetStats.RPCNetStatsType.Synchro:
				synchroPosStats[player - 1].text = netStats.RefreshRPCStats(type, player);
				break;
			case NetStats.RPCNetStatsType.Action:
				actionStats[player - 1].text = netStats.RefreshRPCStats(type, player);
				break;
			case NetStats.RPCNetStatsType.Reception:
				receptionStats[player - 1].text = netStats.RefreshRPCStats(type, player);
				break;
			case NetStats.RPCNetStatsType.Launch:
				launchStats[player - 1].text = netStats.RefreshRPCStats(type, player);
				break;
			case NetStats.RPCNetStatsType.Skill:
				skillStats[player - 1].text = netStats.RefreshRPCStats(type, player);
				break;
			case NetStats.RPCNetStatsType.State:
				stateStats[player - 1].text = netStats.RefreshRPCStats(type, player);
				break;
		}
	}
}
