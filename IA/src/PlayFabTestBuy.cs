/*
 * An integration test that buys the configured quantity of one item from one catalog, passing on a
 * successful callback and failing with the error code and message otherwise.
 */
using UnityEngine;

public class PlayFabTestBuy : PlayFabTest
{
	[SerializeField] private string catalog = "Chest";
	[SerializeField] private string item = "greenChest";
	[SerializeField] private int quantity = 10;

	protected override void Test()
	{
		server.Buy(catalog, item, quantity, Callback);
	}

	void Callback(PlayFabCallback<BuyCallbackData> callback)
	{
		if (callback.isSuccess)
			IntegrationTest.Pass();
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
