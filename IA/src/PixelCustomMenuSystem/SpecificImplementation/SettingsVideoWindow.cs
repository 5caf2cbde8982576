/*
 * A video settings window that, on Show, loads the current screen and quality state and saved
 * PlayerPrefs into a dropdown, five checkboxes and a slider, then attaches handlers that apply
 * each change and save it. Hide clears the listeners on all seven controls, so each Show starts
 * from a clean set and handlers do not stack. The anisotropic, shadow and vsync handlers flip the
 * engine setting rather than reading their checkbox, so the box and the engine agree only because
 * Show first sets each box from the engine. Ambient occlusion is only saved and announced through
 * a static event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.Events;
using System;
using Sirenix.OdinInspector;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class SettingsVideoWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters")]
        [SerializeField, Space(10)] private NavegableDropdown resolutionComponent;
        [BoxGroup("Class Parameters"), Space(10), SerializeField] private NavegableCheckBox fullScreenComponent;
        [BoxGroup("Class Parameters"), Space(10), SerializeField] private NavegableCheckBox anisotropicComponent;
        [BoxGroup("Class Parameters"), Space(10), SerializeField] private NavegableCheckBox shadowComponent;
        [BoxGroup("Class Parameters"), Space(10), SerializeField] private NavegableCheckBox ambienOcclusionComponent;
        [BoxGroup("Class Parameters"), Space(10), SerializeField] private NavegableCheckBox vsyncComponent;
        [BoxGroup("Class Parameters"), Space(10), SerializeField] private NavegableSlider fpsLimit;

        /// <summary>
        /// Static, so one event is shared by every instance; it fires after the ambient occlusion
        /// preference has been written.
        /// </summary>
        public static UnityEvent onChangeAmbienOcclusionStatic = new UnityEvent();

        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);
            InitResolution();
            InitCheckbox(Screen.fullScreen, fullScreenComponent, ChangeFullScreen);
            InitCheckbox(QualitySettings.anisotropicFiltering == AnisotropicFiltering.ForceEnable, anisotropicComponent, ChangeAnisotropic);
            InitCheckbox(QualitySettings.shadows != ShadowQuality.Disable, shadowComponent, ChangeShadows);
            // Convert.ToBoolean turns any nonzero stored int into true. If the key was never
            // saved, the box falls back to defaultValue and shows on, but nothing is written until
            // the user toggles it.
            InitCheckbox(PlayerPrefs.HasKey("AmbientOcclusion"), ambienOcclusionComponent, ChangeAmbientOcclusion, System.Convert.ToBoolean(PlayerPrefs.GetInt("AmbientOcclusion")), true);
            InitCheckbox(QualitySettings.vSyncCount > 0, vsyncComponent, ChangeVSync);
            InitFPS();
        }

        public override void Hide(bool disableCanvas = true)
        {
            base.Hide(disableCanvas);
            resolutionComponent.onValueChanged.RemoveAllListeners();
            fullScreenComponent.onValueChanged.RemoveAllListeners();
            anisotropicComponent.onValueChanged.RemoveAllListeners();
            shadowComponent.onValueChanged.RemoveAllListeners();
            ambienOcclusionComponent.onValueChanged.RemoveAllListeners();
            vsyncComponent.onValueChanged.RemoveAllListeners();
            fpsLimit.onValueChanged.RemoveAllListeners();
        }

        private void InitResolution()
        {
            var resArray = Screen.resolutions;
            // Duplicates are removed on the full ToString text, which still includes the refresh
            // rate.
            HashSet<string> resolutionOptions = new HashSet<string>(resArray.Select(obj => obj.ToString()));
            var optionLIst = resolutionOptions.ToList();

            for (int i = 0; i < optionLIst.Count; i++)
            {
                // The text "1920 x 1080 @ 60Hz" becomes "1920x1080@60Hz" and then "1920x1080".
                // This is the form that ChangeResolution splits on 'x'.
                optionLIst[i] = optionLIst[i].Replace(" ", string.Empty).Split('@')[0];
            }
            // Reverses the enumerated order. Unity lists smaller resolutions first, so larger ones
            // end up at the top of the dropdown.
            optionLIst.Reverse();
            resolutionComponent.ClearOptions();
            resolutionComponent.AddOptions(optionLIst);

            if (PlayerPrefs.HasKey("Resolution"))
            {
                // The saved string was written by ChangeResolution in the same WxH form as the
                // options.
                resolutionComponent.ChangeToValueIfExist(PlayerPrefs.GetString("Resolution"));
            }
            subscribedEvents.AddAndBindToAction(ChangeResolution, resolutionComponent.onValueChanged);
        }

        /// <summary>
        /// isEnable picks enabledValue or defaultValue. The listener is added only after isOn is
        /// set, so this first assignment cannot reach onChangeMethod.
        /// </summary>
        private static void InitCheckbox(bool isEnable, NavegableCheckBox component, UnityAction onChangeMethod, bool enabledValue = true, bool defaultValue = false)
        {
            if (isEnable)
            {
                component.isOn = enabledValue;
            }
            else
            {
                component.isOn = defaultValue;
            }
            component.onValueChanged.AddListener(onChangeMethod);
        }

        private void InitFPS()
        {
            if (PlayerPrefs.HasKey("FPSLimit"))
            {
                fpsLimit.SetValue(PlayerPrefs.GetInt("FPSLimit").ToString());
            }
            else
            {
                // First run only: the default of 60 goes through the slider as text. It is then
                // read back, applied to targetFrameRate and saved.
                fpsLimit.SetValue("60");
                Application.targetFrameRate = int.Parse(fpsLimit.GetValue());
                PlayerPrefs.SetInt("FPSLimit", int.Parse(fpsLimit.GetValue()));
            }
            fpsLimit.onValueChanged.AddListener(ChangeFPSLimit);
        }

        private void ChangeResolution()
        {
            string resolutionString = resolutionComponent.GetValue();
            PlayerPrefs.SetString("Resolution", resolutionString);
            // For example, "1280x720" gives 1280 and 720. The current fullscreen mode is kept.
            string[] Resolution = resolutionString.Split('x');
            int ResolutionX = int.Parse(Resolution[0]);
            int ResolutionY = int.Parse(Resolution[1]);
            Screen.SetResolution(ResolutionX, ResolutionY, Screen.fullScreen);
        }

        private void ChangeFullScreen()
        {
            // Keeps the current width and height and changes only the fullscreen flag.
            Screen.SetResolution(Screen.width, Screen.height, fullScreenComponent.isOn);
        }

        private static void ChangeAnisotropic()
        {
            // Flips the engine setting instead of reading the checkbox. The saved int matches the
            // enum value: Disable is 0 and ForceEnable is 2.
            if (QualitySettings.anisotropicFiltering == AnisotropicFiltering.ForceEnable)
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                PlayerPrefs.SetInt("Anisotropic", 0);
            }
            else
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                PlayerPrefs.SetInt("Anisotropic", 2);
            }
        }

        private static void ChangeShadows()
        {
            if (QualitySettings.shadows == ShadowQuality.Disable)
            {
                // The saved values match ShadowQuality's enum: All is 2 and Disable is 0.
                QualitySettings.shadows = ShadowQuality.All;
                PlayerPrefs.SetInt("Shadows", 2);
            }
            else
            {
                QualitySettings.shadows = ShadowQuality.Disable;
                PlayerPrefs.SetInt("Shadows", 0);
            }
        }

        private void ChangeAmbientOcclusion()
        {
            if (ambienOcclusionComponent.isOn)
            {
                PlayerPrefs.SetInt("AmbientOcclusion", 1);
            }
            else
            {
                PlayerPrefs.SetInt("AmbientOcclusion", 0);
            }

            // Raised after the value is saved, so listeners that read the AmbientOcclusion key get
            // the new value.
            onChangeAmbienOcclusionStatic.InvokeIfNotNull();
        }

        private static void ChangeVSync()
        {
            // A vSyncCount of 1 waits for every vertical blank, and 0 turns sync off. The saved
            // key mirrors that number.
            if (QualitySettings.vSyncCount == 0)
            {
                QualitySettings.vSyncCount = 1;
                PlayerPrefs.SetInt("Vsync", 1);
            }
            else
            {
                QualitySettings.vSyncCount = 0;
                PlayerPrefs.SetInt("Vsync", 0);
            }
        }

        private void ChangeFPSLimit(int newLimit)
        {
            // newLimit comes straight from the slider. It is applied immediately and saved, and
            // InitFPS restores the saved value to the slider on the next Show.
            Application.targetFrameRate = newLimit;
            PlayerPrefs.SetInt("FPSLimit", newLimit);
        }
    }
}
