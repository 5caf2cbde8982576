/*
 * Drives a chest model through a hologram fade-in, an opening that deals reward cards, and a
 * reverse close that makes it ready to open again. Show and Hide stop all four pending show and
 * hide coroutines, then start a delay coroutine that starts a fade coroutine, so the latest call
 * wins. Each fade moves the HoloController's alpha, colour and line alpha every frame, and only
 * sets the new state once the fade ends. Open plays the "Open" clip, whose animation event added
 * in Start fires PlayEffects. Invoke then chains ShowCards, an optional ChangeCard, and OpenState,
 * which raises the static onOpenEvent. Renew, allowed only in the Open state, plays "Close"
 * backwards, hides the cards and returns the chest to Show after 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine.UI;

/// <summary>
/// Start reads both required components with GetComponent, so requiring them guarantees that
/// neither lookup returns null.
/// </summary>
[RequireComponent(typeof(Animation), typeof(HoloController))]
public class ChestController : MonoBehaviour
{
    /// <summary>
    /// Transitions in this class: HideEffect sets Hide, ShowEffect sets Show, Open moves Show or
    /// Renewing to Opening, OpenState sets Open, Renew moves Open to Renewing, and DelayRenew moves
    /// Renewing back to Show.
    /// </summary>
    [System.Serializable]
    public enum ChestState
    {
        Hide,
        Show,
        Open,
        Renewing,
        Opening
    }

    [HeaderAttribute("General Parameters")]
    [SerializeField] private ParticleSystem holoParticleShow;
    [SerializeField] private ParticleSystem holoParticleHide;
    [SerializeField] private GameObject openParticles;
    [SerializeField] private GameObject cardPrefab;
    /// <summary>
    /// Seconds between Open and ShowCards.
    /// </summary>
    [SerializeField] private float showCardDelay = 1;
    /// <summary>
    /// Awake records this camera's start position, and PlayEffects restores it after each shake so
    /// the camera ends where it began.
    /// </summary>
    [SerializeField] private Camera cameraShake;
    private Vector3 cameraInitialPosition;
    private Transform cameraTransform;


    /// <summary>
    /// Static, so every chest shares it; OpenState raises it once for each opening that reaches the
    /// Open state.
    /// </summary>
    [HideInInspector] public static UnityEvent onOpenEvent = new UnityEvent();

    private HoloController holoController;
    private MeshRenderer[] meshes;
    /// <summary>
    /// Handles kept so that Show and Hide can cancel any show or hide phase still pending.
    /// </summary>
    private Coroutine showEffectCoroutine;
    private Coroutine showDelayCoroutine;
    private Coroutine hideEffectCoroutine;
    private Coroutine hideDelayCoroutine;
    private Animation chestAnimation;
    /// <summary>
    /// Cards dealt by the last ShowCards: index 0 is the currency card, followed by catalog item
    /// cards and then sell item cards.
    /// </summary>
    private GameObject[] savedCards;
    public ChestState state;

    [HeaderAttribute("Visual Test Controllers")]
    [SerializeField] bool showTest;
    [SerializeField] float showTimeDelay;
    [SerializeField] float showTimeTest;
    [SerializeField] bool hideTest;
    [SerializeField] float hideTimeDelay;
    [SerializeField] float hideTimeTest;
    [SerializeField] bool openTest;
    [SerializeField] bool openRepeated;
    [SerializeField] bool renewTest;
    [SerializeField] float closeSpeedTest = 1;
    
    private void Awake()
    {
        cameraInitialPosition = cameraShake.transform.position;
        cameraTransform = cameraShake.transform;
    }

    void Start()
    {
        holoController = GetComponent<HoloController>();
        chestAnimation = GetComponent<Animation>();

        // Only direct children are scanned. Each renderer found is disabled so the chest starts
        // invisible; ShowDelay enables them and HideEffect disables them again.
        List<MeshRenderer> aux = new List<MeshRenderer>();
        for (int i = 0; i < transform.childCount; i++)
        {
            MeshRenderer auxChild = transform.GetChild(i).GetComponent<MeshRenderer>();
            if (auxChild != null)
            {
                auxChild.enabled = false;
                aux.Add(transform.GetChild(i).GetComponent<MeshRenderer>());
            }
        }
        meshes = aux.ToArray();
        state = ChestState.Hide;
        anim = GetComponent<Animation>();

        // Unity calls PlayEffects by name when openClip reaches 0.26 s, so renaming that method
        // silently stops the effect.
        AddEvent(0.26f, "PlayEffects", 0);
    }

    /// <summary>
    /// Adds the event to the serialized openClip asset, not to an AnimationState.
    /// </summary>
    void AddEvent(float time, string functionName, float floatParameter)
    {
        AnimationEvent event1 = new AnimationEvent();
        event1.functionName = functionName;

        event1.floatParameter = floatParameter;

        event1.time = time;

        openClip.AddEvent(event1);
    }

    /// <summary>
    /// Runs from the animation event. The open particles stay active until Renew turns them off,
    /// and the camera shakes for 0.5 s with strength 0.6.
    /// </summary>
    void PlayEffects()
    {
        
        openParticles.SetActive(true);
        cameraShake.DOShakePosition(0.5f, 0.6f, 20, 360, true).OnComplete(() =>
        {
            cameraTransform.position = cameraInitialPosition;
        });
    }

    private void Update()
    {
        if (showTest)
        {
            showTest = false;
            Show(showTimeTest, showTimeDelay);
        }

        if (hideTest)
        {
            hideTest = false;
            Hide(hideTimeTest, hideTimeDelay);
        }

        if (openTest)
        {
            openTest = false;
            // Builds one reward from a default CatalogItemProxy plus 100 gold; Open ignores it
            // unless the state is Show or Renewing.
            CatalogItemProxy testItem = new CatalogItemProxy();
            OpenChestCallbackData openData = new OpenChestCallbackData()
            {
                Gold = 100,
                Items = new Dictionary<string, string>() { { testItem.CatalogVersion, testItem.ItemId } }
            };
            Open(openData);
        }

        if (renewTest)
        {
            renewTest = false;
            Renew(closeSpeedTest);
        }
    }
    /// <summary>
    /// Show does not check state. Stopping every pending coroutine keeps an earlier show or hide
    /// from finishing later and overwriting this one.
    /// </summary>
    public void Show(float effectTime = .5f, float delayTime = 0)
    {
        if (showEffectCoroutine != null)
        {
            StopCoroutine(showEffectCoroutine);
        }
        if (showDelayCoroutine != null)
        {
            StopCoroutine(showDelayCoroutine);
        }
        if (hideEffectCoroutine != null)
        {
            StopCoroutine(hideEffectCoroutine);
        }
        if (hideDelayCoroutine != null)
        {
            StopCoroutine(hideDelayCoroutine);
        }
        holoParticleShow.Stop();
        showDelayCoroutine = StartCoroutine(ShowDelay(effectTime, delayTime));
    }
    /// <summary>
    /// Resets the hologram to transparent cyan with line alpha .55 before the meshes appear, so
    /// each show starts from the same look.
    /// </summary>
    IEnumerator ShowDelay(float effectTime, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        chestAnimation.Play("Idle");
        holoParticleShow.Play();
        holoController.effectOn = true;
        holoController.HologramAlpha = 0;
        holoController.LineAlpha = .55f;
        holoController.HologramColor = new Color(0, 1, 1, 1);
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = true;
        }
        gameObject.SetActive(true);
        showEffectCoroutine = StartCoroutine(ShowEffect(1, effectTime));
    }

    

    /// <summary>
    /// t grows by deltaTime/aTime each frame; with aTime 0.5 at 60 fps that is about 0.033 per
    /// frame, or roughly 30 frames. With aTime 0 the step is infinite, so the loop runs one frame
    /// at t = 0.
    /// </summary>
    IEnumerator ShowEffect(float aValue, float aTime)
    {
        float alpha = holoController.HologramAlpha;
        Color color = holoController.HologramColor;
        float lineAlpha = holoController.LineAlpha;
        for (float t = 0; t < 1; t += Time.deltaTime / aTime)
        {
            float newAlpha = Mathf.Lerp(alpha, aValue, t);
            Color newColor = Color.Lerp(color, Color.white, t);
            float newLineAlpha = Mathf.Lerp(lineAlpha, 0, t);
            holoController.HologramAlpha = newAlpha;
            holoController.HologramColor = newColor;
            holoController.LineAlpha = newLineAlpha;
            yield return null;
        }
        holoController.effectOn = false;
        holoParticleShow.Stop();
        // Show is set only after the fade, so an Open call made during the fade is dropped.
        state = ChestState.Show;
    }
    public void Hide(float effectTime = .5f, float delayTime = 0)
    {
        if (showEffectCoroutine != null)
        {
            StopCoroutine(showEffectCoroutine);
        }
        if (showDelayCoroutine != null)
        {
            StopCoroutine(showDelayCoroutine);
        }
        if (hideEffectCoroutine != null)
        {
            StopCoroutine(hideEffectCoroutine);
        }
        if (hideDelayCoroutine != null)
        {
            StopCoroutine(hideDelayCoroutine);
        }
        holoParticleHide.Stop();
        hideDelayCoroutine = StartCoroutine(HideDelay(effectTime, delayTime));
    }
    /// <summary>
    /// Unlike ShowDelay, it keeps the current alpha and colour, so a hide that cuts a show fade
    /// short starts from the partial values.
    /// </summary>
    IEnumerator HideDelay(float effectTime, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        holoParticleHide.Play();
        holoController.effectOn = true;
        holoController.LineAlpha = .55f;
        hideEffectCoroutine = StartCoroutine(HideEffect(0, effectTime));
    }
    /// <summary>
    /// Fades toward alpha 0 and cyan, then disables the meshes and sets Hide.
    /// </summary>
    IEnumerator HideEffect(float aValue, float aTime)
    {
        float alpha = holoController.HologramAlpha;
        Color color = holoController.HologramColor;
        float lineAlpha = holoController.LineAlpha;
        for (float t = 0; t < 1; t += Time.deltaTime / aTime)
        {
            float newAlpha = Mathf.Lerp(alpha, aValue, t);
            Color newColor = Color.Lerp(color, new Color(0, 1, 1, 1), t);
            float newLineAlpha = Mathf.Lerp(lineAlpha, 0, t);
            holoController.HologramAlpha = newAlpha;
            holoController.HologramColor = newColor;
            holoController.LineAlpha = newLineAlpha;
            yield return null;
        }
        holoController.effectOn = false;

        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = false;
        }
        holoParticleHide.Stop();
        state = ChestState.Hide;
    }

    /// <summary>
    /// Open acts in the Show state, or while the last opening still closes (Renew), as the answer
    /// may come before; any other state drops the call silently. itemRepeated is reset for each
    /// opening.
    /// </summary>
    public void Open(OpenChestCallbackData data)
    {
        if (state == ChestState.Show || state == ChestState.Renewing)
        {
            state = ChestState.Opening;
            savedData = data;
            itemRepeated = new int[2];

            chestAnimation["Open"].speed = 1;
            chestAnimation.Play("Open");
            // Started with Invoke rather than a coroutine, so Show and Hide do not cancel it.
            Invoke("ShowCards", showCardDelay);
        }
    }

    /// <summary>
    /// One slot per reward card after the currency card: slot 0 belongs to savedCards[1] and slot 1
    /// to savedCards[2]. Catalog items store 0, and sell items store their diamond value.
    /// </summary>
    int[] itemRepeated = new int[2];
    /// <summary>
    /// Holds the reward for ShowCards, which Invoke calls without arguments.
    /// </summary>
    OpenChestCallbackData savedData;

    /// <summary>
    /// Every card uses the same local pose under the chest's parent. For example, 2 catalog items
    /// and 1 sell item give an array of 4: currency at 0, catalog at 1 and 2, sell at 3.
    /// SetInfoReward receives the count of 3 and each card's index.
    /// </summary>
    private void ShowCards()
    {
        int aux = 0;
        string currencyType = string.Empty;

        CatalogItemProxy[] catalogItems = savedData.GetItems();
        CatalogItemProxy[] sellItems = savedData.GetSelledItems();

        // Gold wins whenever it is positive; otherwise diamonds are shown, even when they are 0.
        if (savedData.Gold > 0)
        {
            currencyType = "gold";
            aux = savedData.Gold;
        }
        else
        {
            currencyType = "diamond";
            aux = savedData.Diamonds;
        }

        savedCards = new GameObject[catalogItems.Length + sellItems.Length + 1];
        savedCards[0] = Instantiate(cardPrefab, transform.parent);
        savedCards[0].transform.localPosition = new Vector3(1.637f, 1.059f, -2.482f);
        savedCards[0].transform.localRotation = Quaternion.Euler(new Vector3(2.598f, -30.013f, -1.661f));
        savedCards[0].GetComponent<CardController>().SetInfoCurrency(currencyType, aux, (catalogItems.Length + sellItems.Length));

        int distance = 1;
        int currentRepeated = 0;
        int currentIndex = 0;
        try
        {
            for (int i = 0; i < catalogItems.Length; i++)
            {
                currentIndex = i;
                savedCards[i + distance] = Instantiate(cardPrefab, transform.parent);
                savedCards[i + distance].transform.localPosition = new Vector3(1.637f, 1.059f, -2.482f);
                savedCards[i + distance].transform.localRotation = Quaternion.Euler(new Vector3(2.598f, -30.013f, -1.661f));
                savedCards[i + distance].GetComponent<CardController>().SetInfoReward((catalogItems.Length + sellItems.Length), (i + distance), gameObject.name.ToLower(), catalogItems[i].CatalogVersion, catalogItems[i].ItemId);
                // currentRepeated counts across both loops in card order. For example, 1 catalog
                // item plus 1 sell item worth 50 diamonds gives {0, 50}, so ChangeCard turns
                // savedCards[2] into a diamond card.
                itemRepeated[currentRepeated] = 0;
                currentRepeated += 1;
            }

            // Shifts the sell cards past the currency card and the catalog cards.
            distance += catalogItems.Length;
            for (int i = 0; i < sellItems.Length; i++)
            {
                currentIndex = i;
                savedCards[i + distance] = Instantiate(cardPrefab, transform.parent);
                savedCards[i + distance].transform.localPosition = new Vector3(1.637f, 1.059f, -2.482f);
                savedCards[i + distance].transform.localRotation = Quaternion.Euler(new Vector3(2.598f, -30.013f, -1.661f));
                savedCards[i + distance].GetComponent<CardController>().SetInfoReward((catalogItems.Length + sellItems.Length), (i + distance), gameObject.name.ToLower(), sellItems[i].CatalogVersion, sellItems[i].ItemId);
                // Reads Diamonds from savedData.SelledItems at the same index i as the sell card.
                itemRepeated[currentRepeated] = savedData.SelledItems[i].Diamonds;
                currentRepeated += 1;
            }
        }
        catch (System.Exception e)
        {
            EditorTools.EditorDebug.Log(e.Message);
            EditorTools.EditorDebug.Log(e.StackTrace);
            EditorTools.EditorDebug.Log(catalogItems.Length + " , " + sellItems.Length);
            EditorTools.EditorDebug.Log(currentIndex + " , " + distance);
            EditorTools.EditorDebug.Log(gameObject.name.ToLower());
            EditorTools.EditorDebug.Log(catalogItems[currentIndex].CatalogVersion);
            EditorTools.EditorDebug.Log(catalogItems[currentIndex].ItemId);
        }
        

        // If any slot is positive, ChangeCard runs after 2 s; otherwise OpenState runs after 1 s.
        if (itemRepeated[0] > 0 || itemRepeated[1] > 0)
            Invoke("ChangeCard", 2);
        else
            Invoke("OpenState", 1);


    }

    /// <summary>
    /// When both slots change, the second card starts 0.3 s after the first. OpenState follows 2 s
    /// later in either case.
    /// </summary>
    private void ChangeCard()
    {
        float delay = 0f;
        if (itemRepeated[0] > 0)
        {
            savedCards[1].GetComponent<CardController>().ChangeCard("diamond", itemRepeated[0], delay);
            delay += 0.3f;
        }

        if (itemRepeated[1] > 0)
        {
            savedCards[2].GetComponent<CardController>().ChangeCard("diamond", itemRepeated[1], delay);
        }

        Invoke("OpenState", 2);
    }

    private void OpenState()
    {
        state = ChestState.Open;
        UnityEventHelper.InvokeIfNotNull(onOpenEvent);
    }

    /// <summary>
    /// Close plays backwards from its last frame at closeSpeed; for example, a closeSpeed of 2 runs
    /// it at twice the normal rate.
    /// </summary>
    public void Renew(float closeSpeed = 1)
    {
        if (state == ChestState.Open)
        {
            state = ChestState.Renewing;

            chestAnimation["Close"].speed = -1 * closeSpeed;
            chestAnimation["Close"].time = chestAnimation["Close"].length;
            chestAnimation.Play("Close");

            openParticles.SetActive(false);

            // Hides every card from the last opening. savedCards is set by then because the Open
            // state follows ShowCards; slots left empty by a failed deal are skipped.
            for (int i = 0; i < savedCards.Length; i++)
            {
                if (savedCards[i] != null)
                    savedCards[i].GetComponent<CardController>().HideCard();
            }

            // The 0.5 s wait does not depend on closeSpeed.
            Invoke("DelayRenew", 0.5f);
        }
    }

    /// <summary>
    /// The state check keeps an Open call made during the wait, which moved the state to Opening,
    /// from being overwritten with Show.
    /// </summary>
    private void DelayRenew()
    {
        if (state == ChestState.Renewing)
        {
            state = ChestState.Show;
        }
    }

    Animation anim;
    /// <summary>
    /// Start adds the PlayEffects event to this clip; the event fires only when this clip plays.
    /// </summary>
    [SerializeField] private AnimationClip openClip;
}
