/*
 * Keeps one persistent instance that counts selected players and, once the count reaches
 * minSelected, colours its text yellow and opens the arena popup when any Start button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class StartMatch : MonoBehaviour
{

    public int minSelected = 4;
    public GameObject arenaPopUp;



	  private int selected;

    private static StartMatch instance;

    private bool suicide;

    private void Awake()
    {
        // A duplicate is destroyed on Awake. Only the surviving first instance clears the PJ1 to
        // PJ4 and LoadFromMenu keys.
        if (suicide || (instance != null && instance != this))
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        DontDestroyOnLoad(this);
        PlayerPrefs.DeleteKey("PJ1");
        PlayerPrefs.DeleteKey("PJ2");
        PlayerPrefs.DeleteKey("PJ3");
        PlayerPrefs.DeleteKey("PJ4");
        PlayerPrefs.DeleteKey("LoadFromMenu");

    }
    void Update ()
	{
      if (Input.GetButtonDown("Start_1") || Input.GetButtonDown("Start_2") || Input.GetButtonDown("Start_3") || Input.GetButtonDown("Start_4"))
        {
            // Presses below the required count are ignored; the count changes only through
            // IncreaseSelected and DecreaseSelected, each of which refreshes the colour.
            if (selected >= minSelected)
        {
          arenaPopUp.SetActive(true);  
        }
        }
     


    }
    public static StartMatch GetInstance()
  {
    return instance;
  }

  public void IncreaseSelected()
    {
        selected++;
        CheckColor();
    }
    public void DecreaseSelected()
    {
        selected--;
        CheckColor();
    }

    void CheckColor()
    {
        Color aux = Color.white;

        if (selected >= minSelected)
            aux = Color.yellow;

        GetComponent<Text>().color = aux;

    }
}
