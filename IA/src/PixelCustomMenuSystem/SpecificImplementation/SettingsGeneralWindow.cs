/*
 * Sets up the general settings on each show. The bad word filter checkbox is stored as 0 or 1 in
 * PlayerPrefs. The AI difficulty dropdown's pick is stored as text and also applied to the network
 * game settings. The crossplay checkbox object is destroyed on show, and after a short delay a
 * flag makes the next LateUpdate call SearchElements once. Hide removes the value listeners added
 * in Show.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using Sirenix.OdinInspector;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class SettingsGeneralWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private NavegableCheckBox badWordFilterComponent = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private NavegableDropdown iaDifficultyDropdown = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private NavegableCheckBox disableCrossplay = default;

        private bool exitRecalculate = false;

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);
            // The filter is on when no value is stored yet; otherwise any nonzero stored int turns
            // it on.
            InitCheckbox(PlayerPrefs.HasKey("BadWordFilter"), badWordFilterComponent, ChangeBadWordFilter, System.Convert.ToBoolean(PlayerPrefs.GetInt("BadWordFilter")), true);
            InitDifficulty();

            if (disableCrossplay != null) {
                Destroy(disableCrossplay.gameObject);
            }
            // Unity defers Destroy to the end of the frame, so SearchElements runs only after the
            // 0.1 s delay, by which time the destroyed checkbox is gone.
            Invoke("DelayRecalculate", 0.1f);
        }

        private void DelayRecalculate() {
            exitRecalculate = true;
        }

        /// <summary>
        /// Consumes the flag so that SearchElements runs once per delayed request, not every frame.
        /// </summary>
        private void LateUpdate() {
            if (!exitRecalculate) {
                return;
            }

            exitRecalculate = false;
            SearchElements();
        }

        public override void Hide(bool disableCanvas = true) {
            base.Hide(disableCanvas);
            badWordFilterComponent.onValueChanged.RemoveAllListeners();
            iaDifficultyDropdown.onValueChanged.RemoveAllListeners();
            disableCrossplay.onValueChanged.RemoveAllListeners();
        }

        private static void InitCheckbox(bool isEnable, NavegableCheckBox component, UnityEngine.Events.UnityAction onChangeMethod, bool enabledValue = true, bool defaultValue = false) {
            if (isEnable) {
                component.isOn = enabledValue;
            }
            else {
                component.isOn = defaultValue;
            }

            component.onValueChanged.AddListener(onChangeMethod);
        }

        private void InitDifficulty() {
            var items = new System.Collections.Generic.List<string>();
            var namesValues = System.Enum.GetValues(typeof(HeroController.EntityTypes));
            // Starts at 1, leaving out the enum's first value, so the option at dropdown index k
            // is enum position k + 1.
            for (int i = 1; i < namesValues.Length; i++) {
                items.Add(I2.Loc.ScriptLocalization.Get("Play/" + namesValues.GetValue(i)));           
            }

            iaDifficultyDropdown.ClearOptions();
            iaDifficultyDropdown.AddOptions(items);

            // The stored text selects its option if present; with nothing stored, the AIEasy name
            // is tried instead.
            if (PlayerPrefs.HasKey("IAMatchmakingDifficulty")) {
                iaDifficultyDropdown.ChangeToValueIfExist(PlayerPrefs.GetString("IAMatchmakingDifficulty"));
            }
            else {
                iaDifficultyDropdown.ChangeToValueIfExist(HeroController.EntityTypes.AIEasy.ToString());
            }

            iaDifficultyDropdown.onValueChanged.AddListener(ChangeIAMatchmakingDifficulty);

        }

        private void ChangeBadWordFilter() {
            if (badWordFilterComponent.isOn) {
                PlayerPrefs.SetInt("BadWordFilter", 1);
            }
            else {
                PlayerPrefs.SetInt("BadWordFilter", 0);
            }
        }

        private void ChangeIAMatchmakingDifficulty() {
            var newValue = iaDifficultyDropdown.GetValue();
            PlayerPrefs.SetString("IAMatchmakingDifficulty", newValue);
            // Adds 1 to undo the skipped first enum value, so dropdown index 0 becomes EntityTypes
            // value 1. This matches the option order only if the enum's values run 0, 1, 2 in
            // declaration order.
            GameNetworkManager.Instance.GameSettings.IASettings.ControllingEntity = (HeroController.EntityTypes)(iaDifficultyDropdown.GetIndex()+1);
        }

        private void ChangeDisableCrossplay() {
            if (disableCrossplay.isOn) {
                PlayerPrefs.SetInt("DisabledCrossplay", 1);
            }
            else {
                PlayerPrefs.SetInt("DisabledCrossplay", 0);
            }
        }
    }
}
