/*
 * Provides the shared setup and checks for online skill tests, in which a local and a remote copy
 * of a hero each play the same skill. Start picks one of four abstract test coroutines from
 * checkType, and a subclass implements them. CreateHeroes builds the hero pair, and optionally
 * enemies, through TestCreator and stores them in the protected fields that the other methods
 * read. LaunchSkill fires a skill on the local hero. HandleEvents relays each event to the local
 * and/or remote hero after a simulated network delay, which UpdateDataLocalEvent or
 * UpdateDataRemoteEvent stamps into the SkillData. CheckImpactTest and CheckLaunchTest compare the
 * two copies and end in IntegrationTest.Fail or Pass.
 */
using EditorTools;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class TestOnlineSkills : MonoBehaviour
{
    protected Match match;
    /// <summary>
    /// Read only in Start, so changing it after Start has no effect on which test runs.
    /// </summary>
    public CheckType checkType;
    [Tooltip("Que habilidad es?")]
    public SkillData.SkillType skillType;

    public enum CheckType { Launch, Impact, StopSkill, Interact };

    /// <summary>
    /// Simulated one-way delays in seconds, copied into every SkillData; the local path waits
    /// localDelay and the remote path waits the average of both.
    /// </summary>
    public float localDelay = 0.07f;
    public float remoteDelay = 0.07f;
    ///Margen de error permitido para la posición y tiempo de impacto
    ///El tamaño que queramos que tengan nuestros colliders para que el impacto lo tome con más ligereza
    public float colliderSize = 0.73f;
    /// <summary>
    /// Largest allowed x difference between an impact and its target in CheckImpactTest;
    /// CheckLaunchTest uses it as the base tolerance.
    /// </summary>
    public float positionErrorMargin = 0.02f;
    /// <summary>
    /// CheckImpactTest raises this field itself when localDelay &gt; remoteDelay, so the raise
    /// carries over into any later call on the same component.
    /// </summary>
    public float timeErrorMargin = 0.02f;
    [Tooltip("Que evento lanza la habilidad?")]
    public SkillData.EventType launchEvent = SkillData.EventType.StartSkill;
    /// <summary>
    /// Si no esta lleno con ningun objeto, NO va a haber assert del lado del impacto
    /// en el caso que le ataque a alguien que esta "sentado" no va a tener una posición inicial en la que impactar
    /// </summary>
    public GameObject impactWall;

    //variables testing impacto
    protected float localImpactTime;
    /// <summary>
    /// These impact times and positions are only read here, by CheckImpactTest, so they must be set
    /// before it runs.
    /// </summary>
    protected float remoteImpactTime;
    protected float localVisualDestroyedTime;
    protected Vector3 localImpactPosition;
    protected float remoteVisualDestroyedTime;
    protected Vector3 remoteImpactPosition;

    /// <summary>
    /// Filled by both CreateHeroes overloads and used by LaunchSkill, the relay coroutines and
    /// EndTestDestroy.
    /// </summary>
    protected HeroCharacter heroLocal;
    protected HeroCharacter heroRemote;

    /// <summary>
    /// Filled only by the five-out overload of CreateHeroes; CheckImpactTest reads them when
    /// impactWall is null.
    /// </summary>
    protected HeroCharacter enemyLocal;
    protected HeroCharacter enemyRemote;
    /// <summary>
    /// Unity calls this once; a checkType outside the four cases starts no test.
    /// </summary>
    public void Start()
    {
        switch (checkType)
        {
            case CheckType.Launch:
                StartCoroutine(OnTestLaunch());
                break;
            case CheckType.Interact:
                StartCoroutine(OnTestInteract());
                break;
            case CheckType.Impact:
                StartCoroutine(OnTestImpact());
                break;
            case CheckType.StopSkill:
                StartCoroutine(OnTestStopSkill());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Creates the pair as HeroCharacter into the base fields and then casts to the caller's type,
    /// so a heroChar that the created objects are not throws InvalidCastException; match is passed
    /// by ref so TestCreator can set it.
    /// </summary>
    protected void CreateHeroes<heroChar>(HeroNames.Names player, out heroChar localPlayer, out heroChar remotePlayer) where heroChar : HeroCharacter
    {
        TestCreator.CreateOnlineProjectileTestHeroes<HeroCharacter>(player, out heroLocal, out heroRemote, ref match);
        localPlayer = (heroChar)heroLocal;
        remotePlayer = (heroChar)heroRemote;
    }

    /// <summary>
    /// Same as the short overload but also returns the two enemies, forwarding xDistance (9 by
    /// default) to TestCreator.
    /// </summary>
    protected void CreateHeroes<heroChar>(HeroNames.Names player, out heroChar localPlayer, out heroChar remotePlayer, out HeroCharacter localEnemy, out HeroCharacter remoteEnemy, float xDistance = 9) where heroChar : HeroCharacter
    {
        TestCreator.CreateOnlineProjectileTestHeroes<HeroCharacter>(player, out heroLocal, out heroRemote, out enemyLocal, out enemyRemote, ref match, xDistance);
        localPlayer = (heroChar)heroLocal;
        remotePlayer = (heroChar)heroRemote;
        localEnemy = enemyLocal;
        remoteEnemy = enemyRemote;
    }

    /// <summary>
    /// With no argument, builds a SkillData from skillType and launchEvent; it is stamped with
    /// local timing and handed to the local hero at once, without the relay wait.
    /// </summary>
    protected void LaunchSkill(SkillData data = null)
    {
        if (data == null)
            data = new SkillData(skillType, launchEvent);
        UpdateDataLocalEvent(data);
        heroLocal.Skills.Event(data);
    }

    /// <summary>
    /// Routes by event type: Aim, StartSkill and Spawn reach only the remote hero, Interact and
    /// Destroy reach both, and every other type is dropped.
    /// </summary>
    protected virtual void HandleEvents(SkillData data, PhotonTargets targets)
    {
        switch (data.eventType)
        {
            case SkillData.EventType.Aim:   //Por ahora solo testea el aim visual
                StartCoroutine(LaunchRemoteSkillEvent(data));
                break;
            case SkillData.EventType.Interact:
                StartCoroutine(LaunchLocalSkillEvent(data));
                StartCoroutine(LaunchRemoteSkillEvent(data));
                break;
            case SkillData.EventType.Destroy: //Por ahora solo llega el destroy visual
                StartCoroutine(LaunchLocalSkillEvent(data));
                StartCoroutine(LaunchRemoteSkillEvent(data));
                break;
            default:
                // Inner switch sends StartSkill and Spawn to the remote hero only.
                switch (data.eventType)
                {
                    case SkillData.EventType.StartSkill:
                    case SkillData.EventType.Spawn:
                        StartCoroutine(LaunchRemoteSkillEvent(data));
                        break;
                    default:
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Works on the object returned by CloneSerialized, so the timing written by
    /// UpdateDataLocalEvent goes into that object and not into the data passed in.
    /// </summary>
    protected virtual IEnumerator LaunchLocalSkillEvent(SkillData data)
    {
        SkillData localData = data.CloneSerialized();
        UpdateDataLocalEvent(localData);
        // Waits the local tripTime converted to frames; with the default 0.07 s that is whatever
        // frame count DelayToFrames gives for 0.07.
        yield return SyncClock.Instance.WaitForFrames(SyncClock.DelayToFrames(localData.tripTime));
        // Keeps the sent x and y but takes z from the receiving hero's current position.
        localData.sourcePosition = new Vector3(localData.sourcePosition.x, localData.sourcePosition.y, heroLocal.myTransform.position.z);
        heroLocal.Skills.Event(localData);
    }

    protected virtual IEnumerator LaunchRemoteSkillEvent(SkillData data)
    {
        // Same relay as the local one, but stamped with remote timing and delivered to heroRemote.
        SkillData remoteData = data.CloneSerialized();
        UpdateDataRemoteEvent(remoteData);
        yield return SyncClock.Instance.WaitForFrames(SyncClock.DelayToFrames(remoteData.tripTime));
        remoteData.sourcePosition = new Vector3(remoteData.sourcePosition.x, remoteData.sourcePosition.y, heroRemote.myTransform.position.z);
        heroRemote.Skills.Event(remoteData);
    }

    protected abstract IEnumerator OnTestLaunch();
    protected abstract IEnumerator OnTestImpact();
    protected abstract IEnumerator OnTestStopSkill();
    protected abstract IEnumerator OnTestInteract();

    /// <summary>
    /// Visuals are destroyed first with deferred Destroy, then the hero objects immediately; each
    /// hero is checked for null so a test that never created one can still call this.
    /// </summary>
    public virtual void EndTestDestroy()
    {
        if (heroLocal != null)
            Destroy(heroLocal.heroVisual.gameObject);
        if (heroRemote != null)
            Destroy(heroRemote.heroVisual.gameObject);
        if (heroLocal != null)
        {
            DestroyImmediate(heroLocal.gameObject);
        }
        if (heroRemote != null)
        {
            DestroyImmediate(heroRemote.gameObject);
        }
    }

    /// <summary>
    /// Local timing: the event travels for localDelay and needs no compensation.
    /// </summary>
    protected void UpdateDataLocalEvent(SkillData data)
    {
        data.localDelay = localDelay;
        data.remoteDelay = remoteDelay;
        data.tripTime = localDelay;
        data.delayCompensation = 0;
        data.isLocal = true;
    }

    /// <summary>
    /// Remote timing: tripTime is the mean delay; with local 0.1 and remote 0.04, tripTime is 0.07
    /// and delayCompensation is 0.03.
    /// </summary>
    protected void UpdateDataRemoteEvent(SkillData data)
    {
        data.localDelay = localDelay;
        data.remoteDelay = remoteDelay;
        data.tripTime = (localDelay + remoteDelay) / 2f;
        data.isLocal = false;
        // Equals (localDelay - remoteDelay) / 2, so it is negative when the remote delay is larger
        // and zero when they match.
        data.delayCompensation = localDelay - data.tripTime;
    }

    protected void RegisterImpactProjectiles(SkillProjectileBase local, SkillProjectileBase remote)
    {
    }

    protected void BeginProjectileDestroy(SkillsNature skill)
    {
    }
    protected void VisualDestroyed(SkillsNature skill)
    {
    }

    /// <summary>
    /// Adds colliderSize to each impact x before comparing; for example, an impact at 4.27 plus
    /// 0.73 gives 5.0, which passes against a wall at 5.0 with the 0.02 margin.
    /// </summary>
    protected void CheckImpactTest()
    {
        if (impactWall != null)
        {
            if (Mathf.Abs(localImpactPosition.x + colliderSize - impactWall.transform.position.x) > positionErrorMargin)
            {
                IntegrationTest.Fail("El impacto del proyectil local (" + (localImpactPosition.x + colliderSize) + ") no ocurrió en la pared (" + impactWall.transform.position.x + ")");
            }
            if (Mathf.Abs(remoteImpactPosition.x + colliderSize - impactWall.transform.position.x) > positionErrorMargin)
            {
                IntegrationTest.Fail("El impacto del proyectil remoto (" + (remoteImpactPosition.x + colliderSize) + ") no ocurrió en la pared (" + impactWall.transform.position.x + ")");
            }
        }
        else
        {
            // Pairs each projectile with the opposite side's enemy, local against enemyRemote and
            // remote against enemyLocal, so both enemy fields must be set.
            if (Mathf.Abs(localImpactPosition.x + colliderSize - enemyRemote.transform.position.x) > positionErrorMargin)
            {
                IntegrationTest.Fail("El impacto del proyectil local (" + (localImpactPosition.x + colliderSize) + ") no ocurrió con enemigo (" + enemyRemote.transform.position.x + ")");
            }
            if (Mathf.Abs(remoteImpactPosition.x + colliderSize - enemyLocal.transform.position.x) > positionErrorMargin)
            {
                IntegrationTest.Fail("El impacto del proyectil remoto (" + (remoteImpactPosition.x + colliderSize) + ") no ocurrió con enemigo (" + enemyLocal.transform.position.x + ")");
            }
        }


        /// Debug por si estuvieran muy separados los delays
        if (localDelay > remoteDelay)
        {
            // With local 0.1 and remote 0.04 this logs 0.03 and widens timeErrorMargin by 0.03.
            EditorDebug.Log("Los mensajes me llegaran con un delay de " + ((localDelay - remoteDelay) / 2));
            timeErrorMargin += (localDelay - remoteDelay) / 2;
        }
        if(Mathf.Abs(localVisualDestroyedTime - remoteVisualDestroyedTime) > timeErrorMargin)
        {
            IntegrationTest.Fail("Hay una diferencia de tiempo entre la destrucción de los visuales de " + Mathf.Abs(localVisualDestroyedTime - remoteVisualDestroyedTime) + " cuando esto no debería haber superado los " + timeErrorMargin);
        }
        IntegrationTest.Pass();
    }

    /// <summary>
    /// Allows one physics step of remote travel on top of the margin; with a velocity of 15 and
    /// fixedDeltaTime 0.02, the limit is 0.02 + 0.3 = 0.32.
    /// </summary>
    protected void CheckLaunchTest(Rigidbody localProjectile, Rigidbody remoteProjectile)
    {
        var error = Mathf.Abs(localProjectile.position.x - remoteProjectile.position.x);
        var speedError = Mathf.Abs(remoteProjectile.velocity.x) * Time.fixedDeltaTime;
        if (error > positionErrorMargin + speedError)
        {
            IntegrationTest.Fail("distancia entre visuales de: " + Mathf.Abs(localProjectile.position.x - remoteProjectile.position.x) + " Local: " + localProjectile.position.x + " Remote: " + remoteProjectile.position.x);
        }
        else
        {
            IntegrationTest.Pass();
        }
    }
}
