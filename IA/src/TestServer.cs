/*
 * Photon connectivity test. Start schedules a connect after three seconds and a verdict half a
 * second before the test timeout. The connect points the server settings at the configured address
 * and port. It then connects, or, if a connection is already up or in progress, disconnects so the
 * disconnect callback reconnects. On reaching the master server it creates a closed two-player
 * room, and the verdict passes only if the room was joined and holds exactly one player. Every
 * callback does nothing until the connect has run, and SendError clears that flag so later
 * callbacks stop.
 */
using UnityEngine;
using System.Collections;
using ExitGames.Client.Photon;
using UnityTest;

public class TestServer : Photon.MonoBehaviour {

    [SerializeField]
    private ServerSettings serverSettings;
    [SerializeField]
    private string ip;
	[SerializeField]
	private int port = 5055;

	private TestComponent testComponent;
	private bool joinedRoom;
	private bool init;

	void Start () {
		joinedRoom = false;
		init = false;
		Invoke("ConnectAndCreateRoom", 3);
		testComponent = GetComponent<TestComponent>();
		// With a timeout of 10, the verdict runs at 9.5 seconds.
		Invoke("Pass", testComponent.timeout-0.5f);
	}

	private void Pass(){
		if(!init){
			return;
		}
		if(joinedRoom && PhotonNetwork.inRoom && PhotonNetwork.playerList.Length == 1){
			PhotonNetwork.Disconnect();
			IntegrationTest.Pass();
		}else{
			SendError("Hay algún problema con la sala. "+joinedRoom + " , "+PhotonNetwork.inRoom + " , "+PhotonNetwork.playerList.Length);
		}
	}

	private void ConnectAndCreateRoom(){
		serverSettings.ServerAddress = ip;
		serverSettings.ServerPort = port;
		init = true;
		if (PhotonNetwork.connectionState == ConnectionState.Connected || PhotonNetwork.connectionState == ConnectionState.Connecting || PhotonNetwork.connectionState == ConnectionState.InitializingApplication) {
            PhotonNetwork.Disconnect();
        } else {
            PhotonNetwork.ConnectUsingSettings("v1.0");
        }
	}

	public virtual void OnConnectedToMaster(){
		if(!init){
			return;
		}
        TypedLobby typedLobby = new TypedLobby("myLobby", LobbyType.SqlLobby);
        // Time.time in the name varies the room name between runs.
        bool joinAttempt = PhotonNetwork.CreateRoom("IntegrationTest"+Time.time, this.SetRoomOptions(), typedLobby);
		if(joinAttempt){
		}else{
			SendError("No se ha creado la room en el servidor.");
		}
	}
	private void OnFailedToConnectToPhoton(DisconnectCause cause){	
		if(!init){
			return;
		}		
		// Only a client timeout is reported; other causes leave the verdict to Pass.
		if(cause == DisconnectCause.DisconnectByClientTimeout){
			SendError("El servidor no se ha podido conectar. Probablemente no está abierto PhotonControl.exe o no está activo Load Balancing");
		}
	}
	private void OnConnectionFail(DisconnectCause cause){
		if(!init){
			return;
		}
		SendError("El servidor ha tenido un corte después de crear la sala, probablemente está configurado con IP Privada");
	}
	private void OnDisconnectedFromPhoton(){
		if(!init){
			return;
		}
	    PhotonNetwork.ConnectUsingSettings("v1.0"); 	
	}
	private void OnJoinedRoom(){
		if(!init){
			return;
		}
		joinedRoom = true;
	}

	private RoomOptions SetRoomOptions()
    {
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.maxPlayers = 2;
        roomOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        roomOptions.customRoomProperties.Add("C0", "IntegrationTest");
        roomOptions.customRoomPropertiesForLobby = new string[] { "C0" };
        roomOptions.isVisible = true;
        // A closed room lets no other client join, which keeps the player count at the one that
        // Pass requires.
        roomOptions.isOpen = false;
        roomOptions.publishUserId = true;
        return roomOptions;
    }

	private void SendError(string text){
		init = false;
		CancelInvoke("Pass");
		PhotonNetwork.Disconnect();
		IntegrationTest.Fail(text);
	}
}
