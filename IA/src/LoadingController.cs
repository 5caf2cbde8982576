/*
 * Fills the loading screen with each player's hero name, user name, level, frame, avatar and
 * league badge, then shows it. When ChangeVisibility is called with true, it reads match state
 * from GameNetworkManager. Single mode hides the pj2 and pj4 slots, and tutorial or online
 * friendly games hide every league and level panel. Each of the first numberOfPlayers hero
 * selections is then written into the UI arrays at a slot taken from its player number. When
 * called with false, it skips all of this and only deactivates the object.
 */
using System;
using PixelCustomMenuSystem.SpecificImplementation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{
    public GameObject pj1;
    public GameObject pj2;
    public GameObject pj3;
    public GameObject pj4;

    [SerializeField] private HeroInfoScriptable heroInfo;
    [SerializeField] private ProfileInfoScriptable profileInfo;
    [SerializeField] private LeagueInfoScriptable leagueInfo;
    [SerializeField] private Image[] _frames;
    [SerializeField] private Image[] _avatars;
    [SerializeField] private TextMeshProUGUI[] _heroNames;
    [SerializeField] private TextMeshProUGUI[] _userNames;
    [SerializeField] private TextMeshProUGUI[] _playerLevel;
    [SerializeField] private Image[] _rangeImages;
    [SerializeField] private GameObject[] _leaguePanels;
    [SerializeField] private GameObject[] _levelPanels;
    public void ChangeVisibility(bool state)
    {
        if (state)// si se esta activando el gameobject del canvas            
        {
            if(GameNetworkManager.Instance.GameSettings.GameNetworkSettings.singleMode) 
            {
                pj2.SetActive(false);
                pj4.SetActive(false);
            }
            if (GameNetworkManager.Instance.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.Tutorial || 
                GameNetworkManager.Instance.GameSettings.MatchSettings.CurrentGameType == Match.Settings.GameType.OnlineFriendly)
            {
                DisablePanel(_leaguePanels);
                DisablePanel(_levelPanels);
            }
            // Any mode other than OneVsOne shifts the UI slot by two. For example, player number 1
            // maps to index 0 in OneVsOne and to index 2 otherwise, so every array needs entries
            // for the shifted indices.
            int numberToAdd = GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers != global::Settings.GameNetwork.PlayerNumber.OneVsOne ? 2 :0;
            for (int i = 0; i < GameNetworkManager.Instance.CurrentGlobalSelection.numberOfPlayers; i++)
            {
                // Player numbers are treated as 1-based, so subtracting one gives a 0-based slot.
                int playerNumber =GameNetworkManager.Instance.CurrentHeroSelections[i].playerNumber - 1;
                _heroNames[playerNumber + numberToAdd].text = HeroNames
                    .GetHeroByIndex(GameNetworkManager.Instance.CurrentHeroSelections[i].numberCharacter).ToString();
                _userNames[playerNumber + numberToAdd].text = SaveData.GetCleanUserName(
                    GameNetworkManager.Instance.CurrentHeroSelections[i].playerName);
                _playerLevel[playerNumber + numberToAdd].text =
                    GameNetworkManager.Instance.CurrentHeroSelections[i].playerExp;
                // FrameSelected and AvatarSelected index straight into the profile sprite
                // collections, so they must fall within those ranges.
                _frames[playerNumber + numberToAdd].sprite = profileInfo.FrameSprites[
                    GameNetworkManager.Instance.CurrentHeroSelections[i].profileData.FrameSelected];
                _avatars[playerNumber + numberToAdd].sprite = profileInfo.AvatarSprites[
                    GameNetworkManager.Instance.CurrentHeroSelections[i].profileData.AvatarSelected];
                // A currentElo of -1 hides the badge. Otherwise, the leagues Bronze through God
                // map in order to leagueSprites indices 0 to 6.
                if (GameNetworkManager.Instance.CurrentHeroSelections[i].currentElo != -1)
                {
                        switch(WoRTools.GetLeagueTypeByELO(GameNetworkManager.Instance.CurrentHeroSelections[i].currentElo))
                        {
                            case WoRTools.LeagueName.Bronze:
                                _rangeImages[playerNumber+numberToAdd].sprite = leagueInfo.leagueSprites[0];
                                break;
                            case WoRTools.LeagueName.Silver:
                                _rangeImages[playerNumber+numberToAdd].sprite = leagueInfo.leagueSprites[1];
                                break;
                            case WoRTools.LeagueName.Gold:
                                _rangeImages[playerNumber+numberToAdd].sprite = leagueInfo.leagueSprites[2];
                                break;
                            case WoRTools.LeagueName.Platinum:
                                _rangeImages[playerNumber+numberToAdd].sprite = leagueInfo.leagueSprites[3];
                                break;
                            case WoRTools.LeagueName.Diamond:
                                _rangeImages[playerNumber+numberToAdd].sprite = leagueInfo.leagueSprites[4];
                                break;
                            case WoRTools.LeagueName.Demigod:
                                _rangeImages[playerNumber+numberToAdd].sprite = leagueInfo.leagueSprites[5];
                                break;
                            case WoRTools.LeagueName.God:
                                _rangeImages[playerNumber+numberToAdd].sprite = leagueInfo.leagueSprites[6];
                                break;
                            default:
                                // Any other league value throws here, before gameObject.SetActive
                                // runs, so the screen is not shown.
                                throw new ArgumentOutOfRangeException();
                        }
                }
                else
                {
                    _rangeImages[playerNumber+numberToAdd].gameObject.SetActive(false);
                }
            }
        }
        // Activation comes last, after every slot is filled; for false this is the only step.
        gameObject.SetActive(state);
    }

    /// <summary>
    /// Deactivates every GameObject in the given array.
    /// </summary>
    private void DisablePanel(GameObject[] panels)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            panels[i].SetActive(false);
        }
    }
    
}
