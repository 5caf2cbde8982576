// Stand-in for Photon PUN's script bases: Photon.MonoBehaviour (a MonoBehaviour with a cached
// photonView) and Photon.PunBehaviour (the PUN callbacks as overridable methods). PhotonNetwork
// calls the callbacks by name on the scene's MonoBehaviours, as PUN does.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        private PhotonView pvCache;

        public PhotonView photonView
        {
            get
            {
                if (pvCache == null)
                    pvCache = GetComponent<PhotonView>();
                return pvCache;
            }
        }
    }

    // The callbacks this stand-in sends (see PhotonNetwork).
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToPhoton() { }
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnLeftRoom() { }
        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnDisconnectedFromPhoton() { }
        public virtual void OnUpdatedFriendList() { }
    }
}
