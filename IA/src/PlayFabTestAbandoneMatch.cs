/*
 * An integration test that reports an abandoned match for the configured players, arena and game
 * type and mode, passing when the callback succeeds and failing with the server's error code and
 * message otherwise.
 */
using System.Linq;
using PlayFab.Json;
using UnityEngine;

public class PlayFabTestAbandoneMatch : PlayFabTest
{
	[SerializeField] private PlayerAbandoneMatch[] players = new PlayerAbandoneMatch[0];
	[SerializeField] private Match.Settings.ArenaType arena = Match.Settings.ArenaType.Divine;
	[SerializeField] private Match.Settings.GameType gameType = Match.Settings.GameType.OnlineRanked;
	[SerializeField] private Match.Settings.GameMode gameMode = Match.Settings.GameMode.TwoVsTwo;

	protected override void Test()
	{
		// The arena goes as its int value, and ConvertGameMode builds the mode argument from both
		// gameType and gameMode.
		server.AbandoneMatch(players.ToList(), (int)arena, WoRTools.ConvertGameMode( gameType, gameMode), Callback);
	}

	void Callback(PlayFabCallback<AbandoneCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
