/*
 * An integration test that removes the configured nickname from the friend list, passing or
 * failing on the callback's success flag.
 */
using UnityEngine;

public class PlayFabTestRemoveFriend : PlayFabTest
{
	[SerializeField] private string nickName = "TestName";

	protected override void Test()
	{
		server.RemoveFriend(nickName, Callback);
	}

	void Callback(PlayFabCallback<RemoveFriendCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
