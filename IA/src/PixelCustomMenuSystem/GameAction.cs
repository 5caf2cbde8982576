using UnityEngine.Events;

namespace PixelCustomMenuSystem
{
    

    /// <summary>
    /// All members are static, so these events form one shared channel for every scene. A listener
    /// added to one stays registered until RemoveListener is called, including across scene loads.
    /// Invoking an event with no listeners does nothing.
    /// </summary>
    public class GameAction
    {
        // En referencia al NetworkManager, subscribete a las siguientes acciones las cuales tú puedes 
        // activar en el NetworkManager Photon y verlas en esta variable
        public enum GameActionTypes
        {
            /// <summary>
            /// Values are numbered implicitly from zero in declaration order. Inserting or
            /// reordering an entry changes the number of every entry after it.
            /// </summary>
            OnConnectedToMaster,
            /// <summary>
            /// The enum entries and the static events below are declared separately, and nothing
            /// here links an entry to its event. Adding one does not add the other, and names need
            /// not match, as with OnNotConnectedPhoton and onNotConnectedToPhoton.
            /// </summary>
            OnNotConnectedPhoton,
            OnJoinedGameRoom,
            OnOtherPlayerConnectedToRoom,

            // CreateGameManager
            OnCharacterSelectionOnlineStarted,

            // CharacterManager
            OnUpdateProfileInfo, // Actualiza el panel de perfil 
            OnEnableSharedElements, // Esta acción actualiza el panel de panels 
            OnDisableSharedElements, // Deshabilita todo lo que fue visible por OnEnableSharedElements
            OnMatchmakingStarted, // Cuando se está buscando partida
            OnMatchmakingCanceled, // Cuando crean una nueva habitación
            OnMatchFoundOnMenu, // Si se encuentra partida y aún estaban en character selection 
            OnCharacterSelectionDisconnection, // Este evento limpia la lista de manera visual y de datos, así como redondear la selección a su estado original.
            OnUpdatePlayerMarks,
            OnPickPhaseEnded,
            OnReceiveFinalPicks,
            OnStartGameSignal, // Se usa en GameStarter para cerrar canvas files y iniciar la batalla
            OnInitializeParty, // Se hace la inicialización lógica y visual de la party
            OnAddMemberToParty, // Se agrega a un miembro a la cola y se cierran las invitaciones.
            OnEnqueuePartyInvite, // Se solicitan invitaciones
            OnResetPartyInfo, // Se borran todas las interfaces y cola de plyers
            OnPartyMemberLeft, // Cuando llega una confirmación de que un miembro de la party ya no esta
            OnPartyDisband, // Cuando se desbandea el equipo
            OnCleanPartyPanel,
            OnLeaveParty, // Cuando el jugador sale del grupo y vuelve a quedar solo
            OnEnablePopup, // Habilitar popup
            OnSpawnFriend, // Cuando el manager quiera spawnear un amigo
            OnPlayfabSync, // Cuando llega la respuesta del SYNC

            OnChangeHero, // Cuando cambia el valor de personaje o skin en el final tab (skinDataHero)
        }

        /// <summary>
        /// Each event is created once by the static initializer, so every subscriber and invoker
        /// shares the same instance. These fields are not readonly; assigning a new event to one
        /// drops all listeners already added to it. If domain reload is turned off for entering
        /// play mode, listeners from the previous session are still attached.
        /// </summary>
        public static UnityEvent onConnectedToMaster = new UnityEvent();
        public static UnityEvent onNotConnectedToPhoton = new UnityEvent();
        public static UnityEvent onJoinedGameRoom = new UnityEvent();
        public static UnityEventPhotonPlayer onOtherPlayerConnectedToRoom = new UnityEventPhotonPlayer();
        public static UnityEvent onMatchmakingStarted = new UnityEvent(); // Cuando inicia matchmaking en networking manager
        public static UnityEvent onMatchmakingCanceled = new UnityEvent();
        public static UnityEvent onMatchFoundOnMenu = new UnityEvent(); // Si se encuentra partida y aún estaban en menu (sin iniciar aún)
        public static UnityEvent onMatchFoundLeave = new UnityEvent();

        // ------- CharacterSelectionOnlines Variables o eventos

        public static UnityEvent onCharacterSelectionDisconnection = new UnityEvent();
        public static UnityObjectEvent onUpdatePlayerMarks = new UnityObjectEvent();
        public static UnityObjectEvent onStartCharacterSelection = new UnityObjectEvent();
        public static UnityEvent onRefreshPlayWindow = new UnityEvent();
        public static UnityEvent onPickPhaseEnded = new UnityEvent();
        public static UnityEventStringInt onReceiveFinalPicks = new UnityEventStringInt();

        public static UnityEvent onStartGameSignal = new UnityEvent();

        // ---------- Party Actions
        public static UnityEventBool onInitializeParty = new UnityEventBool(); // Sólo para inicializar los valores: escuchado por partyManager
        public static UnityEventStringInt onAddMemberToParty = new UnityEventStringInt();   // Agregar miembro a party sólo cuando lo acepta sólo lo escucha partyManager
        public static UnityEventString onEnqueuePartyInvite = new UnityEventString();   // Se encola una nueva invitación: escuchada sólo por el lider de party
        public static UnityEvent onResetPartyInfo = new UnityEvent();   // Se resetea por completo la información en grupo.
        public static UnityEventString onPartyMemberLeft = new UnityEventString(); // Este evento es llamado sólo por el líder de party cuando recibe mensaje que un miembro de la party a salido
        public static UnityEvent onPartyDisband = new UnityEvent();   // Cuando el líder ya no quiere formar el grupo.
        public static UnityEvent onCleanPartyPanel = new UnityEvent();  // Cuando se arreglan la animación de desaparición del panel de party
        public static UnityEvent onLeaveParty = new UnityEvent();   // Cuando el jugador sale del grupo y vuelve a quedar solo
        public static UnityEventObjectObject onSpawnFriend = new UnityEventObjectObject(); // Cuando un amigo seleccione siguiente de su personaje, todos los miembros del grupo deben spawnearlo.

        public static UnityEvent onPartySizeChanged = new UnityEvent(); // En caso de que el máximo de players por party del network cambie en runtime

        // Estos son sólo para para botones de acceso rapido
        public static UnityEvent onLeftLobby = new UnityEvent();
        public static UnityEvent onLeftRoom = new UnityEvent();
        public static UnityEvent onJoinedLobby = new UnityEvent();
        public static UnityEventPopupAlert onEnableAlertPopup = new UnityEventPopupAlert(); // Para habilitar el popup general
        public static UnityEventPopupDisplay onEnableDisplayPopup = new UnityEventPopupDisplay(); // Para habilitar el popup general
        public static UnityEvent onCloseDisplay = new UnityEvent();
        public static UnityEvent onEnablePersistentElements = new UnityEvent();
        public static UnityEvent onDisablePersistentElements = new UnityEvent();


        // Acciones de player info
        public static UnityEvent onMainMenuLoaded = new UnityEvent();
        public static UnityObjectEvent onPlayfabSync = new UnityObjectEvent();

        // Friend Actions

        public static UnityObjectEvent onNewAcceptedFriend = new UnityObjectEvent(); // Cuando se recibe una aceptación de friend request, en parámetro el nombre del usuario
        public static UnityObjectEvent onNewFriendRequest = new UnityObjectEvent();// En parámetro el nombre del usuario de la petición


        // GAME CORE ACTIONS ----------------------------------------------

        public static UnityEventInt onChangeCurrentChest = new UnityEventInt(); // parametro cofre actual
        public static UnityEventIntIntBool onEnableHeroModelCharSelect = new UnityEventIntIntBool(); // Int = Player id en IntOnline, Hero ID en Int2 y si tiene skin Bool
        public static UnityEventIntIntBool onDisableHeroModelCharSelect = new UnityEventIntIntBool();
        public static UnityEvent onLeaveCharacterSelection = new UnityEvent();

        // CHEST SYSTEM -----------
        public static UnityEvent onDisableChestModel = new UnityEvent();
        public static UnityEvent onDisableHeroWindowModel = new UnityEvent();
        public static UnityEvent onInitializeOfflineSkins = new UnityEvent(); // Only for training mode to initialize character


        public static UnityEventInt onChangeCamera = new UnityEventInt();
        public static UnityEventInt onChangeChest = new UnityEventInt();
        public static UnityEvent onOpenChestWindow = new UnityEvent();
        public static UnityEvent onHideChestWindow = new UnityEvent();
        public static UnityEvent onOpenCurrentChest = new UnityEvent();

        public static UnityEventChestCallback onOpenChestCallback = new UnityEventChestCallback();

        /// <summary>
        /// Int = playerId, Int2 = characterId
        /// </summary>
        public static UnityEventIntInt onPickHero = new UnityEventIntInt();
        public static UnityEventInt onUnPickHero = new UnityEventInt();
    }
}
