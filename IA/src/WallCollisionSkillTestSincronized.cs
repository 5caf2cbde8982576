/*
 * Trigger on a wall that checks two skill objects, one at z > 0 and one at z <= 0, hit it on the
 * same physics step. Objects without a SkillsNature are ignored. The second entry compares the
 * recorded FixedUpdate counts, then passes or fails and removes player and ball objects.
 */
using UnityEngine;

public class WallCollisionSkillTestSincronized : MonoBehaviour {

    int framesLocalToCollision, framesRemoteToCollision;
    /// <summary>
    /// Counts FixedUpdate calls since Start, so the recorded values are physics steps.
    /// </summary>
    int countFrames;
    bool firstImpact;
    SkillsNature skillNature;
	// Use this for initialization
	void Start () {
        framesLocalToCollision = 0;
        framesRemoteToCollision = 0;
        countFrames = 0;
        firstImpact = true;
    }

    void FixedUpdate()
    {
        countFrames += 1;
    }

    void OnTriggerEnter(Collider other)
    {
        skillNature = other.gameObject.GetComponent<SkillsNature>();

        if (skillNature != null)
        {
            if(skillNature.myTransform.position.z > 0)
            {
                framesLocalToCollision = countFrames;
                // The first entry only records; every later entry runs the check. If both entries
                // come from one side, the other side's value is still 0.
                if (!firstImpact)
                {
                    PassTest();
                }
                firstImpact = false;
            }
            else
            {
                framesRemoteToCollision = countFrames;
                if (!firstImpact)
                {
                    PassTest();
                }
                firstImpact = false;
            }
        }
    }

    void PassTest()
    {
        if(framesLocalToCollision == framesRemoteToCollision)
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
