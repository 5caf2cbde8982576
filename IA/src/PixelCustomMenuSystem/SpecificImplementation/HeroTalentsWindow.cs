/*
 * Shows the current hero's talents: each slot's name and icon, and the description of the hovered
 * slot, which is typed in with a DOTween text animation. Show binds one hover handler per button
 * and rebuilds everything when the hero changes. UI slot numbers pass through
 * TalentIndexConvertion before they reach the talent data, so the screen order can differ from the
 * data order.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using DG.Tweening;
using PixelCustomMenuSystem;

namespace PixelCustomMenuSystem.SpecificImplementation
{
	public class HeroTalentsWindow : GenericWindowController
	{
        [SerializeField] private VisualElementController[] talentButtons;
        [SerializeField] private TalentData talentData;
        [SerializeField] private TextMeshProUGUI talentDescr;
        [SerializeField] private Image[] talentIconImages;
        [SerializeField] private TextMeshProUGUI[] talentNameText;
        private int currentSelectedTalentIndex;
        private int currentHeroIndex;

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            // The description starts on the first slot each time the window opens.
            currentSelectedTalentIndex = 0;

            for (int i = 0; i < talentButtons.Length; i++)
            {
                // The copy gives each hover lambda its own slot index.
                int temp = i;
                EventActionListHelper.AddAndBindToAction(subscribedEvents, () => OnHoverTalent(temp), talentButtons[temp].onHoverEvent);
            }

            // A hero change refreshes names, icons and text but keeps the currently selected slot.
            EventActionListHelper.AddAndBindToAction(subscribedEvents, InitHeroTalentsWindow, WindowAction.onChangeHeroAtHeroWindow);
            InitHeroTalentsWindow();
        }

        private void InitHeroTalentsWindow()
        {
            // The hero index is stored so that hover updates can rebuild the text without asking
            // again.
            currentHeroIndex = HeroPanelWindowController.GetCurrentHeroIndex();
            var currentHero = HeroNames.GetHeroByIndex(currentHeroIndex).ToString();

            UpdateTalentsNames(currentHero);
            UpdateTalentIcons(currentHero);
            UpdateTalentText(currentHero, currentSelectedTalentIndex);
        }

        public void UpdateTalentText(string currentHero, int talentIndex)
        {
            // The description is animated in over 0.3 seconds, and each hover starts a new
            // animation.
            talentDescr.DOText(talentData.GetTalentDescription(currentHero, talentData.GetTalentByIndex(TalentIndexConvertion(talentIndex))), 0.3f);
        }

        private void UpdateTalentsNames(string currentHero)
        {
            for (int i = 0; i < talentNameText.Length; i++)
            {
                talentNameText[i].text = talentData.GetTalentTitle(currentHero, talentData.GetTalentByIndex(TalentIndexConvertion(i)));
            }
        }

        private void UpdateTalentIcons(string currentHero)
        {
            for (int i = 0; i < talentIconImages.Length; i++)
            {
                talentIconImages[i].sprite = talentData.GetTalentSprite(currentHero, talentData.GetTalentByIndex(TalentIndexConvertion(i)));
            }
        }

        private void OnHoverTalent(int talentIndex)
        {
            currentSelectedTalentIndex = talentIndex;
            UpdateTalentText(HeroNames.GetHeroByIndex(currentHeroIndex).ToString(), currentSelectedTalentIndex);
        }

        /// <summary>
        /// Maps a UI slot to a talent data index through a fixed table: slot 2 gives 6, slot 4
        /// gives 0, slots 8 and 9 map to themselves, and any value outside 0 to 9 gives -1.
        /// </summary>
        private int TalentIndexConvertion(int previousIndex)
        {
            var convertedIndex = -1;

            //example: previousIndex == 1 is driller and second talent for the ui
            //but driller in talentdata is index == 3

            if (previousIndex == 0) convertedIndex = 2;
            else if (previousIndex == 1) convertedIndex = 3;
            else if (previousIndex == 2) convertedIndex = 6;
            else if (previousIndex == 3) convertedIndex = 7;
            else if (previousIndex == 4) convertedIndex = 0;
            else if (previousIndex == 5) convertedIndex = 1;
            else if (previousIndex == 6) convertedIndex = 4;
            else if (previousIndex == 7) convertedIndex = 5;
            else if (previousIndex == 8) convertedIndex = 8;
            else if (previousIndex == 9) convertedIndex = 9;

            return convertedIndex;
        }
	}
}
