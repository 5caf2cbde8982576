/*
 * Flies the object forward at a constant speed, and moves it back to x = -5 each time it is
 * enabled.
 */
using UnityEngine;

public class Shot : MonoBehaviour
{
    public float Speed = 5f;

    void OnEnable()
    {
        transform.position = new Vector3(-5f, transform.position.y, transform.position.z);
    }

    // Update is called once per frame
    void Update ()
    {
        transform.position += transform.forward * Speed * Time.deltaTime;
	}
}
