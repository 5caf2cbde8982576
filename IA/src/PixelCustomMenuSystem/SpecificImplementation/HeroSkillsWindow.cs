/*
 * Shows the selected hero's four skill titles and one detailed skill made of a sprite, a
 * description and two info columns. Show binds each skill button's hover to OnHover with that
 * button's index, and binds hero changes to InitHeroSkillsWindow. It then resets the selection to
 * skill 0 and fills the window. The hover index is cast straight to SkillTypes, so button order
 * must match the enum order.
 */
using DG.Tweening;
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class HeroSkillsWindow : GenericWindowController
    {
        #region Attributes

        [SerializeField] private VisualElementController[] skillButtons;
        [SerializeField] private UnityEngine.UI.Image currentSkillImage;
        [SerializeField] private TMPro.TextMeshProUGUI offensiveSkill1Title;
        [SerializeField] private TMPro.TextMeshProUGUI offensiveSkill2Title;
        [SerializeField] private TMPro.TextMeshProUGUI defensiveSkill1Title;
        [SerializeField] private TMPro.TextMeshProUGUI defensiveSkill2Title;
        [SerializeField] private TMPro.TextMeshProUGUI currentSkillDesc;
        [SerializeField] private TMPro.TextMeshProUGUI infoColumn1;
        [SerializeField] private TMPro.TextMeshProUGUI infoColumn2;
        [SerializeField] private SkillInfoScriptable skillInfo; 

        private int currentHeroIndex;
        private int currentSelectedSkill;
        #endregion

        #region Callbacks

        private void OnSelectedSkill(SkillInfoScriptable.SkillTypes selectedSkill)
        {
            string heroName = HeroNames.GetHeroByIndex(currentHeroIndex).ToString();

            // Skill sprites are stored flat, four per hero; for example, hero 2 with skill value 3
            // reads entry 2 * 4 + 3 = 11.
            int skillsDescriptionIndex = currentHeroIndex * 4 + (int)selectedSkill;
            
            currentSkillImage.sprite = skillInfo.HeroSkillsSprite[skillsDescriptionIndex];
            currentSkillDesc.DOText(skillInfo.GetSkillDesc(heroName,selectedSkill), 0.3f);
            infoColumn1.text = skillInfo.GetSkillCol1(heroName, selectedSkill);
            infoColumn2.text = skillInfo.GetSkillCol2(heroName, selectedSkill);
        }

        #endregion

        #region Unity Callbacks

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);

            for (int i = 0; i < skillButtons.Length; i++)
            {
                // Copies the loop variable so each closure keeps its own button index instead of
                // the final value of i.
                int indexer = i;
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => { OnHover(indexer); }, skillButtons[indexer].onHoverEvent);
            }
            
            EventActionListHelper.AddAndBindToAction(subscribedEvents, InitHeroSkillsWindow, WindowAction.onChangeHeroAtHeroWindow);
            // Every Show starts on skill 0, whatever was hovered before.
            currentSelectedSkill = 0;
            InitHeroSkillsWindow();
        }

        #endregion
        
        private void InitHeroSkillsWindow()
        {
            currentHeroIndex = HeroPanelWindowController.GetCurrentHeroIndex();
            string heroName = HeroNames.GetHeroByIndex(currentHeroIndex).ToString();
            
            defensiveSkill1Title.DOText(skillInfo.GetSkillTitle(heroName,SkillInfoScriptable.SkillTypes.DefensiveBasic), 0.3f);
            offensiveSkill1Title.DOText(skillInfo.GetSkillTitle(heroName,SkillInfoScriptable.SkillTypes.OffensiveBasic), 0.3f);
            defensiveSkill2Title.DOText(skillInfo.GetSkillTitle(heroName,SkillInfoScriptable.SkillTypes.DefensiveUltimate), 0.3f);
            offensiveSkill2Title.DOText(skillInfo.GetSkillTitle(heroName,SkillInfoScriptable.SkillTypes.OffensiveUltimate), 0.3f);
            
            // Reapplies the stored selection, so switching hero keeps the same skill slot
            // highlighted.
            OnSelectedSkill((SkillInfoScriptable.SkillTypes)currentSelectedSkill);
        }

        private void OnHover(int index)
        {
            currentSelectedSkill = index;
            OnSelectedSkill((SkillInfoScriptable.SkillTypes)index);

        }
        
        

    }
}
