/*
 * Plays heal or damage feedback on an HP bar, using DOTween and pooled particle effects.
 * Initialize must run first: it stores the settings and pool and records the bar's starting scale.
 * LifeBarEffect then calls either HealEffect or DamageEffect. Heal pulses the scale and flashes a
 * green glow, and damage shakes the position and flashes red. Each effect spawns a particle under
 * effectReference and tracks it in fields with an active flag. A repeat call while an effect is
 * active tears down the previous particle before it starts again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class LifeBarController : MonoBehaviour
{
    [SerializeField] private Image lifebarBaseGlow;
    [SerializeField] private Transform effectReference;
    
    private ParticleSystem currentHealParticle;
    private Transform currentHealParticleTransform;
    private ParticleSystem currentDamageParticle;
    private Transform currentDamageParticleTransform;
    
    
    private SpawnPool spawnPool;
    private GUISettings settings;
    private Transform myTransform;
    private Vector3 initialScale;
    
    private Tween damageShakeTween;
    private Tween healScaleTween;
    private Tween secondHealScaleTween;
    private Tween healColorTween;
    private Tween damageColorTween;
    private Tween secondHealColorTween;
    private Tween secondDamageColorTween;
    
    private bool isHealActive;
    private bool isDamageActive;

    public void Initialize(GUISettings settings, SpawnPool spawnPool)
    {
        this.settings = settings;
        this.spawnPool = spawnPool;
        myTransform = transform;
        // Both Destroy methods and the heal's second scale stage return the bar to this scale.
        initialScale = myTransform.localScale;
    }

    public void LifeBarEffect(bool isHeal)
    {
        if (isHeal)
        {
            HealEffect();
        }
        else
        {
            DamageEffect();
        }   
    }
    
    private void HealEffect()
    {
        // The old particle must be stopped first because CreateHealEffect overwrites the tracked
        // fields. The glow is also cleared so the new colour tween starts from transparent.
        if (isHealActive) // if it's already inside restart the effect
        {
            DestroyHealEffect();
            lifebarBaseGlow.color = new Color(0,0,0,0);
        }
        
        CreateHealEffect(settings.GUIHeal);

        // Kill does not fire OnComplete by default. So an old pulse cannot later call
        // DestroyHealEffect on the newly spawned particle.
        if (healScaleTween != null && healScaleTween.IsActive()) //kill old animations
        {
            healScaleTween.Kill();
        }
        if (secondHealScaleTween != null && secondHealScaleTween.IsActive())
        {
            secondHealScaleTween.Kill();
        }
        //scales stages
        healScaleTween = myTransform.DOScale(settings.healScale, settings.healScaleDuration).OnComplete(delegate
        {
            secondHealScaleTween = myTransform.DOScale(initialScale, settings.healScaleDuration).OnComplete(
                DestroyHealEffect);
        });
        //color stages
        if (healColorTween != null && healColorTween.IsActive())
        {
            healColorTween.Kill();
        }
        if (secondHealColorTween != null && secondHealColorTween.IsActive())
        {
            secondHealColorTween.Kill();
        }
       
        // The glow goes to opaque green and then fades to transparent, each over glowDuration. It
        // runs on its own timing, apart from the scale stages and the particle teardown.
        healColorTween = lifebarBaseGlow.DOColor(new Color32(0,160,0,255), settings.glowDuration).OnComplete(delegate
        {
            secondHealColorTween = lifebarBaseGlow.DOColor(new Color(0, 0, 0, 0), settings.glowDuration);
        });
       
    }
    
    private void DamageEffect()
    {
        if (isDamageActive)
        {
            DestroyDamageEffect();
            lifebarBaseGlow.color = new Color(0,0,0,0);

        }
        
        CreateDamageEffect(settings.GUIDamage);
        
        // Killing the old shake stops its OnComplete from destroying the particle just spawned.
        if (damageShakeTween != null && damageShakeTween.IsActive())
        {
            damageShakeTween.Kill();
        }
        // When the shake ends, DestroyDamageEffect stops the particle and restores the scale.
        damageShakeTween = myTransform.DOShakePosition(settings.shakeDuration, settings.shakeStrength, 
                settings.shakeVibration, settings.shakeRandom, settings.shakeSnap, settings.shakeFadeOut)
            .OnComplete(DestroyDamageEffect);
        
        //color stages
        if (damageColorTween!=null && damageColorTween.IsActive())
        {
            damageColorTween.Kill();
        }
        if (secondDamageColorTween!=null && secondDamageColorTween.IsActive())
        {
            secondDamageColorTween.Kill();
        }
        
        // This is the same two-stage glow as heal, but red. Heal and damage tweens both drive
        // lifebarBaseGlow's colour, and only tweens of the same kind are killed here.
        damageColorTween = lifebarBaseGlow.DOColor(new Color32(255,0,0,255), settings.glowDuration).OnComplete(delegate
        {
            secondDamageColorTween = lifebarBaseGlow.DOColor(new Color(0,0,0,0), settings.glowDuration);
        });
    }

    private void CreateHealEffect(GameObject effect)
    {
        // The flag is set before spawning so that a repeat call knows an instance exists to clean
        // up.
        isHealActive = true;
        currentHealParticleTransform = spawnPool.Spawn(effect);
        currentHealParticleTransform.SetParent(effectReference);
        // The spawned instance is zeroed locally so its particles sit at the reference point.
        currentHealParticleTransform.localPosition = Vector3.zero;
        currentHealParticle = currentHealParticleTransform.GetComponent<ParticleSystem>();
        currentHealParticle.Play();
    }
    private void DestroyHealEffect()
    {
        isHealActive = false;
        currentHealParticle.Stop();
        currentHealParticle = null;
        // Stop lets the live particles run out while Despawn waits one second before returning the
        // instance. The fields are cleared so that only the newest instance is ever tracked.
        spawnPool.Despawn(currentHealParticleTransform, 1.0f);
        currentHealParticleTransform = null;
        // The scale is snapped back so a restarted effect starts from the bar's original size,
        // even if an earlier pulse was cut off mid-tween.
        myTransform.localScale = initialScale;
    }

    private void CreateDamageEffect(GameObject effect)
    {
        isDamageActive = true;
        currentDamageParticleTransform = spawnPool.Spawn(effect);
        currentDamageParticleTransform.SetParent(effectReference);
        currentDamageParticleTransform.localPosition = Vector3.zero;
        currentDamageParticle = currentDamageParticleTransform.GetComponent<ParticleSystem>();
        currentDamageParticle.Play();
    }
    private void DestroyDamageEffect()
    {
        isDamageActive = false;
        currentDamageParticle.Stop();
        currentDamageParticle = null;
        spawnPool.Despawn(currentDamageParticleTransform, 1.0f);
        currentDamageParticleTransform = null;
        myTransform.localScale = initialScale;
    }
    
}
