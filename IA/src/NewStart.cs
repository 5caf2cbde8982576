/*
 * Level button handler: sets LoadFromMenu and stores the arena scene name for level 1 or 2, using
 * the 2vs2 variant when start.minSelected exceeds 2, then loads the Tutorial scene; other levels
 * leave NextArena untouched.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
public class NewStart : MonoBehaviour
{
    public int levelId;

    public StartMatch start;
  

    public void Click()
    {

        PlayerPrefs.SetInt("LoadFromMenu", 1);

        if (levelId == 1)
        {
          if (start.minSelected <= 2)
            PlayerPrefs.SetString("NextArena", "Arena1");
          else
            PlayerPrefs.SetString("NextArena", "Arena1_2vs2");
        }

        if (levelId == 2)
        {
          if (start.minSelected <= 2)
            PlayerPrefs.SetString("NextArena", "Arena 2");
          else
            PlayerPrefs.SetString("NextArena", "Arena 2_2vs2");
        }


        SceneManager.LoadScene("Tutorial");
    }
}
