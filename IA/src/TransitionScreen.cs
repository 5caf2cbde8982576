/*
 * Loads the scene named in PlayerPrefs under SceneGameplayToLoad, 0.1 seconds after starting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class TransitionScreen : MonoBehaviour
{

    void Start ( )
    {
        Invoke("LoadGameplayScene", 0.1f);
    }

    void LoadGameplayScene ( )
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("SceneGameplayToLoad"));
    }
}
