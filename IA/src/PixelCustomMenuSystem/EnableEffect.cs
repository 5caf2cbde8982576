/*
 * Visual effect that toggles a set of GameObjects: by default Start activates them and End
 * deactivates them, and changeBehaviour reverses both.
 */
using UnityEngine;
using System;

namespace PixelCustomMenuSystem
{
    [Serializable]
    public class EnableEffect : VisualEffect
    {
        public GameObject[] gameObjects;
        public bool changeBehaviour;
        bool onStart;
        bool onEnd;

        /// <summary>
        /// Must run before Start and End; until it does, both flags are false and both calls
        /// deactivate the objects.
        /// </summary>
        public override void Init()
        {
            if (changeBehaviour)
            {
                onStart = false;
                onEnd = true;
            }
            else
            {
                onStart = true;
                onEnd = false;
            }
        }

        public override void Start()
        {
            for (int i = 0; i < gameObjects.Length; i++)
            {
                gameObjects[i].SetActive(onStart);
            }
        }

        public override void End()
        {
            for (int i = 0; i < gameObjects.Length; i++)
            {
                gameObjects[i].SetActive(onEnd);
            }
        }
    }
}
