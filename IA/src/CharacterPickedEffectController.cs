/*
 * Puts a transition material in the last material slot of every child renderer and animates its
 * shader so the effect fades out after a pick. SetPick reuses that slot or adds one, then
 * SetAllMaterialProperties resets the values and starts a chained DOTween: _Diffuse first, then
 * _OpacityEffect.
 */
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;
using DG.Tweening;

public class CharacterPickedEffectController : MonoBehaviour
{
    [SerializeField]
    private Material CharacterMenuTransition;

    [SerializeField]
    private float speedTransition = 0.5f;

    private List<Renderer> originalObjetShaders;
    private Material[] newMaterials;

    void Awake()
    {
        originalObjetShaders = new List<Renderer>();
    }

    public void SetPick()
    {
        foreach (Renderer mat in GetComponentsInChildren<Renderer>())
        {
            int lastMaterialSlotPosition = 0;

            // Unity adds " (Instance)" to instanced material names, so if the last slot already
            // holds the transition or pick material it is overwritten instead of a new slot being
            // added: 2 materials become 3 on the first pick and stay 3 after that.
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
            // The materials getter returns a new array, so the edited array has to be assigned
            // back for the new slot to be used.
            mat.materials = newMaterials;

            SetAllMaterialProperties(mat, lastMaterialSlotPosition - 1);
        }

    }

    private void SetAllMaterialProperties(Renderer mat, int materialLastPosition)
    {
        // 3000 is Unity's Transparent render queue.
        mat.materials[materialLastPosition].renderQueue = 3000;
        mat.materials[materialLastPosition].SetFloat("_OpacityEffect", 1);
        mat.materials[materialLastPosition].SetFloat("_Diffuse", 0.2f);

        // _Diffuse goes from 0.2 to 0 in 0.2 s, then _OpacityEffect goes from 1 to 0 over
        // speedTransition seconds.
        DOTween.To(() => mat.materials[materialLastPosition].GetFloat("_Diffuse"),
            x => mat.materials[materialLastPosition].SetFloat("_Diffuse", x), 0f, 0.2f)
            .OnComplete(() => DOTween.To(() => mat.materials[materialLastPosition].GetFloat("_OpacityEffect"), x => mat.materials[materialLastPosition].SetFloat("_OpacityEffect", x), 0f, speedTransition));
    }
}
