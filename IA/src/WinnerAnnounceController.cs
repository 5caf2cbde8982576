/*
 * Plays the end-of-match winner announcement with DOTween tweens and pooled particle effects.
 * Initialize must be called first: it stores the settings and pool used for the title effects and
 * places the flare, fully transparent, at local x 180. EnableTeamWinner chooses the text, flare
 * sprite and colour by team, switches from the main camera to that team's camera, then starts
 * every effect at once. The effects run side by side as separate tweens on the team and redeemed
 * groups, and the title particles take the team colour and go back to the pool after 2.5 seconds.
 */
using DG.Tweening;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WinnerAnnounceController : MonoBehaviour
{
    [SerializeField] private Transform groupTeam;
    [SerializeField] private TextMeshProUGUI[] teamText;
    [SerializeField] private Transform groupRedeem;
    [SerializeField] private TextMeshProUGUI[] redeemedText;
    [SerializeField] private Image flare;
    [SerializeField] private Sprite redFlareSprite;
    [SerializeField] private Sprite blueFlareSprite;
    [SerializeField] private Color blueColor;
    [SerializeField] private Color redColor;

    /// <summary>
    /// Set in EnableTeamWinner before StartEffects and read by CreateWinnerTittleEffect to tint the
    /// particles.
    /// </summary>
    private Color currentTeamColor;
    private GUISettings settings;
    private SpawnPool spawnPool;

    public void Initialize(GUISettings settings, SpawnPool spawnPool)
    {
        this.settings = settings;
        this.spawnPool = spawnPool;

        flare.color = new Color(1, 1, 1, 0);
        flare.transform.localPosition = new Vector3(180, flare.transform.localPosition.y, 0);
    }

    public void EnableTeamWinner(int teamWinner, Camera mainCamera, Camera[] teamCameras)
    {
        foreach (var text in teamText)
        {
            // A value of 1 selects the red team's text and sprite. Any other value selects the
            // salvation text and the blue sprite.
            text.text = teamWinner == 1 ? I2.Loc.ScriptLocalization.UIButtons.GeneralTeamRevenge : I2.Loc.ScriptLocalization.UIButtons.GeneralTeamSalvation;
            flare.sprite = teamWinner == 1 ? redFlareSprite : blueFlareSprite;
        }

        currentTeamColor = teamWinner == 1 ? redColor : blueColor;

        // teamWinner 1 turns on teamCameras[0] and 2 turns on teamCameras[1], so the value must
        // lie between 1 and the array length.
        teamCameras[teamWinner - 1].gameObject.SetActive(true);
        mainCamera.gameObject.SetActive(false);

        StartEffects();
    }

    private void StartEffects()
    {
        FlareEffect();
        // teamText and redeemedText each need at least three entries: index 0 is the main text, 1
        // the shadow and 2 the big shadow.
        TextEffect(teamText[0]);
        TextEffect(redeemedText[0]);
        TextShadowEffect(teamText[1]);
        TextShadowEffect(redeemedText[1]);
        TextBigShadowEffect(teamText[2], 1);
        // Opposite directions make the two big shadows slide across in opposite ways.
        TextBigShadowEffect(redeemedText[2], -1);
        GroupEffect(groupTeam);
        GroupEffect(groupRedeem);
        CreateWinnerTittleEffect(groupTeam);
        CreateWinnerTittleEffect(groupRedeem);
    }

    private void CreateWinnerTittleEffect(Transform titleTransform)
    {
        // The effect is spawned under the title, and its position and scale are reset so it sits
        // at the title's origin at unit scale.
        var effect = spawnPool.Spawn(settings.winnerTitleEffect, titleTransform);

        foreach (var p in effect.GetComponentsInChildren<ParticleSystem>())
        {
            var main = p.main;
            // main is a module accessor, and setting startColor on it changes the live particle
            // system.
            main.startColor = currentTeamColor;
        }

        effect.localPosition = Vector3.zero;
        effect.localScale = Vector3.one;
        // The effect returns to the pool after 2.5 s and is reparented under the pool's transform.
        spawnPool.Despawn(effect, 2.5f, spawnPool.transform);
    }

    private void FlareEffect()
    {
        // The flare moves from x 180 to 0 while fading in over 0.5 s, then moves to -180 while
        // fading out, a 1 s sweep.
        flare.transform.DOLocalMove(new Vector3(0, flare.transform.localPosition.y, 0), 0.5f);
        flare.DOFade(1, 0.5f).OnComplete(() =>
        {
            flare.transform.DOLocalMove(new Vector3(-180, flare.transform.localPosition.y, 0), 0.5f);
            flare.DOFade(0, 0.5f);
        });
    }

    private void GroupEffect(Transform groupType)
    {
        // The group starts at 1.2 scale and shrinks to 1 over 3 s while shaking with strength 2,
        // vibrato 15 and randomness 370.
        groupType.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        groupType.transform.DOScale(1, 3);
        groupType.transform.DOShakePosition(3, 2, 15, 370);
    }

    private void TextEffect(TextMeshProUGUI textType)
    {
        textType.DOFade(1, 0.9f);
        textType.DOColor(Color.white, 0.3f);
        // The text turns white over 0.3 s and fades in over 0.9 s, then waits 1.5 s and fades out
        // over 0.7 s.
        textType.DOFade(1, 0.9f).OnComplete(() =>
         {
             textType.DOFade(0, 0.7f).SetDelay(1.5f);
         });
    }

    private void TextShadowEffect(TextMeshProUGUI textType)
    {
        textType.rectTransform.localPosition = new Vector3(textType.rectTransform.localPosition.x, textType.rectTransform.localPosition.y, textType.rectTransform.localPosition.z);
        // The chain runs in, out, in, out at 0.7 s each, 2.8 s in all, while the text shakes for 3
        // s.
        textType.DOFade(1, 0.7f).OnComplete(() =>
        {
            textType.DOFade(0, 0.7f).OnComplete(() =>
            {
                textType.DOFade(1, 0.7f).OnComplete(() =>
                {
                    textType.DOFade(0, 0.7f);
                });
            });
        });
        textType.transform.DOShakePosition(3, 2, 15, 370);
    }

    private void TextBigShadowEffect(TextMeshProUGUI textType, int direction)
    {
        // With direction 1 the text starts at x 94 and slides to -94 over 2 s; with -1 it runs the
        // other way. Its alpha starts at 40/255, rises to 0.2 and then fades to 0.
        textType.rectTransform.localPosition = new Vector3(direction * 94, textType.rectTransform.localPosition.y, textType.rectTransform.localPosition.z);
        textType.rectTransform.DOLocalMove(new Vector3(direction * -94, textType.rectTransform.localPosition.y, textType.rectTransform.localPosition.z), 2);
        textType.color = new Color32(255, 255, 255, 40);
        textType.DOFade(0.2f, 0.7f).OnComplete(() =>
        {
            textType.DOFade(0, 0.7f);
        });
    }
}
