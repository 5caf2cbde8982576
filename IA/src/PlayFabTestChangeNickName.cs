/*
 * An integration test that changes the player's nickname to the configured value, passing or
 * failing on the callback's success flag.
 */
using UnityEngine;

public class PlayFabTestChangeNickName : PlayFabTest
{
	[SerializeField] private string nickName = "TestName";

	protected override void Test()
	{
		server.ChangeNickName(nickName, Callback);
	}

	void Callback(PlayFabCallback<ChangeNickNameCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
