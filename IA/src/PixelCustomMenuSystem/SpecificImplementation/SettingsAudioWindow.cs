/*
 * Binds three volume sliders, for music, effects and the referee, to values stored in PlayerPrefs.
 * Show sets each slider from its stored float scaled by ten, or to "10" when nothing is stored,
 * and then adds a change listener. Hide removes all value listeners again so a later show does not
 * stack duplicates. Each change stores the slider value divided by ten and passes it to
 * SoundManager.
 */
using I2.Loc;
using UnityEngine.EventSystems;
using UnityEngine;
using System;
using Sirenix.OdinInspector;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class SettingsAudioWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private NavegableSlider musicComponent = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private NavegableSlider fxComponent = default;
        [BoxGroup("Class Parameters")]
        [SerializeField,Space(10f)] private NavegableSlider refereeComponent = default;

        /// <summary>
        /// Static, so the referee preview sound is shared by every instance of this window and
        /// survives between shows.
        /// </summary>
        private static FMOD.Studio.EventInstance refereeEvent;

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);

            InitSlider("MusicVolume", musicComponent, "10", ChangeMusicVolume);
            InitSlider("FXVolume", fxComponent, "10", ChangeFXVolume);
            InitSlider("RefereeVolume", refereeComponent, "10", ChangeRefereeVolume);
        }

        public override void Hide(bool disableCanvas = true) {
            base.Hide(disableCanvas);

            musicComponent.onValueChanged.RemoveAllListeners();
            fxComponent.onValueChanged.RemoveAllListeners();
            refereeComponent.onValueChanged.RemoveAllListeners();
        }

        private static void InitSlider(string playerPrefsKey, NavegableSlider component, string defaultValue, UnityEngine.Events.UnityAction<int> onChangeMethod) {

            if (PlayerPrefs.HasKey(playerPrefsKey)) {
                // Stored volumes sit on the 0 to 1 scale and sliders on the tenths scale: a stored
                // 0.7 shows as 7.
                component.SetValue((PlayerPrefs.GetFloat(playerPrefsKey) * 10).ToString());
            }
            else {
                component.SetValue(defaultValue);
            }
            component.onValueChanged.AddListener(onChangeMethod);
        }

        private static void ChangeMusicVolume(int newValue) {
            var value = (newValue) /10f ;
            PlayerPrefs.SetFloat("MusicVolume", value);
            SoundManager.Instance.ChangeMusicVolume(value);
        }

        private static void ChangeFXVolume(int newValue) {
            float value = (newValue) / 10f;
            PlayerPrefs.SetFloat("FXVolume", value);
            SoundManager.Instance.ChangeFXVolume(value);
            // Plays a one-shot sound on each change so the new effects volume can be heard.
            SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.LaunchNormal);
        }

        private static void ChangeRefereeVolume(int newValue) {
            float value = (newValue) / 10f;
            PlayerPrefs.SetFloat("RefereeVolume", value);
            SoundManager.Instance.ChangeRefereeVolume(value);

            // A preview starts only when no instance is held. While it still plays, further
            // changes start nothing. The first change after it stops only drops the reference, and
            // the next change starts a new preview.
            FMOD.Studio.PLAYBACK_STATE state;
            if (refereeEvent != null) {
                refereeEvent.getPlaybackState(out state);
                if (!state.Equals(FMOD.Studio.PLAYBACK_STATE.PLAYING)) {
                    refereeEvent = null;
                }
            }
            else {
                refereeEvent = SoundManager.Instance.PlayEvent(SoundManager.SoundType.RefereeApplause);
            }
        }
    }
}
