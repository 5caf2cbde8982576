using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hologram look of an object's renderers (its own and its children's). While effectOn is set,
/// the hologram keyword is on in their materials and the hologram alpha, colour and scan-line alpha
/// are written to them every frame; when it is cleared the materials draw their own look again.
/// The values start at the fully shown hologram: opaque, white and without lines.
/// </summary>
public class HoloController : MonoBehaviour
{
    private const string HologramKeyword = "HOLOGRAM_ON";
    private const string HologramAlphaProperty = "_HologramAlpha";
    private const string HologramColorProperty = "_HologramColor";
    private const string LineAlphaProperty = "_LineAlpha";

    /// <summary>
    /// The look a hidden hologram fades to, and the line alpha a hide starts from, as the chest's
    /// show and hide use them.
    /// </summary>
    private static readonly Color HiddenHologramColor = new Color(0, 1, 1, 1);
    private const float HideLineAlpha = .55f;

    [HideInInspector] public bool effectOn;

    public float HologramAlpha { get; set; } = 1;
    public Color HologramColor { get; set; } = Color.white;
    public float LineAlpha { get; set; } = 0;

    private Renderer[] renderers;
    private List<Material> materials;
    private Coroutine hideEffectCoroutine;

    /// <summary>
    /// Each renderer's own copies of its materials are taken once, so the values reach only this
    /// object.
    /// </summary>
    private void Awake()
    {
        renderers = GetComponentsInChildren<Renderer>(true);
        materials = new List<Material>();
        for (int i = 0; i < renderers.Length; i++)
        {
            materials.AddRange(renderers[i].materials);
        }
    }

    private void LateUpdate()
    {
        for (int i = 0; i < materials.Count; i++)
        {
            if (effectOn)
            {
                materials[i].EnableKeyword(HologramKeyword);
                materials[i].SetFloat(HologramAlphaProperty, HologramAlpha);
                materials[i].SetColor(HologramColorProperty, HologramColor);
                materials[i].SetFloat(LineAlphaProperty, LineAlpha);
            }
            else
            {
                materials[i].DisableKeyword(HologramKeyword);
            }
        }
    }

    /// <summary>
    /// Fades the hologram alpha to aValue over aTime seconds while the colour goes back to cyan and
    /// the lines, shown at once, fade out; then the renderers are turned off and the effect ends.
    /// A hide already running is replaced.
    /// </summary>
    public void DefaultHideEffect(float aValue, float aTime)
    {
        if (hideEffectCoroutine != null)
        {
            StopCoroutine(hideEffectCoroutine);
        }

        effectOn = true;
        LineAlpha = HideLineAlpha;
        hideEffectCoroutine = StartCoroutine(HideEffect(aValue, aTime));
    }

    private IEnumerator HideEffect(float aValue, float aTime)
    {
        float alpha = HologramAlpha;
        Color color = HologramColor;
        float lineAlpha = LineAlpha;
        for (float t = 0; t < 1; t += Time.deltaTime / aTime)
        {
            HologramAlpha = Mathf.Lerp(alpha, aValue, t);
            HologramColor = Color.Lerp(color, HiddenHologramColor, t);
            LineAlpha = Mathf.Lerp(lineAlpha, 0, t);
            yield return null;
        }
        effectOn = false;

        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
        }
        hideEffectCoroutine = null;
    }
}
