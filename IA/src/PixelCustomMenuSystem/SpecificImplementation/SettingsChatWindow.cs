/*
 * Lets the player choose the chat phrases saved for each dropdown slot. Show loads the saved
 * choices and builds three phrase lists: team, all and end-game. A reward phrase joins its list
 * only when its text matches the localized text of a Chat catalog item the player has. Rows 0 and
 * 1 get the team list, rows 2 and 3 the all list, and later rows the end-game list. Each dropdown
 * is set to its saved phrase and saves a new pick by its localization key. Owned phrases not yet
 * visited get a breadcrumb that is cleared when the dropdown is pressed.
 */
using System;
using I2.Loc;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sirenix.OdinInspector;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class SettingsChatWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private ScriptablePhrases phrases = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private DropDownList[] rows = default;
        [SerializeField] private PanelWindowController settingsTabWindow;

        private SavedPhrases savedPhrases = new SavedPhrases();
        
        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            savedPhrases.Load(phrases);

            var teamPhrase = phrases.GetAllPhrasesTeamGameplay();
            var allPhrase = phrases.GetAllPhrasesAllGameplay();
            var lastPhrase = phrases.GetAllPhrasesAllEndGame();
            var teamPhraseReward = phrases.GetAllPhrasesRewardTeamGameplay();
            var allPhraseReward = phrases.GetAllPhrasesRewardAllGameplay();
            var lastPhraseReward = phrases.GetAllPhrasesRewardAllEndGame();
            var getItemsByCatalogName = SaveDataManager.Data.GetItemsByCatalogName("Chat");

            List<string> catalogPhrases = new List<string>();
            List<string> removeList = new List<string>();
            
            for (int i = 0; i < getItemsByCatalogName.Count; i++) {
               // Catalog item ids become localized text here, which is the form in which reward
               // phrases are matched below.
               catalogPhrases.Add(ScriptLocalization.Get(ScriptablePhrases.prefix + getItemsByCatalogName[i]));
            }

            for(int i = 0; i < teamPhraseReward.Count; i++) {
                if( catalogPhrases.Contains(teamPhraseReward[i]) ) {
                    teamPhrase.Add(teamPhraseReward[i]);
                }
            }

            for (int i = 0; i < allPhraseReward.Count; i++) {
                if (catalogPhrases.Contains(allPhraseReward[i])) {
                    allPhrase.Add(allPhraseReward[i]);
                }
            }

            for (int i = 0; i < lastPhraseReward.Count; i++) {
                if (catalogPhrases.Contains(lastPhraseReward[i])) {
                    lastPhrase.Add(lastPhraseReward[i]);
                }
            }

            //Start Listbox

            for (int i = 0; i < rows.Length; i++) {
                for (int j = 0; j < rows[i].row.Length; j++) {
                    NavegableDropdown tempDropdown = rows[i].row[j];
                    tempDropdown.ClearOptions();
                    if (i <= 1) {
                        tempDropdown.AddOptions(teamPhrase);
                    }
                    else if(i <= 3){
                        tempDropdown.AddOptions(allPhrase);
                    }
                    else {
                        tempDropdown.AddOptions(lastPhrase);
                    }

                    // Saved entries hold localization keys, so the key is localized before being
                    // matched against the option text.
                    tempDropdown.ChangeToValueIfExist(ScriptLocalization.Get(ScriptablePhrases.prefix + savedPhrases.phrases[i][j]));

                    // These copies let each listener keep this row and column. Otherwise the
                    // lambda would capture the shared for-loop variables and see their final
                    // values.
                    int firstIndex = i;
                    int secondIndex = j;

                    tempDropdown.onValueChanged.AddListener(()=> {
                        ChangePhrase(firstIndex, secondIndex, tempDropdown.GetValue());
                    });

                    // Scanning stops at the first option already flagged on an earlier dropdown,
                    // so the options after it in this dropdown are not checked.
                    foreach (var option in tempDropdown.GetDropdown().options) {
                        if (removeList.Contains(option.text)){
                            break;
                        }
                        foreach (var catalogString in catalogPhrases) {
                            if (catalogString == option.text) {
                                // An owned phrase whose key is not in the visited list marks this
                                // dropdown, and pressing the dropdown later records the visit.
                                if (!SaveDataManager.Data.IsElementInVisitedList(GetPhraseKey(catalogString))) {
                                    tempDropdown.ChangeBreadcrumbState(true);
                                    removeList.Add(catalogString);
                                    tempDropdown.onPressEvent.AddListener(() => {
                                        OnPressDropdown(GetPhraseKey(catalogString),tempDropdown);
                                    });
                                }
                                break;
                            }
                        }
                    }
                }
            }

            savedPhrases.Save();
        }
        
        public override void Hide(bool disableCanvas = true) {
            base.Hide(disableCanvas);

            // Removes only the value listeners added in Show, so the next Show does not add a
            // second save handler per dropdown.
            for (int i = 0; i < rows.Length; i++) {
                for (int j = 0; j < rows[i].row.Length; j++) {
                    rows[i].row[j].onValueChanged.RemoveAllListeners();
                }
            }
        }

        private void ChangePhrase(int firstIndex, int secondIndex, string text) {
            // Stores the key rather than the display text, and saves on every change.
            savedPhrases.phrases[firstIndex][secondIndex] = GetPhraseKey(text);
            savedPhrases.Save();
        }

        private void OnPressDropdown(string textConverted, NavegableDropdown navegableDropdown ) {
            navegableDropdown.ChangeBreadcrumbState(false);

            var phrase = new CatalogitemBreadcrump(textConverted, "Chat");
            // Records the visit once, then clears the Chat breadcrumb on settings tab 4 when no
            // Chat items are left to visit.
            if (!SaveDataManager.Data.visitedItems.Contains(phrase)) {
                SaveDataManager.Data.visitedItems.Add(phrase);
                SaveDataManager.Save();
            }
            if (!SaveDataManager.Data.HasThisCatalogItemsToVisit("Chat")) {
                settingsTabWindow.GetTabs()[4].ChangeBreadcrumbState(false);
            }
        }

        /// <summary>
        /// Reverse lookup from localized text to key. It reads every static property of
        /// ScriptLocalization.Phrase and returns the name of the last one whose current value
        /// equals text, or an empty string when none matches. The target passed to GetValue is
        /// ignored for static properties.
        /// </summary>
        private string GetPhraseKey(string text) {
            string wantedKey = string.Empty;
            Type myType = typeof(I2.Loc.ScriptLocalization.Phrase);
            var phraseProperties = myType.GetProperties();
            for (int i = 0; i < phraseProperties.Length; i++) {
                if (text == (string)phraseProperties[i].GetValue(myType, null)) {
                    wantedKey = phraseProperties[i].Name;
                }
            }
            return wantedKey;
        }

        /// <summary>
        /// A wrapper class so the inspector can serialize a row of dropdowns, since Unity does not
        /// serialize nested arrays directly.
        /// </summary>
        [Serializable]
        public class DropDownList
        {
            public NavegableDropdown[] row;
        }
    }
}
