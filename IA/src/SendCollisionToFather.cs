/*
 * Forwards trigger entries from ball objects on this child object to the assigned
 * SupportDroidController, so a collider below the droid can drive its catch and interaction
 * checks.
 */
using UnityEngine;
using PryckonSkills;

public class SendCollisionToFather : MonoBehaviour {

    [SerializeField]
    private SupportDroidController supportDroidController;

  
    void OnTriggerEnter(Collider other) {

        BallController ballController = other.GetComponent<BallController>();
        if (ballController != null) {
            // Any collider carrying a BallController is forwarded; the droid's own OnTriggerEnter
            // then applies the full catch conditions.
            supportDroidController.OnTriggerEnter(other);
        }

    }
}
