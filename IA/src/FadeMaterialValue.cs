/*
 * Animates one float shader property on this object between a minimum and a maximum at a constant
 * rate, on either a UI Image or a Renderer. Start binds the material once. SetFade sets the
 * direction and start value and turns the fade on. Update then steps the value every frame until
 * it passes the target, and FinishFade snaps it to that target and, when looping, starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeMaterialValue : MonoBehaviour
{
    #region Inspector

    [Tooltip("Propiedad del shader a modificar")]
    [SerializeField] string shaderPropertyName;
    [Tooltip("Valor mínimo que tomará la propiedad del shader")]
    [SerializeField] float minShaderValue;
    [Tooltip("Valor máximo que tomará la propiedad del shader")]
    [SerializeField] float maxShaderValue; 
    [Tooltip("Realiza fadeIn (ir desde el valor mínimo al máximo) o lo contrario")]
    [SerializeField] bool fadeIn;
    [Tooltip("Velocidad del fade")]
    [SerializeField] float velocity;
    [Tooltip("Una vez llegue al valor objetivo (en función si es fadeIn o fadeOut) repetir el fade?")]
    [SerializeField] bool loop;
    [SerializeField] bool isImage;

    #endregion

    #region private atributtes

    bool activeFade;
    Image imageComponent;
    Renderer matRenderer;
    float value;
    Material cloneMaterial;

    #endregion

    #region LifeCycle

    void Start()
    {

        if(isImage)
        {
            imageComponent = GetComponent<Image>();
            // Image.material is shared by default, so a clone is assigned to stop the fade from
            // changing other Images that use the same material.
            cloneMaterial = Instantiate(imageComponent.material);
            imageComponent.material = cloneMaterial;
            imageComponent.material.SetFloat(shaderPropertyName, value);

        }
        else
        {
            matRenderer = GetComponent<Renderer>();
            // Renderer.material already returns a per-renderer instance, so no explicit clone is
            // needed here.
            matRenderer.material.SetFloat(shaderPropertyName, value);
        }
    
    }

    #endregion

    #region public methods

    /// <summary>
    /// Activates the variables to start a shader fade. Parameters can be edited from the inspector too
    /// </summary>
    /// <param name="fadeIn">if true, the shader value starts at the minimum value and goes to the maximum value, 
    /// or otherwise when false</param>
    /// <param name="loop">once the target value is reached (defined with 'fadeIn'), repeat the fade</param>
    public void SetFade(bool fadeIn, bool loop = false)
    {
        this.fadeIn = fadeIn;
        this.loop = loop;
        activeFade = true;
        // A fade-in starts from the minimum and a fade-out from the maximum.
        value = !this.fadeIn ? maxShaderValue : minShaderValue;

        SetValueShader();
    }

    #endregion

    void Update()
    {
        if (activeFade)
        {
            // The step scales with frame time: velocity 2 at 0.1 s per frame moves the value 0.2.
            value += !fadeIn ? -velocity * Time.deltaTime : velocity * Time.deltaTime;

            SetValueShader();
            
            // The value can overshoot the bound by up to one step, and FinishFade clamps it.
            if (fadeIn && value >= maxShaderValue)
            {
                FinishFade();
            }
            else if(!fadeIn && value <= minShaderValue)
            {
                FinishFade();
            }
        }
    }

    void SetValueShader()
    {
        if(isImage)
        {
            imageComponent.material.SetFloat(shaderPropertyName, value);
        }
        else
        {
            matRenderer.material.SetFloat(shaderPropertyName, value);
        }
    }

    void FinishFade()
    {
        activeFade = false;
        
        value = !fadeIn ? minShaderValue : maxShaderValue;

        SetValueShader();

        if (loop)
        {
            // Looping restarts from the start value instead of reversing, so a fade-in from 0 to 1
            // jumps back to 0 on each cycle.
            SetFade(fadeIn, loop);
        }
    }
}
