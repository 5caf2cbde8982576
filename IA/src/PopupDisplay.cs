/*
 * Component whose Start and Update are both empty, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupDisplay : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
