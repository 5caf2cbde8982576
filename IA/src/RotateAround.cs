using UnityEngine;

/// <summary>
/// Spins its object around the world up axis through its own position, Speed degrees per second
/// (the ice cluster's orbiting particles).
/// </summary>
public class RotateAround : MonoBehaviour
{
    [Tooltip("Velocidad de giro en grados por segundo.")]
    public float Speed;

    void Update()
    {
        transform.Rotate(Vector3.up, Speed * Time.deltaTime, Space.World);
    }
}
