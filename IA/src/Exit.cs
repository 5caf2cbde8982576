/*
 * Deactivates the assigned optionsCanvas GameObject each time Click is called.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
    public GameObject optionsCanvas;

    public void Click()
    {
        optionsCanvas.SetActive(false);
    }
}
