using UnityEngine;

/// <summary>
/// Fades the alpha of a color of its renderer's material. Reinitialize starts over: with a
/// fade-in speed the alpha rises from 0 to the alpha the material was made with, and with a
/// fade-out speed it then falls to 0 (from that alpha when there is no fade in). Speeds are full
/// alphas per second; 0 skips that fade.
/// </summary>
public class FadeInOutShaderColor : MonoBehaviour
{
    [Tooltip("Nombre del color del shader que se desvanece.")]
    [SerializeField] private string shaderColorName = "_TintColor";
    [Tooltip("Velocidad de aparición (alfas completos por segundo). 0 no hace fade in.")]
    public float FadeInSpeed;
    [Tooltip("Velocidad de desaparición (alfas completos por segundo). 0 no hace fade out.")]
    public float FadeOutSpeed;

    private Material fadeMaterial;
    private Color color;
    private float maxAlpha;
    private bool fadingIn;
    private bool fadingOut;

    void Awake()
    {
        // .material gives this renderer its own copy, so other objects sharing it do not fade.
        fadeMaterial = GetComponent<Renderer>().material;
        color = fadeMaterial.GetColor(shaderColorName);
        maxAlpha = color.a;
    }

    public void Reinitialize()
    {
        fadingIn = FadeInSpeed > 0;
        fadingOut = FadeOutSpeed > 0;
        color.a = fadingIn ? 0 : maxAlpha;
        fadeMaterial.SetColor(shaderColorName, color);
    }

    void Update()
    {
        if (fadingIn)
        {
            color.a += FadeInSpeed * maxAlpha * Time.deltaTime;
            if (color.a >= maxAlpha)
            {
                color.a = maxAlpha;
                fadingIn = false;
            }
        }
        else if (fadingOut)
        {
            color.a -= FadeOutSpeed * maxAlpha * Time.deltaTime;
            if (color.a <= 0)
            {
                color.a = 0;
                fadingOut = false;
            }
        }
        else
        {
            return;
        }
        fadeMaterial.SetColor(shaderColorName, color);
    }
}
