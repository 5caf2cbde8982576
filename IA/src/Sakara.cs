/*
 * Scene anchors for Sakara's skills: shots leave from mouthReference, and the cleanse spawns at
 * cleanseReference.
 */
using UnityEngine;

public class Sakara : HeroVisual
{
    public Transform mouthReference;
    public Transform cleanseReference;
}
