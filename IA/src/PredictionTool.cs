/*
 * Keeps a static registry of moving SkillsNature objects and their colliders, shared by every
 * caller in the process. It offers helpers to step all of them forward and to find which colliders
 * overlap a given collider's shape at its current position. AddNewObject and RemoveObject keep the
 * two lists in step with each other.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PredictionTool
{
    static List<Collider> listCollider = new List<Collider>();
    static List<SkillsNature> mobileObjects = new List<SkillsNature>();
    static List<Vector3> listInitialPositions;

    public static void AddNewObject(SkillsNature objectSkillsNature, Collider objectCollider)
    {
        mobileObjects.Add(objectSkillsNature);
        listCollider.Add(objectCollider);
    }

    public static void RemoveObject(SkillsNature objectSkillsNature, Collider objectCollider)
    {
        listCollider.Remove(objectCollider);
        mobileObjects.Remove(objectSkillsNature);
    }

    public static void AdvanceAllObjects(int numFrames, bool includeBall)
    {
        // Frames are the outer loop, so every object advances one frame before any advances the
        // next, keeping them in lockstep.
        for (int f = 0; f < numFrames; f++)
        {
            for (int i = 0; i < mobileObjects.Count; i++)
            {
                mobileObjects[i].AdvanceFrames(1);
            }
        }
    }

    static Collider[] OverlapCapsule(Transform transformCollider, CapsuleCollider capsule)
    {
        // The capsule is switched off during the query so it does not report itself, then switched
        // back on.
        capsule.enabled = false;
        
        // The end points lie on world Y around the position plus the local center, ignoring
        // rotation and scale. With height 2, radius 0.5 and center y 1 at the origin, point1 y is
        // 1.5 and point2 y is 0.5.
        Vector3 point1 = new Vector3(transformCollider.position.x + capsule.center.x, transformCollider.position.y + capsule.center.y + (capsule.height / 2) - capsule.radius, transformCollider.position.z + capsule.center.z);
        Vector3 point2 = new Vector3(transformCollider.position.x + capsule.center.x, transformCollider.position.y + capsule.center.y - (capsule.height / 2) + capsule.radius, transformCollider.position.z + capsule.center.z);

        Collider[] collisions = Physics.OverlapCapsule(point1, point2, capsule.radius);
        
        capsule.enabled = true;

        return collisions;
    }

    public static Collider[] PredictCollisionsObject(Transform objectTranform, Collider objectCollider)
    {
        Collider[] collisions = null;

        // Matches exact collider types only, so derived types and any other shape return null.
        if(objectCollider.GetType().Equals(typeof(BoxCollider)))
        {
            BoxCollider auxCollider = (BoxCollider)objectCollider;
            auxCollider.enabled = false;
			// OverlapBox takes half extents, hence size / 2, and is called with no rotation.
			collisions = Physics.OverlapBox(objectTranform.position + auxCollider.center, auxCollider.size / 2);
            auxCollider.enabled = true;
        }
        if (objectCollider.GetType().Equals(typeof(SphereCollider)))
        {
            SphereCollider auxCollider = (SphereCollider)objectCollider;
            auxCollider.enabled = false;
            collisions = Physics.OverlapSphere(objectTranform.position + auxCollider.center, auxCollider.radius);
            auxCollider.enabled = true;
        }
        else if (objectCollider.GetType().Equals(typeof(CapsuleCollider)))
        {
            collisions = OverlapCapsule(objectTranform, (CapsuleCollider)objectCollider);
        }
        
        return collisions;
    }

    public static bool ExistAnyMobileObject()
    {
        return mobileObjects.Count == 0 ? false : true;
    }
    
}
