/*
 * An integration test that sends a titled report whose payload holds the configured player score,
 * arena, game mode and game type under fixed keys, passing or failing on the callback.
 */
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

public class PlayFabTestSendReport : PlayFabTest
{
	[SerializeField] private ScoreManager.ScorePlayer scorePlayer;
	[SerializeField] private Match.Settings.ArenaType currentArena;
	[SerializeField] private Match.Settings.GameMode gameMode;
	[SerializeField] private Match.Settings.GameType gameType;
	[SerializeField] private string Title = "Test";



	protected override void Test()
	{
		// The enums go into the dictionary boxed as enum values, not as ints, so their form in the
		// request depends on how SendReport serializes them.
		server.SendReport(Title, new Dictionary<string, object>
		{
			{"PlayerScore", scorePlayer},
			{"Arena", currentArena},
			{"GameMode", gameMode},
			{"GameType", gameType}
		}, Callback);
	}

	void Callback(PlayFabCallback<PlayFabCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
