/*
 * Each frame, sets the particle start rotation so that new particles face the main camera.
 */
using UnityEngine;

public class StartRotationBillboard : MonoBehaviour
{
    private ParticleSystem _Particles;
    private ParticleSystem.MainModule main;

    void Start()
    {
        _Particles = GetComponent<ParticleSystem>();
        main = _Particles.main;
    }

    void Update()
    {

        // The look direction runs from the camera to the object in local space; the constant turns
        // the eulerAngles degrees into the radians that startRotation expects.
        Vector3 rotation = 0.017453292f * Quaternion.LookRotation(-transform.InverseTransformPoint(Camera.main.transform.position), Vector3.up).eulerAngles;
        main.startRotationX = rotation.x;
        main.startRotationY = rotation.y;
        main.startRotationZ = rotation.z;
    }
}
