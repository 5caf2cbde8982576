/*
 * Trigger on a wall that times impacts in physics steps. Each entering object is sorted by whether
 * it has a SkillsNature (the visual) or not, and by z > 0 (local) or not (remote). On the fourth
 * entry, the visual-minus-plain frame gap on each side must equal that side's appliedDelay. The
 * test then passes or fails and removes player and ball objects.
 */
using UnityEngine;

public class WallCollisionSkillTestCollider : MonoBehaviour {

    int framesLocalToCollision, framesLocalVisualToCollision, framesLocalDifference;
    int framesRemoteToCollision, framesRemoteVisualToCollision, framesRemoteDifference;
    /// <summary>
    /// countFrames counts FixedUpdate calls since Start; numImpact counts trigger entries.
    /// </summary>
    int countFrames, numImpact;
    SkillsNature skillNature;
	// Use this for initialization
	void Start () {
        framesLocalToCollision = 0;
        framesLocalVisualToCollision = 0;
        framesLocalDifference = 0;
        framesRemoteToCollision = 0;
        framesRemoteVisualToCollision = 0;
        framesRemoteDifference = 0;
        countFrames = 0;
        numImpact = 0;
    }

    void FixedUpdate()
    {
        countFrames += 1;
    }

    void OnTriggerEnter(Collider other)
    {
        skillNature = other.gameObject.GetComponent<SkillsNature>();

        if (skillNature == null)
        {
            if(other.transform.position.z > 0)
            {
                framesLocalToCollision = countFrames;
                // This is the fourth entry (numImpact is 0 to 3), so its own frame is already
                // recorded before the comparison.
                if (numImpact == 3)
                {
                    PassTest();
                }
                numImpact += 1;
            }
            else
            {
                framesRemoteToCollision = countFrames;
                if (numImpact == 3)
                {
                    PassTest();
                }
                numImpact += 1;
            }
        }
        else
        {
            if(skillNature.myTransform.position.z > 0)
            {
                framesLocalVisualToCollision = countFrames;
                framesLocalDifference = skillNature.appliedDelay;
                if(numImpact == 3)
                {
                    PassTest();
                }
                numImpact += 1;
            }
            else
            {
                framesRemoteVisualToCollision = countFrames;
                framesRemoteDifference = skillNature.appliedDelay;
                if (numImpact == 3)
                {
                    PassTest();
                }
                numImpact += 1;
            }
        }
    }

    void PassTest()
    {
        // For example, plain at step 40, visual at 46 and appliedDelay 6 pass on that side. A side
        // that recorded nothing compares 0 - 0 with 0.
        if(framesLocalVisualToCollision - framesLocalToCollision == framesLocalDifference &&
            framesRemoteVisualToCollision - framesRemoteToCollision == framesRemoteDifference)
        {
            IntegrationTest.Pass();
        }
        else
        {
            IntegrationTest.Fail();
        }
        DestroyObjects();
    }

    void DestroyObjects()
    {
        // Destroys every GameObject on the Player, PlayerVisual, Ball or BallOnline layer.
        var allTransforms = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (var transformC in allTransforms)
        {
            if (transformC.layer == LayerMask.NameToLayer("Player") || transformC.layer == LayerMask.NameToLayer("PlayerVisual")
                || transformC.layer == LayerMask.NameToLayer("Ball") || transformC.layer == LayerMask.NameToLayer("BallOnline"))
            {
                DestroyObject(transformC);
            }
        }
    }
}
