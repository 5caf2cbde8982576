/*
 * A single falling meteor of the stellar rain. Initialize arms it and sets its speed, and Update
 * moves it down while settings is set. Its first qualifying trigger does one of two things. A
 * player-body contact buffs the hero if they share the caster's team and stuns them otherwise; a
 * floor contact has no effect on heroes. Either contact plays the impact sound and calls
 * DestroyObject. That starts DestroyMetheor once, which spawns an explosion, freezes the meteor,
 * waits rainDestroyTime and despawns it.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class StellarMetheorController : SkillsNature
{
    private StellarRainSettings settings;
    private float speed;
    /// <summary>
    /// Set by Initialize and cleared by the first DestroyObject. Later triggers are ignored, so
    /// each meteor affects at most one hero.
    /// </summary>
    private bool init = false;

    public void Initialize(StellarRainSettings settings, GameSettings gameSettings, TalentManager talentManager, PathologicalGames.SpawnPool pool, HeroNetwork heroNetwork, Match match, SoundManager soundManager)
    {
        init = true;
        this.talentManager = talentManager;
        this.spawnPool = pool;
        this.heroNetwork = heroNetwork;
        this.gameSettings = gameSettings;
        this.match = match;
        this.settings = settings;
        this.speed = settings.fallSpeed;
    }

    void Update()
    {
        // settings stays null until the first Initialize, so an unarmed instance does not fall.
        // After a hit, speed is 0.
        if(settings != null)
        {
            myTransform.position += Vector3.down * speed * Time.deltaTime;
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        if (!this.init)
            return;

        if (other.gameObject.layer == LayerMask.NameToLayer("PlayerBody"))
        {
            // The HeroCondition is read from the collider's parent, so the PlayerBody collider
            // must sit directly under the hero.
            var hero = other.transform.parent.GetComponent<HeroCondition>();
            if (hero != null)
            {
                // The caster's own team includes the caster, so Sakara is buffed by her own
                // meteors.
                if (hero.heroCharacter.GetTeam() == this.heroNetwork.heroCharacter.GetTeam())
                {
                    if (talentManager != null && talentManager.build2UltimateDefensive)
                    {
                        hero.StateManager.EnableModified(true, true, settings.strIncrement * settings.statsTalentIncrementFactor, settings.agiIncrement * settings.statsTalentIncrementFactor, 0f, 0f, settings.incrementDuration);
                    }
                    else
                    {
                        hero.StateManager.EnableModified(true, true, settings.strIncrement, settings.agiIncrement, 0f, 0f, settings.incrementDuration);
                    }
                }
                else
                {
                    if (talentManager != null && talentManager.build1UltimateDefensive)
                    {
                        // For example, a 1.5s stun with factor 2 lasts 3s.
                        hero.StateManager.EnableStun(true, true, settings.stunDuration * settings.stunTalentIncrement);
                    }
                    else
                    {
                        hero.StateManager.EnableStun(true, true, settings.stunDuration);
                    }
                }
                StartCoroutine(PlaySound());
                DestroyObject(other.gameObject);
            }
        }

        if (other.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            StartCoroutine(PlaySound());
            DestroyObject(other.gameObject);
        }
    }

    public override void DestroyObject(GameObject obj = null, Vector3 position = new Vector3())
    {
        // Starts DestroyMetheor, which does the despawn, then clears init.
        if(init)
        {
            // StartCoroutine runs DestroyMetheor up to its first yield at once, so its init check
            // still sees true. Clearing init before this call would make the coroutine exit
            // without despawning.
            StartCoroutine(DestroyMetheor(myTransform.position, 0f));
            init = false;
        }
    }

    public IEnumerator DestroyMetheor(Vector3 position,float delay)
    {
        if (!init)
            yield break;

        yield return SyncClock.Instance.WaitForRealSeconds(delay);

        if (settings.metheorExplosionPrefab != null)
        {
            Transform explosion = this.spawnPool.Spawn(settings.metheorExplosionPrefab, myTransform.position, Quaternion.identity);
            this.spawnPool.Despawn(explosion, settings.rainDestroyTime);
        }

        // This restores the position captured when the coroutine started, and zero speed keeps the
        // meteor there until it despawns.
        myTransform.position = position;
        speed = 0;
        yield return SyncClock.Instance.WaitForRealSeconds(settings.rainDestroyTime);
        this.myTransform.SetParent(this.spawnPool.transform);
        this.spawnPool.Despawn(this.transform);
    }

    IEnumerator PlaySound()
    {
        // The sound is held back only when SyncClock reports delay frames.
        if (SyncClock.Instance.GetDelayFrames() > 0)
        {
            yield return SyncClock.Instance.WaitForDelayFrames();
        }        
        SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.BallImpact, myTransform.position, string.Empty, string.Empty);
    }
}
