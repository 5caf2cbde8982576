/*
 * Asset holding avatar and frame sprite arrays; it has no Create menu entry.
 */
using UnityEngine;

public class ProfileInfoScriptable : ScriptableObject
{
    public Sprite[] AvatarSprites;
    public Sprite[] FrameSprites;
}
