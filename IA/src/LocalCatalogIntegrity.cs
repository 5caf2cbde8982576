/*
 * An integration test whose OnEnable replaces the base login flow and fails at once with a message
 * about a missing define symbol. A sync success passes it, and a sync error fails it with the step
 * count.
 */
using UnityEngine;

public class LocalCatalogIntegrity : PlayFabTest
{
	private int step;
	private string playfabID = "PLAYFAB_PLAYER_ID";

	protected override void OnEnable()
	{
		IntegrationTest.Fail("ENABLE_PLAYFABADMIN_API not added in Scripting Define Symbols");
	}
	void Start()
	{
		server.OnSyncSuccessEvent += OnSync;
		server.OnSyncErrorEvent += OnSyncError;
	}

	protected override void Test()
	{
		++step;
		IntegrationTest.Pass();
	}

	private void OnSync()
	{
		Test();
	}

	private void OnSyncError(string errorCode, string message)
	{
		IntegrationTest.Fail("Fallo en OnSyncError. Step: " + step);
	}
}
