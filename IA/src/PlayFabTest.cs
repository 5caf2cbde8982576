/*
 * Base class for PlayFab integration tests. On enable it takes the shared SaveDataServer,
 * subscribes to its login and cloud-request events and raises the test timeout to at least 20. It
 * runs the subclass's Test once the player is logged in and no load is in progress: when not
 * logged in, it starts a login and continues in OnLogin; while a load is running, it waits on
 * WaitForPlayfabSync first. Login errors fail the test, while cloud responses and cloud errors are
 * only logged.
 */
using System.Collections;
using System.Collections.Generic;
using EditorTools;
using PlayFab.Json;
using UnityEngine;
using UnityTest;

[RequireComponent(typeof(TestComponent))]
public abstract class PlayFabTest : MonoBehaviour
{

	protected SaveDataServer server;

	protected abstract void Test();

	protected virtual void OnEnable()
	{
		server = SaveDataManager.Server;
		server.OnLoginSuccessEvent += OnLogin;
		server.OnLoginErrorEvent += OnLoginError;
		server.OnCloudRequestSuccessEvent += OnCloudRequestSuccess;
		server.OnCloudRequestErrorEvent += OnError;

		Config();


		if (!server.IsLogged)
			server.Login();
		else
		{
			if (server.IsLoading)
			{
				StartCoroutine(WaitForTest());
			}
			else
				Test();
		}
	}

	protected virtual void Config()
	{
		var textComponent = this.GetComponent<TestComponent>();
		// Example: a timeout of 10 becomes 20, and a timeout of 30 stays.
		if (textComponent.timeout < 20)
		{
			textComponent.timeout = 20; //MIn Timeout
		}
	}

	private void OnLoginError(string error, string message)
	{
		IntegrationTest.Fail(string.Format("[PLAYFAB] - Error {0}: {1}", error, message));
	}

	private void OnLogin()
	{
		if (server.IsLoading)
		{
			StartCoroutine(WaitForTest());
		}
		else
			Test();
	}

	private void OnCloudRequestSuccess(string functionName, JsonObject json)
	{
		if ( json == null) 
			return;
		EditorDebug.Log(string.Format("[PLAYFAB: {0}] - FullJSON: {1}",functionName,json));
		foreach (var itemKey in json.Keys)
		{
			EditorDebug.Log(string.Format("[PLAYFAB: {0}] - {1}: {2}",functionName, itemKey, json[itemKey]));
		}
	}
	private void OnError(string errorCode, string message)
	{
		Debug.LogError(string.Format("[PLAYFAB] - Error {0}: {1}",  errorCode, message));
	}

	IEnumerator WaitForTest()
	{
		yield return new WaitForPlayfabSync();
		Test();
	}
}
