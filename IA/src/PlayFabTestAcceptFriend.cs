/*
 * An integration test that accepts a friend request from the configured nickname, passing or
 * failing on the callback's success flag.
 */
using UnityEngine;

public class PlayFabTestAcceptFriend : PlayFabTest
{
	[SerializeField] private string nickName = "TestName";

	protected override void Test()
	{
		server.AcceptFriend(nickName, Callback);
	}

	void Callback(PlayFabCallback<AcceptFriendCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
