/*
 * An integration test that redeems the configured code, passing on success and failing with the
 * server's error code and message otherwise.
 */
using EditorTools;
using UnityEngine;

public class PlayFabTestRedeemCode : PlayFabTest
{
	[SerializeField] private string RedeemCode = "RedeemCode";

	protected override void Test()
	{
		server.RedeemCode(RedeemCode, Callback);
	}

	void Callback(PlayFabCallback<RedeemCodeCallbackData> callback)
	{
		if (callback.isSuccess)
		{
			EditorDebug.Log(callback.json);
			// On success it logs the raw JSON and the counts of granted and revoked items before
			// passing.
			Debug.LogFormat("Granted items: {0}", callback.success.GrantedItems.Length);
			Debug.LogFormat("Revoked items: {0}", callback.success.RevokedItems.Length);
			IntegrationTest.Pass();
		}
		else
			IntegrationTest.Fail(string.Format("{0}: {1}", callback.error.Error, callback.error.ErrorMessage));
	}
}
