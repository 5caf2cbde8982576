/*
 * Base for networked projectile skills. It compensates for network delay, drives a
 * collision-prediction object, and tells all clients when the projectile is destroyed. On the
 * resulting event it applies hit hooks and returns the predictor to the pool. Subclasses call
 * DelayCompensation before AssingColliderPrediction, which passes on appliedDelay and
 * colliderWaitFrames. SaveSkillData keeps the copy that FixedUpdate later hands to
 * LaunchSkillVisual once retardedFrames counts down. DestroyObject stops motion and sends a
 * Despawn event to everyone through the server. FinishAction then runs the owner and impact hooks
 * and clean-up.
 */
using DG.Tweening;
using Photon;
using UnityEngine;
using HeroSkills;

public abstract class SkillProjectileBase : SkillsNature, IControllerMobile, ICustomEvent, IController
{
    /// <summary>
    /// Serialized copy used for the deferred launch visual; DestroyObject zeroes its
    /// sourceVelocity.
    /// </summary>
    SkillData lastSkillData;

    protected bool init;
    /// <summary>
    /// -1 means idle; a value of 0 or more counts down once per FixedUpdate, and the visual fires
    /// on the step that finds 0.
    /// </summary>
    protected int retardedFrames = -1;
    /// <summary>
    /// Frames the compensation ran behind, set only when delayCompensation converts to a negative
    /// frame count.
    /// </summary>
    protected int framesLate;
    protected int projectileDirectionSign;

    protected ColliderPrediction colliderPrediction;
    /// <summary>
    /// appliedDelay minus the unclamped retardedFrames, handed to the collider prediction.
    /// </summary>
    protected int colliderWaitFrames;

    protected SkillProjectileBase() { }

    protected void FixedUpdate()
    {
        // With retardedFrames 2, steps go 2→1, 1→0, then 0→-1 with the visual launched on the
        // third step; leaving -1 makes it fire once only.
        if (retardedFrames > 0)
        {
            retardedFrames--;
        } else if (retardedFrames == 0)
        {
            retardedFrames--;

            LaunchSkillVisual(lastSkillData);
        }
    }

    protected void TriggerCollision(Collider other)
    {
        // Wall hits count only when CheckProjectileWallCollision accepts them for this travel
        // direction; any other collider goes straight to nature interactions.
        if (other.gameObject.CompareTag("WallUp") || other.gameObject.CompareTag("WallDown"))
        {
            if (CheckProjectileWallCollision(other.gameObject, projectileDirectionSign))
                CheckNatureInteractions(other);
        }
        else
        {
            CheckNatureInteractions(other);
        }
    }

    public override void DestroyObject(GameObject impactedObject = null, Vector3 position = default(Vector3))
    {
        // Disabled so the predictor's collider raises no further triggers while the despawn is in
        // flight.
        colliderPrediction.myCollider.enabled = false;

        lastSkillData.sourceVelocity = Vector3.zero;
        myRigidbody.velocity = Vector3.zero;

        HeroCharacter hero = null;
        // Only a body on the player layer counts as a hero hit, and the HeroCharacter is read from
        // that body's parent.
        if (impactedObject != null && impactedObject.layer == gameSettings.HeroSettings.playerBodyMask)
        {
            hero = impactedObject.transform.parent.GetComponent<HeroCharacter>();
        }

        NotifyDestroy(hero);
    }

    protected virtual void NotifyDestroy(HeroCharacter heroCharater)
    {
        // The Despawn message carries this projectile's type, owner, index and position. It lists
        // its own index in groupIndex and names the hit player when there is one.
        SkillData skillData = new SkillData(skillNatureParameters.type, SkillData.EventType.Despawn);
        skillData.playerOwner = skillNatureParameters.player;
        skillData.teamOwner = skillNatureParameters.team;
        skillData.index = skillNatureParameters.index;

        skillData.localDelay = SyncClock.FramesToDelay(appliedDelay);
        skillData.sourcePosition = colliderPrediction.myTransform.position;
        skillData.groupIndex.Add(skillData.index);

        if (heroCharater != null)
        {
            skillData.playerAffected = heroCharater.GetPlayerNumber();
            skillData.destroyType = SkillData.DestroyType.Hero;
        }
        else
        {
            skillData.destroyType = SkillData.DestroyType.Other;
        }

        heroNetwork.SendSkillEvent(skillData, PhotonTargets.AllViaServer);
    }

    public void FinishAction(SkillData skillData)
    {
        // playerAffected above 0 marks a hero hit. Owner hooks run only when playerOwner is also
        // above 0. Local hooks run only on the client owning that hero, and All hooks run on every
        // client.
        if (skillData.playerAffected > 0)
        {
            if (skillData.playerOwner > 0)
            {
                HeroNetwork playerOwner = match.GetHeroNetwork(skillData.playerOwner);

                if (playerOwner.isLocalPlayer)
                {
                    HeroOwnerLocal(playerOwner.heroCondition);
                }

                HeroOwnerAll(playerOwner.heroCondition);
            }

            HeroNetwork playerAffected = match.GetHeroNetwork(skillData.playerAffected);

            if (playerAffected.isLocalPlayer)
            {
                HeroImpactLocal(playerAffected.heroCondition);
            }

            HeroImpactAll(playerAffected.heroCondition);
        } else
        {
            DestroyNoHeroImpact(skillData);
        }

        // ActionDestroy runs on both paths, before the pooled predictor is released.
        ActionDestroy();

        // Only a prediction made in this life goes back: a zurg ended while it digs has none yet.
        if (colliderPrediction != null)
        {
            spawnPool.Despawn(colliderPrediction.myTransform, spawnPool.transform);
            // Cleared so a later call does not despawn the same pooled object twice.
            colliderPrediction = null;
        }
    }

    protected virtual void HeroOwnerLocal(HeroCondition heroOwner) { }
    protected virtual void HeroOwnerAll(HeroCondition heroOwner) { }
    protected virtual void HeroImpactLocal(HeroCondition heroAffected) { }
    protected virtual void HeroImpactAll(HeroCondition heroAffected) { }

    protected virtual void DestroyNoHeroImpact(SkillData skillData) { }

    protected virtual void ActionDestroy() { }

    public virtual void RemoteRecalculateSpeed(ModifierData data)
    {
        // Speed changes from the network overwrite velocity directly rather than adjusting it.
        myRigidbody.velocity = data.velocity;
    }

    public void FinishVisualEffect(SkillData skillData)
    {
        VisualDestroy(skillData);
    }

    protected void DelayCompensation(SkillData skillData)
    {
        // The local owner, or the master client for a projectile without a hero, uses localDelay;
        // every other client uses remoteDelay.
        if ((heroNetwork == null && PhotonNetwork.isMasterClient) ||
            (heroNetwork != null && heroNetwork.isLocalPlayer))
        {
            appliedDelay = SyncClock.DelayToFrames(skillData.localDelay);
        }
        else
        {
            appliedDelay = SyncClock.DelayToFrames(skillData.remoteDelay);
        }

        retardedFrames = SyncClock.DelayToFrames(skillData.delayCompensation);

        // With appliedDelay 5 and compensation of 3 frames, the collider waits 2. With
        // compensation of -2 frames it waits 7, framesLate becomes 2 and retardedFrames 0, so the
        // visual launches on the next step.
        colliderWaitFrames = appliedDelay - retardedFrames;

        if (retardedFrames < 0)
        {
            framesLate = -retardedFrames;
            retardedFrames = 0;
        }
    }

    protected void AssingColliderPrediction(SkillData skillData, Collider collider)
    {
        colliderPrediction = spawnPool.Spawn(gameSettings.HeroSettings.predictionSkillPrefab, myTransform.position, myTransform.rotation).GetComponent<ColliderPrediction>();
        // Detached from the pool's parent so it moves on its own, and given the projectile
        // collider's layer so it collides the same way.
        colliderPrediction.transform.SetParent(null);

        colliderPrediction.gameObject.layer = collider.gameObject.layer;

        colliderPrediction.Initialize(gameSettings, this, myTransform.position, collider, skillData.sourceVelocity, appliedDelay, colliderWaitFrames);
    }

    protected void SaveSkillData(SkillData skillData)
    {
        lastSkillData = skillData.CloneSerialized();
    }

    protected abstract void LaunchSkillVisual(SkillData skillData);

    public abstract void StartEffect(SkillData skillData);
    protected abstract void VisualDestroy(SkillData skillData);
    public abstract void Sincronization(SkillData skillData);

    public void ManageEvent(SkillData skillData)
    {
    }

    public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
    {
        // The explicit cast picks the visitor's IControllerMobile overload for this object.
        iControllerVisitor.Visit((IControllerMobile)this, skillData);
    }
}
