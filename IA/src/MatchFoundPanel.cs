/*
 * Shows one slot per player when a match is found, filling each slot's avatar, frame and platform
 * sprites from the network manager's hero selections, and turns a slot's check mark green when
 * that player joins. Awake runs Init, which caches the manager singletons and the GameObjects of
 * the check images, and Show relies on that cache, so Show must come after Awake. Show first hides
 * every slot and then enables only the first numberOfPlayers. UpdateUserMark takes a player number
 * that starts at 1.
 */
using PixelCustomMenuSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// this class control the panel find match windows
/// </summary>
public class MatchFoundPanel : GenericWindowController
{
    [SerializeField]
    private GameObject[] _playerGO;
    [SerializeField]
    private Image[] _playerInRoomCheckImg;
    [SerializeField]
    private Image[] _playerFrames;
    [SerializeField]
    private Image[] _playerAvatars;
    [SerializeField]
    private Image[] _playerPlatforms;
    [SerializeField]
    private ProfileInfoScriptable _profileInfoContainer;
    [SerializeField]
    private PlatformInfoScriptable platformInfo;

    /// <summary>
    /// GameObjects of _playerInRoomCheckImg, built in Init in the same order and length, so index i
    /// in one array matches index i in the other.
    /// </summary>
    private GameObject[] _playerInRoomCheckRef;
    private Color _greenColor;
    private Color _whiteColor;

    private GameNetworkManager _gameNetworkManager;
    private SoundManager _soundManager;

    public override void Show(UIManager uiManager)
    {
        base.Show(uiManager);

        for (int i = 0; i < this._playerInRoomCheckRef.Length; i++)
        {
            this._playerInRoomCheckRef[i].SetActive(false);
        }

        for (int i = 0; i < this._playerGO.Length; i++)
        {
            this._playerGO[i].SetActive(false);
        }

        // Index i is used on every per-player array and on CurrentHeroSelections, so a
        // numberOfPlayers larger than any of their lengths throws.
        for (int i = 0; i < this._gameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
        {
            this._playerGO[i].SetActive(true);
            this._playerInRoomCheckRef[i].SetActive(true);
            // White is the not-yet-joined state; UpdateUserMark later switches the same image to
            // green.
            this._playerInRoomCheckImg[i].color = this._whiteColor;

            SetPlayerData(
                i,
                this._gameNetworkManager.CurrentHeroSelections[i].profileData.AvatarSelected,
                this._gameNetworkManager.CurrentHeroSelections[i].profileData.FrameSelected,
                this._gameNetworkManager.CurrentHeroSelections[i].platform);
        }
    }

    /// <summary>
    /// The ids are used directly as list indices, for example avatar 3 picks AvatarSprites[3], so
    /// an id outside a sprite list throws.
    /// </summary>
    private void SetPlayerData(int index, int avatar, int frame, int platform)
    {
        this._playerAvatars[index].sprite = this._profileInfoContainer.AvatarSprites[avatar];
        this._playerFrames[index].sprite = this._profileInfoContainer.FrameSprites[frame];
        this._playerPlatforms[index].sprite = this.platformInfo.platformSprites[platform];
    }

    /// <summary>
    /// update the that this player is joined
    /// change the color of the player image
    /// </summary>
    /// <param name="playerNumber"></param>
    public void UpdateUserMark(int playerNumber)
    {
        EditorTools.EditorDebug.Log("Update mark of player: " + playerNumber);
        this._soundManager.PlayOneShotSound(SoundManager.SoundType.MenuMatchPlayer, string.Empty, string.Empty);
        // The player number starts at 1: player 1 colours slot 0, and 0 would index -1 and throw.
        this._playerInRoomCheckImg[playerNumber - 1].color = this._greenColor;
    }
    private void Awake()
    {
        this.Init();
    }

    private void Init()
    {
        this._gameNetworkManager = GameNetworkManager.Instance;
        this._soundManager = SoundManager.Instance;

        this._playerInRoomCheckRef = new GameObject[this._playerInRoomCheckImg.Length];
        for (int i = 0; i < this._playerInRoomCheckImg.Length; i++)
        {
            this._playerInRoomCheckRef[i] = this._playerInRoomCheckImg[i].gameObject;
        }
        this._greenColor = new Color(25f / 255f, 255f / 255f, 20f / 255f, 1);
        this._whiteColor = new Color(1, 1, 1, 1);
    }
}
