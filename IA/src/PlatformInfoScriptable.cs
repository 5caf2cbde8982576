/*
 * Asset holding platform sprites, which can be made from the Create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "PlatformInfo", menuName = "PlatformInfo", order = 1)]
public class PlatformInfoScriptable : ScriptableObject
{
    public Sprite[] platformSprites;
}
