/*
 * An integration test that submits one finished match for the logged-in player. It sends the hero
 * name, the win flag, the arena as an int, the mode built from game type and mode, and the
 * per-match statistics: scores, time played, damage, assists, stops, combo and both teams'
 * ratings. All of these come from serialized fields.
 */
using UnityEngine;

public class PlayFabTestEndMatch : PlayFabTest
{
	[SerializeField] private HeroNames.Names character;
	[SerializeField] private bool win = true;
	[SerializeField] private Match.Settings.ArenaType arena = Match.Settings.ArenaType.Divine;
	[SerializeField] private Match.Settings.GameType gameType = Match.Settings.GameType.OnlineRanked;
	[SerializeField] private Match.Settings.GameMode gameMode = Match.Settings.GameMode.TwoVsTwo;
	[SerializeField] private int totalScore = 100;
	[SerializeField] private int maxScore = 100;
	[SerializeField] private long timePlayed = 100;
	[SerializeField] private int damage = 10;
	[SerializeField] private int assists = 10;
	[SerializeField] private int stopped = 10;
	[SerializeField] private int epicStopped = 10;
	[SerializeField] private int combo = 10;
	[SerializeField] private int teamElo = 1200;
	[SerializeField] private int enemyTeamElo = 1200;

	protected override void Test()
	{
		// The test fails when the character is None or Random, since the hero's enum name is the
		// text the server receives.
		if (character == HeroNames.Names.None || character == HeroNames.Names.Random)
		{
			IntegrationTest.Fail(string.Format("CharacterName Error: Character name can't be {0}",character));

		}
		
		// server.PlayfabId names the logged-in player; the base class calls Test only after login
		// has finished.
		server.EndMatch(server.PlayfabId, character.ToString(), win, (int) arena,
			WoRTools.ConvertGameMode(gameType, gameMode), totalScore, maxScore, timePlayed, damage, assists, stopped,
			epicStopped, combo, teamElo, enemyTeamElo, Callback);
	}

	void Callback(PlayFabCallback<EndMatchCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}",callback.error.Error,callback.error.ErrorMessage));
	}
}
