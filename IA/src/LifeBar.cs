/*
 * A trailing bar that drains toward a reference bar. Each frame that its fill is at or above the
 * reference's fill, it drops by decrease per second. Update only ever lowers the fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class LifeBar : MonoBehaviour
{
    [SerializeField]
    private Image barReference;
    
    [SerializeField] private float decrease;

    private Image myImage;
    
    private void Awake()
    {
        myImage = GetComponent<Image>();
    }
    
    private void Update()
    {
        if (myImage.fillAmount >= barReference.fillAmount)
        {
            myImage.fillAmount -= decrease * Time.deltaTime;
        }
    }
}
