/*
 * Runs a pooled rain of meteors for one cast. Initialize resets the object, plays the cast effect
 * for the cast time minus the network delay, and then starts a run of settings.duration seconds.
 * During the run FixedUpdate spawns one meteor every 1/frequency seconds above a random team-0
 * position. Each meteor is announced to the other clients before it is activated after the clock
 * delay. FinishRain sends the end notice, and two seconds later returns the rain and the meteors
 * still under it to the pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class StellarRainController : SkillsNature
{
    public bool init { get; private set; }

    private StellarRainSettings settings;

    private List<StellarMetheorController> metheorReferences;

    private float endTime;
    private float nextMetheorTime;

    /// <summary>
    /// Restarts the full duration from now, so calling it mid-rain extends the run.
    /// </summary>
    public void ResetTime()
    {
        endTime = Time.time + settings.duration;
    }

    public void Initialize(StellarRainSettings skillSettings, TalentManager talentManager, SkillData skillData, GameSettings gameSettings, bool isLocal, HeroNetwork heroNetwork, SpawnPool pool, Match match, SoundManager soundManager)
    {
        // Meteors are parented to this object, so it is detached and put at the origin, and the
        // meteors keep their world positions.
        myTransform.SetParent(null);
        myTransform.position = Vector3.zero;
        // A pooled instance may still have coroutines running from its last use.
        StopAllCoroutines();
        metheorReferences = new List<StellarMetheorController>();

        spawnPool = pool;
        this.talentManager = talentManager;
        this.heroNetwork = heroNetwork;
        this.match = match;
        settings = skillSettings;
        this.gameSettings = gameSettings;
        this.soundManager = soundManager;

        // A cast time of 1.5 with a delay of 0.4 shows the effect for 1.1 s. A delay beyond the
        // cast time gives a negative wait that AnimateSpawn skips. A negative delay also gives no
        // wait.
        if (skillData.delayCompensation >= 0)
        {
            StartCoroutine(AnimateSpawn(settings.castTime - skillData.delayCompensation));
        }
        else
        {
            StartCoroutine(AnimateSpawn(0));
        }

    }

    IEnumerator AnimateSpawn(float animationTime)
    {
        Transform castEffect = spawnPool.Spawn(settings.castEffect, heroNetwork.heroCharacter.heroVisual.myTransform.position, Quaternion.identity);
        if (animationTime > 0)
        {
            yield return SyncClock.Instance.WaitForRealSeconds(animationTime);
        }
        spawnPool.Despawn(castEffect, settings.despawnTime);


        // Meteors start only after the cast. nextMetheorTime is not reset, so when it is already
        // past, the first meteor falls on the next fixed step.
        init = true;
        ResetTime();
    }

    private void FixedUpdate()
    {
        if (init)
        {
            if (Time.time >= endTime)
            {
                FinishRain();
            }
            else
            {
                if (Time.time > nextMetheorTime)
                {
                    StartCoroutine(SpawnMetheor(match.GetRandomPositionByTeam(0) + Vector3.up * settings.spawnHeight, SyncClock.Instance.GetDelayTime()));

                    // A frequency of 4 spaces meteors 0.25 s apart.
                    nextMetheorTime = Time.time + 1f / settings.frequency;
                }
            }
        }
    }

    /// <summary>
    /// The meteor is announced before the delay, so other clients learn of it first. An index of 0
    /// means a new one is assigned from the list count, while other values reuse the index the
    /// caller gives.
    /// </summary>
    public IEnumerator SpawnMetheor(Vector3 position, float delay, int index = 0)
    {
        Transform rain = spawnPool.Spawn(settings.metheorPrefab);
        rain.transform.position = position;

        StellarMetheorController controller = rain.GetComponent<StellarMetheorController>();
        metheorReferences.Add(controller);
        controller.myTransform.SetParent(myTransform);
        controller.gameObject.SetActive(false); //HACK PARA QUE SE EJECUTE EL ONENABLE Y SE SETEE CORRECTAMENTE
        if (index == 0)
            controller.skillNatureParameters.index = metheorReferences.Count;
        else
            controller.skillNatureParameters.index = index;

        NotifyNewMetheor(controller);
        if (delay > 0)
        {
            yield return SyncClock.Instance.WaitForRealSeconds(delay);
        }

        controller.gameObject.SetActive(true);

        controller.Initialize(settings, gameSettings, talentManager, spawnPool, heroNetwork, match, soundManager);
    }

    public void FinishRain()
    {
        NotifyStellarRainEnd(this);
        init = false;
        StartCoroutine(Despawn());
    }

    IEnumerator Despawn()
    {
        yield return SyncClock.Instance.WaitForRealSeconds(2f);
        // Meteors still falling under the rain go back to the pool with it.
        foreach (StellarMetheorController metheor in metheorReferences)
        {
            if (metheor.myTransform.parent == myTransform)
                spawnPool.Despawn(metheor.myTransform);
        }
        spawnPool.Despawn(myTransform);
    }

    void NotifyDestroyMetheor(SkillsNature projectile)
    {
        if (heroNetwork != null)
        {
            SkillData data = new SkillData(SkillData.SkillType.UltimateDefensive, SkillData.EventType.Destroy);
            data.index = projectile.skillNatureParameters.index;
            heroNetwork.SendSkillEvent(data, PhotonTargets.Others);
        }
    }

    /// <summary>
    /// Sent only to the other clients; this client has already spawned the meteor itself.
    /// </summary>
    void NotifyNewMetheor(SkillsNature projectile)
    {
        if (heroNetwork != null)
        {
            SkillData data = new SkillData(SkillData.SkillType.UltimateDefensive, SkillData.EventType.Spawn);
            data.index = projectile.skillNatureParameters.index;
            data.sourcePosition = projectile.myTransform.position;
            heroNetwork.SendSkillEvent(data, PhotonTargets.Others);
        }
    }

    /// <summary>
    /// Only the local player announces the end, so other clients get one EndSkill message.
    /// </summary>
    void NotifyStellarRainEnd(SkillsNature skill)
    {
        if (heroNetwork != null && heroNetwork.isLocalPlayer)
        {
            SkillData data = new SkillData(SkillData.SkillType.UltimateDefensive, SkillData.EventType.EndSkill);
            heroNetwork.SendSkillEvent(data, PhotonTargets.Others);
        }
    }
}
