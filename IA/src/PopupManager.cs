/*
 * Shows queued toast alerts and a confirmation window in response to GameAction events subscribed
 * in Awake. Alerts wait in a first-in, first-out queue, and only one is shown at a time. Each one
 * fades in while sliding from x 1120 to 760, then settles at 780. After its duration plus the fade
 * time, it fades out; if more alerts are queued, the next starts when the fade-out completes.
 * Display requests go straight to the PopupDisplayWindow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;
using PixelCustomMenuSystem.SpecificImplementation;
using PixelCustomMenuSystem;

public class PopupManager : MonoBehaviour
{
    public struct AlertInfo
    {
        public string textToShow;
        public float duration;
        /// <summary>
        /// The duration defaults to 2 s. A value of -1 skips the timer, so the alert stays up and
        /// isSomeAlertShowing stays true.
        /// </summary>
        public AlertInfo(string textToShow, float duration = 2f)
        {
            this.textToShow = textToShow;
            this.duration = duration;
        }
    }
    public struct DisplayInfo
    {
        public string textToShow;
        public string acceptText;
        public string cancelText;
        public UnityAction acceptEvent;
        public UnityAction cancelEvent;
        public DisplayInfo(string textToShow, string acceptText, string cancelText, UnityAction acceptEvent = null, UnityAction cancelEvent = null)
        {
            this.textToShow = textToShow;
            this.acceptText = acceptText;
            this.cancelText = cancelText;

            this.acceptEvent = acceptEvent;
            this.cancelEvent = cancelEvent;
        }
    }

    [HeaderAttribute("Alert Parameters")]
    [SerializeField] GameObject alertGo;
    [SerializeField] TextMeshProUGUI textAlertText;
    CanvasGroup alertCanvas;

    const float timeToFade = 0.5f;
    Queue<AlertInfo> alertQueue;
    bool isSomeAlertShowing;

    [SerializeField]
    PopupDisplayWindow displayWindow;

    #region AlertMethods

    /// <summary>
    /// Queues a copy of the alert and starts it at once only when no alert is showing.
    /// </summary>
    void ShowAlert(AlertInfo alertInfo)
    {
        AlertInfo newInfo = new AlertInfo(alertInfo.textToShow, alertInfo.duration);
        alertQueue.Enqueue(newInfo);
        if(!isSomeAlertShowing)
        {
            ShowTextPopup();
        }
    }

    void ShowTextPopup()
    {
        isSomeAlertShowing = true;
        AlertInfo alertInfo = alertQueue.Dequeue();

        alertGo.transform.localPosition = new Vector3(1120f, 395f, 0f);
        alertCanvas.alpha = 0;

        alertCanvas.DOFade(1, timeToFade);

        Sequence sequence = DOTween.Sequence();
        sequence.Append(alertGo.transform.DOLocalMoveX(760, 0.5f)).Append(alertGo.transform.DOLocalMoveX(780, 0.2f));
        textAlertText.text = alertInfo.textToShow;

        if (alertInfo.duration != -1)
        {
            // The timer includes the fade-in; for example, a 2 s alert starts fading out 2.5 s
            // after it appears.
            StartCoroutine(DisableAlertByTime(alertInfo.duration + timeToFade));
        }
    }

    IEnumerator DisableAlertByTime(float time)
    {
        yield return new WaitForSeconds(time);
        HideAlertPopup();
    }

    void HideAlertPopup()
    {
        Tweener tweening = alertCanvas.DOFade(0, timeToFade);
        // The flag clears as the fade-out begins, so a ShowAlert arriving during the fade starts
        // immediately.
        isSomeAlertShowing = false;

        if(alertQueue.Count > 0)
        {
            tweening.OnComplete(ShowTextPopup);
        }
    }

    #endregion

    #region DisplayMethods

    void ShowDisplay(DisplayInfo displayInfo)
    {
        displayWindow.UpdateInfoBeforeShow(displayInfo);
        displayWindow.Show(null);
    }

    #endregion

    void Awake()
    {
        alertQueue = new Queue<AlertInfo>();
        alertCanvas = alertGo.GetComponent<CanvasGroup>();
        // The alert object stays active; it is shown and hidden through its CanvasGroup alpha.
        alertGo.SetActive(true);

        GameAction.onEnableAlertPopup.AddListener(ShowAlert);
        GameAction.onEnableDisplayPopup.AddListener(ShowDisplay);
    }
}
