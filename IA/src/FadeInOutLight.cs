using UnityEngine;

/// <summary>
/// Fades its Light's intensity. Reinitialize starts over: with a fade-in speed the light rises from
/// 0 to the intensity it was made with, and with a fade-out speed it then falls to 0 (from that
/// intensity when there is no fade in). Speeds are full intensities per second; 0 skips that fade.
/// </summary>
public class FadeInOutLight : MonoBehaviour
{
    [Tooltip("Velocidad de aparición (intensidades completas por segundo). 0 no hace fade in.")]
    public float FadeInSpeed;
    [Tooltip("Velocidad de desaparición (intensidades completas por segundo). 0 no hace fade out.")]
    public float FadeOutSpeed;

    private Light fadeLight;
    private float maxIntensity;
    private float currentIntensity;
    private bool fadingIn;
    private bool fadingOut;

    void Awake()
    {
        fadeLight = GetComponent<Light>();
        maxIntensity = fadeLight.intensity;
    }

    public void Reinitialize()
    {
        fadingIn = FadeInSpeed > 0;
        fadingOut = FadeOutSpeed > 0;
        currentIntensity = fadingIn ? 0 : maxIntensity;
        fadeLight.intensity = currentIntensity;
    }

    void Update()
    {
        if (fadingIn)
        {
            currentIntensity += FadeInSpeed * maxIntensity * Time.deltaTime;
            if (currentIntensity >= maxIntensity)
            {
                currentIntensity = maxIntensity;
                fadingIn = false;
            }
        }
        else if (fadingOut)
        {
            currentIntensity -= FadeOutSpeed * maxIntensity * Time.deltaTime;
            if (currentIntensity <= 0)
            {
                currentIntensity = 0;
                fadingOut = false;
            }
        }
        else
        {
            return;
        }
        fadeLight.intensity = currentIntensity;
    }
}
