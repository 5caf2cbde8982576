/*
 * An integration test that declines a friend request from the configured nickname, passing or
 * failing on the callback's success flag.
 */
using UnityEngine;

public class PlayFabTestDeclineFriend : PlayFabTest
{
	[SerializeField] private string nickName = "TestName";

	protected override void Test()
	{
		server.DeclineFriend(nickName, Callback);
	}

	void Callback(PlayFabCallback<DeclineFriendCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
