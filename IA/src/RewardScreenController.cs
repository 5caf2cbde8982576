/*
 * Plays the reward screen for the local player after a match: experience gained with hero and
 * account level bars, then gold, then diamonds and a chest when there are any. Awake hides the
 * hero, account and reward panels so nothing shows before StartRewardPhase runs. StartRewardPhase
 * is a coroutine the caller yields on. It stores the callback data that every later step reads, so
 * those helpers must not run before it. Previous experience is found by subtracting this match's
 * gain from the saved totals, which therefore already include it.
 */
using System.Collections;
using PixelCustomMenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;
using PixelCustomMenuSystem.SpecificImplementation;

using EditorTools;
using UnityEngine.SceneManagement;

using DG.Tweening;

public class RewardScreenController : MonoBehaviour
{
    [Header("Data")]
    [SerializeField] private HeroInfoScriptable heroInfo;
    [SerializeField] private ChestInfoScriptable chestInfoContainer;
    [SerializeField] private ProfileInfoScriptable profileInfo;

    [Header("Experience")]
    [SerializeField] private GameObject experienceWonPanel;

    [SerializeField] private TextMeshProUGUI experienceWonText;

    [SerializeField] private GameObject userPanel;
    [SerializeField] private Image currentUserExperienceBar;
    [SerializeField] private LevelUpEffectController currentUserLevelUpEffectController;
    [SerializeField] private TextMeshProUGUI userLevelText;
    [SerializeField] private Image userAvatar;
    [SerializeField] private Image userFrame;

    [SerializeField] private GameObject heroPanel;
    [SerializeField] private Image currentHeroImage;
    [SerializeField] private Image currentHeroExperienceBar;
    [SerializeField] private LevelUpEffectController currentHeroLevelUpEffectController;
    [SerializeField] private TextMeshProUGUI heroLevelText;

    [Header("Gold")]
    [SerializeField] private GameObject goldRewardPanel;

    [SerializeField] private TextMeshProUGUI goldTotalWonText;
    [SerializeField] private TextMeshProUGUI[] goldRewardResumeTexts;

    [Header("Diamonds")]
    [SerializeField] private GameObject diamondRewardPanel;
    [SerializeField] private TextMeshProUGUI diamondRewardText;

    [Header("Chest")]
    [SerializeField] private GameObject chestPanel;
    [SerializeField] private Image chestPanelImage;
    [SerializeField] private TextMeshProUGUI chestPanelDesc;

    private EndMatchCallbackData endMatchCallback;

    /// <summary>
    /// Pairs a chest sprite with its localized name; GetChestInfo returns the default, with both
    /// fields null, for an unrecognised chest name.
    /// </summary>
    public struct ChestInfo
    {
        public Sprite sprite;
        public string name;
    }

    private void Awake()
    {
        InitHeroPanel();
        InitAccountPanel();
        InitRewardPanel();
    }

    private void InitHeroPanel()
    {
        heroPanel.SetActive(false);
    }
    private void InitAccountPanel()
    {
        userPanel.SetActive(false);
    }
    private void InitRewardPanel()
    {
        goldRewardPanel.SetActive(false);
        diamondRewardPanel.SetActive(false);
        chestPanel.SetActive(false);
    }

    /// <summary>
    /// After the sync wait, one panel appears per TimeBetweenPanels, and the final wait holds the
    /// screen for TimeToShowAllRewards. For example, with TimeBetweenPanels 1, TimeToShowAllRewards
    /// 3, and both diamonds and a chest, the phase lasts 6 seconds after the sync; with neither it
    /// lasts 4.
    /// </summary>
    public IEnumerator StartRewardPhase(GameSettings gameSettings, Match match, EndMatchCallbackData callBackData)
    {
        this.endMatchCallback = callBackData;
        yield return new WaitForPlayfabSync();
        ExperienceSection(match);
        yield return new WaitForSeconds(gameSettings.EndGameSettings.TimeBetweenPanels);
        GoldRewardPanel();
        // Diamonds come from the character level-up rewards, while the gold panel uses the player
        // level-up rewards.
        if (endMatchCallback.CharacterLevelUpRewards.Diamonds > 0)
        {
            yield return new WaitForSeconds(gameSettings.EndGameSettings.TimeBetweenPanels);
            diamondRewardPanel.SetActive(true);
            DiamondPanel();
        }
        if (!string.IsNullOrEmpty(endMatchCallback.RandomChest))
        {
            yield return new WaitForSeconds(gameSettings.EndGameSettings.TimeBetweenPanels);
            chestPanel.SetActive(true);
            ChestPanel();
        }
        yield return new WaitForSeconds(gameSettings.EndGameSettings.TimeToShowAllRewards);
    }

    private void ExperienceSection(Match match)
    {
        experienceWonPanel.SetActive(true);
        // The three experience parts are added into one figure; the test data of 100, 100 and 100
        // shows as "+ 300".
        experienceWonText.text = "+ " + (this.endMatchCallback.BaseExperience + this.endMatchCallback.PonderagedExperience + this.endMatchCallback.WinExperience);
        this.HandleHeroPanel(match);
        this.HandleUserPanel();
    }

    private void HandleHeroPanel(Match match)
    {
        // Uses the first local hero: its character number indexes the portrait list, and its
        // character name keys the saved experience in the first player's entry.
        var currentHero = match.GetLocalHeroCharacter(0);
        int heroReference = currentHero.GetCharacterNumber();
        currentHeroImage.sprite = this.heroInfo.HeroPortraits[heroReference];


        var characterName = match.GetLocalHeroCharacter(0).GetCharacterName();

        var data = SaveDataManager.Data;
        var wonExp = this.endMatchCallback.BaseExperience + this.endMatchCallback.PonderagedExperience + this.endMatchCallback.WinExperience;
        // The saved experience already includes this match, so subtracting the gain gives the
        // value before the match.
        var prevExperience = data.Players[0][characterName].Experience - wonExp;
        this.HandleExperience(currentHeroExperienceBar, heroLevelText, prevExperience, wonExp, currentHeroLevelUpEffectController);



        heroPanel.SetActive(true);
        // DOTween fades the portrait's alpha to 1 over half a second.
        currentHeroImage.DOFade(1f, 0.5f);

    }
    private void HandleUserPanel()
    {
        var data = SaveDataManager.Data;
        userAvatar.sprite = profileInfo.AvatarSprites[data.ProfileInfo.AvatarSelected];
        userFrame.sprite = profileInfo.FrameSprites[data.ProfileInfo.FrameSelected];
        var wonExp = this.endMatchCallback.BaseExperience + this.endMatchCallback.PonderagedExperience + this.endMatchCallback.WinExperience;
        var prevExperience = data.PlayerExperience - wonExp;
        this.HandleExperience(currentUserExperienceBar, userLevelText, prevExperience, wonExp, currentUserLevelUpEffectController);
        userPanel.SetActive(true);
    }

    /// <summary>
    /// Compares the levels for the experience before and after the match and plays the level-up
    /// effect once whenever the level rose, even by several levels. The bar shows progress within
    /// the new level from the after-match total. The bar and the level text are each skipped when
    /// null.
    /// </summary>
    private void HandleExperience(Image bar, TextMeshProUGUI levelText, int prevExperience, int expWon, LevelUpEffectController levelUp)
    {

        var expAfterMatch = prevExperience + expWon;
        var levelPrew = SaveDataManager.GetLevel(prevExperience);
        var newLevel = SaveDataManager.GetLevel(prevExperience + expWon);

        if (levelPrew < newLevel)
        {
            levelUp.DoLevelUp();
        }
        var currentLevelExperience = SaveDataManager.GetAmountExperienceOfLevel(newLevel);
        var expToNextLevel = SaveDataManager.GetExperienceToNextLevel(prevExperience + expWon);
        var barAmount = SaveDataManager.GetPercentageCurrentLevel(expAfterMatch, expToNextLevel);
        if (bar != null)
        {
            bar.fillAmount = barAmount;
        }
        if (levelText != null)
        {
            levelText.text = newLevel.ToString();
        }

    }

    private void GoldRewardPanel()
    {
        goldRewardPanel.SetActive(true);
        var levelUpRewards = this.endMatchCallback.PlayerLevelUpRewards;
        // The total adds base, performance, win and level-up gold; with the test data it is 500 +
        // 300 + 200 + 200 = 1200.
        var total = this.endMatchCallback.BaseMoney + this.endMatchCallback.PonderagedMoney + this.endMatchCallback.WinMoney + levelUpRewards.Gold;
        this.goldTotalWonText.text = $"+{total}";
        this.goldRewardResumeTexts[0].text = "+" + this.endMatchCallback.BaseMoney.ToString() + " " + I2.Loc.ScriptLocalization.Gameplay.RewardsMode;
        this.goldRewardResumeTexts[1].text = "+" + this.endMatchCallback.PonderagedMoney.ToString() + " " + I2.Loc.ScriptLocalization.Gameplay.RewardsPerformance;
        // The breakdown needs four texts. The win line is hidden when WinMoney is not positive,
        // and the level-up line shows only when PlayerLevelup is true and its gold is positive.
        if (this.endMatchCallback.WinMoney > 0)
        {
            this.goldRewardResumeTexts[2].text = "+" + this.endMatchCallback.WinMoney.ToString() + " " + I2.Loc.ScriptLocalization.Gameplay.RewardsWin;
        }
        else
        {
            this.goldRewardResumeTexts[2].gameObject.SetActive(false);
        }

        if (this.endMatchCallback.PlayerLevelup == true && levelUpRewards.Gold > 0)
        {
            this.goldRewardResumeTexts[3].text = "+" + levelUpRewards.Gold.ToString() + " " + I2.Loc.ScriptLocalization.Gameplay.RewardsGold;
        }
        else
        {
            this.goldRewardResumeTexts[3].gameObject.SetActive(false);
        }

    }

    private void DiamondPanel()
    {
        var levelUpRewards = this.endMatchCallback.CharacterLevelUpRewards;

        diamondRewardText.text = "+" + levelUpRewards.Diamonds;
    }

    private void ChestPanel()
    {
        // Only the description and the sprite are set; an unrecognised chest name gives a null
        // sprite from GetChestInfo.
        if (this.endMatchCallback.RandomChest != null && this.endMatchCallback.RandomChest.Length > 0)
        {
            var chestInfo = GetChestInfo(this.endMatchCallback.RandomChest);
            this.chestPanelDesc.text = I2.Loc.ScriptLocalization.Gameplay.RewardsLucky;
            this.chestPanelImage.sprite = chestInfo.sprite;
        }
    }

    private ChestInfo GetChestInfo(string chestName)
    {
        var result = new ChestInfo();
        // Four chest names map to chestSprites 0 to 3, so the container needs at least four
        // sprites; any other name leaves the result at its default.
        switch (chestName)
        {
            case "greenChest":
                result.name = I2.Loc.ScriptLocalization.Chest.Chest1Name;
                result.sprite = chestInfoContainer.chestSprites[0];
                break;
            case "blueChest":
                result.name = I2.Loc.ScriptLocalization.Chest.Chest2Name;
                result.sprite = chestInfoContainer.chestSprites[1];
                break;
            case "purpleChest":
                result.name = I2.Loc.ScriptLocalization.Chest.Chest3Name;
                result.sprite = chestInfoContainer.chestSprites[2];
                break;
            case "orangeChest":
                result.name = I2.Loc.ScriptLocalization.Chest.Chest4Name;
                result.sprite = chestInfoContainer.chestSprites[3];
                break;
        }
        return result;
    }
}
