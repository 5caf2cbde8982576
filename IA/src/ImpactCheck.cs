/*
 * Forwards every trigger entry and every collision entry on this object to the onInteracted
 * subscribers, passing the other GameObject; when there are no subscribers, nothing is called.
 */
using UnityEngine;

public class ImpactCheck : MonoBehaviour
{
    private OnInteracted interacted;
    public event OnInteracted onInteracted
    {
        add { interacted += value; }
        remove { interacted -= value; }
    }

    public delegate void OnInteracted(GameObject otrher);
    void OnTriggerEnter(Collider other)
    {
        if (interacted != null)
            interacted.Invoke(other.gameObject);
    }
    void OnCollisionEnter(Collision other)
    {
        if (interacted != null)
            interacted.Invoke(other.gameObject);
    }
}
