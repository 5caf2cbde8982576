/*
 * An integration test that opens one chest item by its configured id, passing or failing on the
 * callback's success flag.
 */
using UnityEngine;

public class PlayFabTestOpenChest : PlayFabTest
{
	[SerializeField] private string item = "greenChest";

	protected override void Test()
	{
		server.OpenChest(item, Callback);
	}


	void Callback(PlayFabCallback<OpenChestCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
