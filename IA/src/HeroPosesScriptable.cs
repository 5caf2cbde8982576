/*
 * Holds each hero's name and animation clips, plus a single menu pose sprite.
 */
using System;
using UnityEngine;

public class HeroPosesScriptable : ScriptableObject
{
    [Serializable]
    public class Character
    {
        public string Name;
        public AnimationClip[] Animations;
    }

    public Character[] Heroes;
    public Sprite MenuPoseSprite;

}
