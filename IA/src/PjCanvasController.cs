/*
 * Sets up the player name panels for a match. In single mode, the third and fourth panels are
 * hidden, the first two move to their single-mode positions and the second panel's decoration
 * takes the third-player sprite. Each player's cleaned name is then written into the label of the
 * same index.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PjCanvasController : MonoBehaviour
{
    [SerializeField] private RectTransform pj1;
    [SerializeField] private RectTransform pj2;
    [SerializeField] private RectTransform pj3;
    [SerializeField] private RectTransform pj4;

    [SerializeField] private Vector3 positionPj1Single;
    [SerializeField] private Vector3 positionPj2Single;
    [SerializeField] private Image pj2Decoration;
    [SerializeField] private Sprite pj3Sprite;
    [SerializeField] private TextMeshProUGUI[] playerNames;
    public void Initialize(GameSettings gameSettings, GameNetworkManager GameNetworkManager)
    {
        if (gameSettings.GameNetworkSettings.singleMode)
        {
            pj3.gameObject.SetActive(false);
            pj4.gameObject.SetActive(false);
            pj1.anchoredPosition = positionPj1Single;
            pj2.anchoredPosition = positionPj2Single;
            pj2Decoration.sprite = pj3Sprite;
        }

        // playerNames and CurrentHeroSelections must each hold at least numberOfPlayers entries.
        for (int i = 0; i < GameNetworkManager.CurrentGlobalSelection.numberOfPlayers; i++)
        {
            playerNames[i].text = SaveData.GetCleanUserName(GameNetworkManager.CurrentHeroSelections[i].playerName);
        }
    }

}
