/*
 * Rebinds the SkinnedMeshRenderer on this object to the matching bones of another model, found by
 * name, and then enables the DynamicBone that fits the current scene. ChangeComponents records the
 * renderer's current bone names into names; Initialize later looks up each name depth-first under
 * the given model and writes the found transform into the same slot. In gameplay scenes the
 * gameplay DynamicBone is enabled and the menu one disabled, and elsewhere the reverse.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class bones : MonoBehaviour
{
    [SerializeField] private GameObject sourceModel;

    [SerializeField] private DynamicBone dynamicBoneMenu;
    [SerializeField] private DynamicBone dynamicBoneGamePlay;

    [SerializeField] private string[] names;

    public void Initialize(GameObject sourceModel)
    {
        this.sourceModel = sourceModel;

        if (this.GetComponent<SkinnedMeshRenderer>() != null)
        {
            var bones = this.GetComponent<SkinnedMeshRenderer>().bones;

            for (int i = 0; i < names.Length; i++)
                bones[i] = this.SearchHierarchyForBone(sourceModel.transform, names[i]);

            // The bones getter returns a copy of the array, so the edited array has to be assigned
            // back for the change to take effect.
            this.GetComponent<SkinnedMeshRenderer>().bones = bones;
        }

        ActivateDynamicBones();
    }

    public void ChangeComponents()
    {
        SkinnedMeshRenderer skinnedMeshRenderer = this.GetComponent<SkinnedMeshRenderer>();

        // Resizes names to the renderer's bone count, so Initialize later fills exactly that many
        // slots.
        names = new string[skinnedMeshRenderer.bones.Length];

        for (int i = 0; i < skinnedMeshRenderer.bones.Length; i++)
        {
            names[i] = skinnedMeshRenderer.bones[i].name;
        }
    }

    /// <summary>
    /// Searches depth-first in pre-order and returns the first match, so when several bones share a
    /// name the one met first in traversal wins; it returns null when nothing matches.
    /// </summary>
    private Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name)
            return current;

        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = this.SearchHierarchyForBone(current.GetChild(i), name);

            if (found != null)
                return found;
        }

        return null;
    }

    private void ActivateDynamicBones()
    {
        if (SceneNames.IsGamePlayScene(SceneManager.GetActiveScene().name))
        {
            ActivateDynamicBone(dynamicBoneMenu, false);
            ActivateDynamicBone(dynamicBoneGamePlay, true);
        }
        else
        {
            ActivateDynamicBone(dynamicBoneGamePlay, false);
            ActivateDynamicBone(dynamicBoneMenu, true);
        }
    }

    private void ActivateDynamicBone(DynamicBone dynamicBone, bool active)
    {
        // Either DynamicBone may be left unassigned, and a null one is skipped.
        if (dynamicBone != null)
        {
            dynamicBone.enabled = active;
        }
    }
}
