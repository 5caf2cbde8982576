/*
 * Tints a ball's trail effect by launch kind and later returns it to its spawn pool. EnableEffect
 * must run first, because it stores the transform and pool that the disable path uses.
 * DisableEffect detaches the effect and despawns it back under the pool after a 0.7 second delay.
 */
using System.Collections;
using PathologicalGames;
using Sirenix.OdinInspector;
using UnityEngine;

public class BallTrailEffectController : MonoBehaviour
{
    [SerializeField] private ParticleSystem[] particleSystems;
    [SerializeField] private TrailRenderer[] trail;
    [SerializeField] private Color[] green;
    [SerializeField] private Color[] blue;
    [SerializeField] private Color[] yellow;
    [SerializeField] private Color[] red;
    [SerializeField] private Gradient[] colorTrail;
    
    [SerializeField] private ParticleSystem[] particleSystemLocals;
    [SerializeField] private ObjectRotator objectRotators;

    private Transform myTransform;
    private SpawnPool spawnPool;

    public void EnableEffect(HeroLaunchData launchData, SpawnPool spawnPool)
    {
        objectRotators.enabled = true;
        myTransform = transform;
        this.spawnPool = spawnPool;
        // Green with the first gradient is the fallback for passes and for any launch type without
        // a case below.
        var colorType = green;
        var gradient = colorTrail[0];
        if (launchData.isPass)
        {
            colorType = green;
        }
        else
        {
            switch (launchData.type)
            {
                case HeroLaunchData.LaunchType.normal:
                    gradient = colorTrail[1];
                    colorType = blue;
                    break;
                case HeroLaunchData.LaunchType.effect:
                    gradient = colorTrail[2];
                    colorType = yellow;
                    break;
                case HeroLaunchData.LaunchType.parabolic:
                    gradient = colorTrail[3];
                    colorType = red;
                    break;
                default:
                    break;
            }
        }
        
        SetColor(colorType, gradient);
    }

    public void DisableEffect(bool reset)
    {
        objectRotators.enabled = false;
        myTransform.SetParent(null);
        // With reset set, the effect is despawned at once; otherwise only the local particle
        // systems stop emitting before the delayed despawn.
        if (reset)
            DisableTrail();
        else
        {
            for (var i = 0; i < particleSystemLocals.Length; i++)
            {
                particleSystemLocals[i].Stop();
            }
        }
        
        StartCoroutine(DelayedDisableTrail());
    }
    
    private void DisableTrail()
    {
        spawnPool.Despawn(myTransform);
        // The effect was detached in DisableEffect, so it is parented back under the pool's
        // transform here.
        myTransform.SetParent(spawnPool.transform);
    }

    IEnumerator DelayedDisableTrail()
    {
        yield return new WaitForSeconds(0.7f);
        DisableTrail();
    }

    private void SetColor(Color[] colors, Gradient gradientColor)
    {
        for (var i = 0; i < particleSystems.Length; i++)
        {
            var main = particleSystems[i].main;
            // Only the RGB comes from the palette, which is indexed per system; each system keeps
            // the alpha already set on its start color.
            main.startColor = new Color(colors[i].r, colors[i].g, colors[i].b, main.startColor.color.a);
        }

        for (var i = 0; i < trail.Length; i++)
        {
            trail[i].colorGradient = gradientColor;
        }
    }
}
