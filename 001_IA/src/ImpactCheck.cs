using UnityEngine;

public class ImpactCheck : MonoBehaviour
{
    private OnInteracted bay;
    /// <summary>
    /// Custom accessors route subscriptions to the private delegate, so only this class can raise
    /// it.
    /// </summary>
    public event OnInteracted onInteracted
    {
        add { bay += value; }
        remove { bay -= value; }
    }

    public delegate void OnInteracted(GameObject otrher);
    /// <summary>
    /// Trigger and collision entries raise the same event with the other GameObject. Nothing fires
    /// on stay or exit.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (bay != null)
            bay.Invoke(other.gameObject);
    }
    void OnCollisionEnter(Collision other)
    {
        if (bay != null)
            bay.Invoke(other.gameObject);
    }
}
