using UnityEngine;

public class SetRotation : MonoBehaviour
{
	public Vector3 Rotation;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Sets the world rotation every frame, overriding parent rotation and anything else that
		// turns this object.
		transform.rotation = Quaternion.Euler(Rotation);
	}
}
