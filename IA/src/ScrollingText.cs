/*
 * Scrolls a text element leftward forever by cloning it twice and laying the three copies in a
 * row. Each frame moves all three left by speed pixels per second. A copy that has moved fully
 * past the left edge is placed after the copy it follows in the cycle 1, 2, 3, so the row has no
 * gap.
 */
using UnityEngine;

public class ScrollingText : MonoBehaviour
{
    [SerializeField]
    private GameObject text1;
    private GameObject text2;
    private GameObject text3;
    private RectTransform rect1;
    private RectTransform rect2;
    private RectTransform rect3;
    private float parentWidth;
    private bool init = false;
    [SerializeField]
    private float speed = 20f;

    [SerializeField]
    private float spaceBetweenText = 20f;



    void Start ( )
    {
        Invoke("DelayStart", 0.1f);
    }
    /// <summary>
    /// Update does nothing until this delayed setup has made the clones, read the sizes and set
    /// init. The clones start side by side, each spaceBetweenText after the previous one's width.
    /// </summary>
    void DelayStart()
    {
        text2 = Instantiate(text1, text1.transform.parent);
        text3 = Instantiate(text1, text1.transform.parent);
        rect1 = text1.GetComponent<RectTransform>();
        rect2 = text2.GetComponent<RectTransform>();
        rect3 = text3.GetComponent<RectTransform>();
        parentWidth = text1.transform.parent.GetComponent<RectTransform>().sizeDelta.x;

        rect2.anchoredPosition = new Vector2(rect1.anchoredPosition.x + rect1.sizeDelta.x+ spaceBetweenText, rect2.anchoredPosition.y);
        rect3.anchoredPosition = new Vector2(rect2.anchoredPosition.x + rect2.sizeDelta.x + spaceBetweenText, rect2.anchoredPosition.y);
        init = true;
    }

    void Update ( )
    {
        if (!init)
            return;


        rect1.anchoredPosition -= new Vector2(speed * Time.deltaTime, 0);
        rect2.anchoredPosition -= new Vector2(speed * Time.deltaTime, 0);
        rect3.anchoredPosition -= new Vector2(speed * Time.deltaTime, 0);

        // Wraps once the copy is further left than its own width plus the parent width. With width
        // 200 and parent 800, that happens when x drops below -1000.
        if(rect1.anchoredPosition.x * -1 > rect1.sizeDelta.x + parentWidth)
        {
            rect1.anchoredPosition = new Vector2(rect3.anchoredPosition.x + rect3.sizeDelta.x + spaceBetweenText, rect1.anchoredPosition.y);
        }

        if (rect2.anchoredPosition.x * -1 > rect2.sizeDelta.x + parentWidth)
        {
            rect2.anchoredPosition = new Vector2(rect1.anchoredPosition.x + rect1.sizeDelta.x + spaceBetweenText, rect2.anchoredPosition.y);
        }
        if(rect3.anchoredPosition.x * -1 > rect3.sizeDelta.x + parentWidth)
        {
            rect3.anchoredPosition = new Vector2(rect2.anchoredPosition.x + rect2.sizeDelta.x + spaceBetweenText, rect3.anchoredPosition.y);
        }
    }
}
