/*
 * Adds or reuses a last-slot transition material on each child renderer and drives a dissolve
 * effect on it, depending on the flag given to SetTransition. EffectTransition picks the slot and
 * SetAllMaterialProperties sets the start values. When the flag is true it chains a _Diffuse tween
 * into a _DissolveAmount tween. When it is false it stops the tweens on this component.
 */
using DG.Tweening;
using UnityEngine;

public class CharacterTransitionEffectController : MonoBehaviour
{
    [SerializeField]
    private Material CharacterMenuTransition;

    [SerializeField]
    private float speedTransition = 0.5f;
    private Material[] newMaterials;

    /// <summary>
    /// These hold only the tweens from the last renderer handled, because each pass of the renderer
    /// loop overwrites them.
    /// </summary>
    private Tween tween;
    private Tween secondTween;


    private void EffectTransition(bool active)
    {
        foreach (Renderer mat in GetComponentsInChildren<Renderer>())
        {
            int lastMaterialSlotPosition = 0;

            // If the last slot already holds the transition or pick instance, it is reused so that
            // repeated calls do not add more slots.
            if (mat.materials[mat.materials.Length - 1].name == "CharacterMenuTransition (Instance)" || mat.materials[mat.materials.Length - 1].name == "CharacterMenuPick (Instance)")
            {
                lastMaterialSlotPosition = mat.materials.Length;
                newMaterials = new Material[lastMaterialSlotPosition];

            }
            else
            {
                lastMaterialSlotPosition = mat.materials.Length + 1;
                newMaterials = new Material[lastMaterialSlotPosition];
            }

            for (int i = 0; i < mat.materials.Length; i++)
            {
                newMaterials[i] = mat.materials[i];
            }

            newMaterials[lastMaterialSlotPosition - 1] = CharacterMenuTransition;
            mat.materials = newMaterials;

            SetAllMaterialProperties(mat, active, lastMaterialSlotPosition - 1);
        }
    }

    private void SetAllMaterialProperties(Renderer mat, bool active, int materialsLastPosition)
    {
        mat.materials[materialsLastPosition].renderQueue = 3000;
        // The start values are set even when the flag is false, so stopping the tweens leaves the
        // effect at full dissolve and a diffuse of 0.5.
        mat.materials[materialsLastPosition].SetFloat("_DissolveAmount", 1);
        mat.materials[materialsLastPosition].SetFloat("_Diffuse", 0.5f);

        if (active)
        {
            // The _Diffuse value goes from 0.5 to 0 in 0.3 s, then _DissolveAmount goes from 1 to
            // 0 over speedTransition seconds. Both tweens use this component as their id so they
            // can be killed together.
            tween = DOTween.To(() => mat.materials[materialsLastPosition].GetFloat("_Diffuse"), x => mat.materials[materialsLastPosition].SetFloat("_Diffuse", x), 0f, 0.3f).SetId(this).OnComplete(() => secondTween = DOTween.To(() => mat.materials[materialsLastPosition].GetFloat("_DissolveAmount"), x => mat.materials[materialsLastPosition].SetFloat("_DissolveAmount", x), 0f, speedTransition).SetId(this));
        }
        else
        {
            if (tween != null)
                tween.Kill();

            if (secondTween != null)
                secondTween.Kill();

            // Killing by id also stops the tweens on earlier renderers, which the two fields no
            // longer reference.
            DOTween.Kill(this);
        }

    }

    public void SetTransition(bool active)
    {
        EffectTransition(active);
    }
}
