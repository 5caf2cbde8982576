/*
 * Chooses one of three size presets from the damage dealt, gives each particle system a random
 * start size between its preset entry's x and y, then plays the core system.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class BallImpactSize : MonoBehaviour
{
    [SerializeField] private ParticleSystem[] particleSystems;
    [SerializeField] private Vector2[] sizeType1;
    [SerializeField] private Vector2[] sizeType2;
    [SerializeField] private Vector2[] sizeType3;
    
    [SerializeField] private ParticleSystem particleSystemCore;

    public void SetSize(float damage, BallController.Settings ballSettings)
    {
        Vector2[] sizes;
        // The checks are strict and the higher threshold comes first: with thresholds 5 and 10,
        // damage 10 picks size 2 and damage 5 picks size 1.
        if (damage > ballSettings.damageForSize3)
        {
            sizes = sizeType3;
        }
        else if (damage > ballSettings.damageForSize2)
        {
            sizes = sizeType2;
        }
        else
        {
            sizes = sizeType1;
        }

        for (var i = 0; i < particleSystems.Length; i++)
        {
            var main = particleSystems[i].main;
            main.startSize = new ParticleSystem.MinMaxCurve(sizes[i].x, sizes[i].y);            
        }
        
        particleSystemCore.Play();
    }
}
