/*
 * An integration test that asks the server whether the player may join ranked play, passing when
 * that request succeeds.
 */
using UnityEngine;

public class PlayFabTestCanParticipateInRanked : PlayFabTest
{
	protected override void Test()
	{
		server.CanParticipateInRanked(Callback);
	}

	void Callback(PlayFabCallback<CanParticipateInRankedCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
