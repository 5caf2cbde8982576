/*
 * Asset holding hero avatar and portrait sprite arrays.
 */
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class HeroInfoScriptable : ScriptableObject
    {
        public Sprite[] HeroAvatars;
        public Sprite[] HeroPortraits;
    }
}
