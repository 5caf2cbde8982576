/*
 * Shows a pooled floating number for damage or life steal. Awake caches the transform, the
 * Animation and the TextMeshProUGUI on this object, which acts as the shadow copy of info.
 * CreateEffect writes the value to both texts, picks colours and a sign, plays the animation,
 * parents the object under the given reference and turns the critical images on or off. A
 * coroutine then returns the object to the SpawnPool after three seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using TMPro;

public class GoalInfoController : MonoBehaviour
{
    [SerializeField] private Image imageLigthing;
    [SerializeField] private Image imageCritical;
    [SerializeField] private Color damageColor;
    [SerializeField] private Color damageColorShadow;
    [SerializeField] private Color lifeStealColor;
    [SerializeField] private Color lifeStealColorShadow;
    [SerializeField] private TextMeshProUGUI signShadow;
    [SerializeField] private TextMeshProUGUI sign;
    [SerializeField] private TextMeshProUGUI info;
    private Transform myTransform;
    private Animation anim;
    private TextMeshProUGUI infoShadow;
    
    private void Awake()
    {
        myTransform = transform;
        myTransform.localPosition = Vector3.zero;
        myTransform.localScale = Vector3.one;
        anim = GetComponent<Animation>();
        infoShadow = GetComponent<TextMeshProUGUI>();
    }

    public void CreateEffect(SpawnPool pool, Transform infoReference ,float ammount, bool isDamage = true, bool isCritic = false)
    {
        // The amount is multiplied by ten and rounded to a whole number, for example 1.26 gives
        // 12.6 and shows "13". Math.Round rounds midpoints to even, so 0.25 gives 2.5 and shows
        // "2".
        info.text = System.Math.Round((ammount * 10), 0)+string.Empty;
        infoShadow.text = info.text;
        
        // Damage uses the damage colours with a "-" sign, and anything else uses the life-steal
        // colours with a "+" sign. The sign and shadow texts are written together so they stay in
        // step.
        if (isDamage)
        {
            info.color = damageColor;
            infoShadow.color = damageColorShadow;
            sign.color = damageColor;
            signShadow.color = damageColorShadow;
            sign.text = "-";
            signShadow.text = "-";
        }
        else
        {
            info.color = lifeStealColor;
            infoShadow.color = lifeStealColorShadow;
            sign.color = lifeStealColor;
            signShadow.color = lifeStealColorShadow;
            sign.text = "+";
            signShadow.text = "+";
        }
        anim.Play();
        // SetParent with its default argument keeps the current world position, so the object does
        // not snap to infoReference.
        myTransform.SetParent(infoReference);
        if (isCritic)
        {
            imageLigthing.enabled = true;
            imageCritical.enabled = true;
        }
        else
        {
            imageLigthing.enabled = false;
            imageCritical.enabled = false;   
        }
        // Each call starts its own three-second timer.
        StartCoroutine(DespawnInfo(pool));
    }
    
    private IEnumerator DespawnInfo(SpawnPool pool)
    {
        yield return new WaitForSeconds(3.0f);
        // The object goes back to the pool and is then moved under the pool's own transform, which
        // undoes the SetParent from CreateEffect.
        pool.Despawn(myTransform);
        myTransform.SetParent(pool.transform);
    }
}
