/*
 * Declares an object reference, a text field and a counter, with no behaviour.
 */
using UnityEngine;
using TMPro;
public class SeePlayers : MonoBehaviour {

    public GameObject otherText;
    private TextMeshProUGUI text;
    private int cont;
}
