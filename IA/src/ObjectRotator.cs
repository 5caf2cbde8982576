/*
 * Spins the object about a chosen axis every frame, in its own or world space, at a fixed number
 * of degrees per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectRotator : MonoBehaviour {
    public Vector3 Axis = new Vector3(0, 0, 1);
    public float AnglePerSecond = 30f;
    public bool LocalAxis = true;

    // Use this for initialization
    void Start () {
    
    }

    [ExecuteInEditMode]
    void Update ()
    {
        transform.Rotate(Axis,AnglePerSecond*Time.deltaTime, LocalAxis ? Space.Self : Space.World);
    }
}
