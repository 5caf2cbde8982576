/*
 * An integration test that sends a friend request to the configured nickname, passing or failing
 * on the callback's success flag.
 */
using UnityEngine;

public class PlayFabTestAddFriend : PlayFabTest
{
	[SerializeField] private string nickName = "TestName";

	protected override void Test()
	{
		server.AddFriend(nickName, Callback);
	}

	void Callback(PlayFabCallback<AddFriendCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
