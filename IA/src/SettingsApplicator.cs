/*
 * Applies the player's stored settings when the object wakes. With general set, it reads the
 * music, FX and referee volumes into SoundManager, writing a default of 1 first for any missing
 * key, then sets anisotropic filtering, shadows, vsync and the frame-rate cap from PlayerPrefs or
 * from defaults. Whether or not general is set, it then turns the post-processing ambient
 * occlusion on in gameplay scenes and off elsewhere, provided the object has a
 * PostProcessingBehaviour. OnDestroy removes a stored listener from SettingsVideoWindow's static
 * event when one is held.
 */
using PixelCustomMenuSystem.SpecificImplementation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.PostProcessing;

public class SettingsApplicator : MonoBehaviour
{
    public bool general, ambientOcclusion;

    private UnityAction ambientOcclusionAction;

    private void Awake()
    {
        //if this object applies the general settings, do the general ones
        if (general)
        {
            //load old stored data and set it if it was saved. if it wasnt, then put it in the default value
            if (PlayerPrefs.HasKey("MusicVolume"))
            {
                SoundManager.Instance.ChangeMusicVolume(PlayerPrefs.GetFloat("MusicVolume"));
            }
            else
            {
                // The default is written before it is read back, so on later runs the key exists
                // and the first branch is taken.
                PlayerPrefs.SetFloat("MusicVolume", 1);
                SoundManager.Instance.ChangeMusicVolume(PlayerPrefs.GetFloat("MusicVolume"));
            }

            if (PlayerPrefs.HasKey("FXVolume"))
            {
                SoundManager.Instance.ChangeFXVolume(PlayerPrefs.GetFloat("FXVolume"));
            }
            else
            {
                PlayerPrefs.SetFloat("FXVolume", 1);
                SoundManager.Instance.ChangeFXVolume(PlayerPrefs.GetFloat("FXVolume"));
            }

            if (PlayerPrefs.HasKey("RefereeVolume"))
            {
                SoundManager.Instance.ChangeRefereeVolume(PlayerPrefs.GetFloat("RefereeVolume"));
            }
            else
            {
                PlayerPrefs.SetFloat("RefereeVolume", 1);
                SoundManager.Instance.ChangeRefereeVolume(PlayerPrefs.GetFloat("RefereeVolume"));
            }

            if (PlayerPrefs.HasKey("Anisotropic"))
            {
                // Any non-zero stored value counts as enabled, and a missing key also gives
                // ForceEnable, so filtering is off only when 0 was stored.
                if (PlayerPrefs.GetInt("Anisotropic") == 0)
                {
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                }
                else if (PlayerPrefs.GetInt("Anisotropic") != 0)
                {
                    QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
                }
            }
            else
            {
                QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
            }

            // The stored int is turned into a string and parsed back as the enum's numeric value;
            // for example a stored 0 gives ShadowQuality.Disable.
            if (PlayerPrefs.HasKey("Shadows"))
                QualitySettings.shadows = (ShadowQuality)System.Enum.Parse(typeof(ShadowQuality), PlayerPrefs.GetInt("Shadows").ToString());
            else
                QualitySettings.shadows = ShadowQuality.All;

            // The default of 0 turns vsync off; on desktop platforms Unity ignores targetFrameRate
            // while vSyncCount is non-zero, so the cap below applies only with vsync off.
            if (PlayerPrefs.HasKey("Vsync"))
                QualitySettings.vSyncCount = PlayerPrefs.GetInt("Vsync");
            else
                QualitySettings.vSyncCount = 0;

            if (PlayerPrefs.HasKey("FPSLimit"))
                Application.targetFrameRate = PlayerPrefs.GetInt("FPSLimit");
            else
                Application.targetFrameRate = 60;
        }

        // This sits outside the general block, so an object used only for the camera effect still
        // gets ambient occlusion set.
        ChangeAmbientOcclusion();
    }

    private void ChangeAntialiasing()
    {
        if (this.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>() == null)
        {
            return;
        }

        if (PlayerPrefs.HasKey("Antialiasing"))
        {
            if (PlayerPrefs.GetString("Antialiasing") == "---") //as for now, the only not-same strings are off and the enums, so, off it is
            {
                this.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = false;
            }
            else
            {
                this.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;

                this.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().mode = (UnityStandardAssets.ImageEffects.AAMode)System.Enum.Parse(typeof(UnityStandardAssets.ImageEffects.AAMode), PlayerPrefs.GetString("Antialiasing"));
            }
        }
        else
        {
            this.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().enabled = true;
            this.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>().mode = UnityStandardAssets.ImageEffects.AAMode.FXAA3Console;
        }
    }

    private void ChangeAmbientOcclusion()
    {
        // Returns quietly when the object has no PostProcessingBehaviour.
        if (this.GetComponent<PostProcessingBehaviour>() == null)
        {
            return;
        }

        //if in gameplay
        if (SceneNames.IsGamePlayScene(SceneManager.GetActiveScene().name))
        {
            // The profile is a shared asset, so this flag also changes for every behaviour that
            // uses the same profile.
            this.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.enabled = true;
        }
        else
        {
            this.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.enabled = false;
        }
    }

    private void OnDestroy()
    {
        // Removes the listener only when one is held, since RemoveListener is called with the
        // stored delegate.
        if(ambientOcclusionAction != null)
        {
            SettingsVideoWindow.onChangeAmbienOcclusionStatic.RemoveListener(ambientOcclusionAction);
        }
    }
}
