/*
 * Asset holding a sprite array for chests, which can be made from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "ChestInfo", menuName = "ChestInfo", order = 1)]
public class ChestInfoScriptable : ScriptableObject {

    [SerializeField]
    public Sprite[] chestSprites;

    
}
