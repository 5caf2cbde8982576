using UnityEngine;

public class SetLookAtRotation : MonoBehaviour
{
	/// <summary>
	/// Dir is a world-space facing direction, not a point to look at.
	/// </summary>
	public Vector3 Dir;
	public Transform Target;
	public bool UseDir=true;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// With UseDir false, Target must be assigned.
		if(UseDir)
		transform.rotation = Quaternion.LookRotation(Dir);
		else
		transform.rotation = Quaternion.LookRotation(Target.position - transform.position);
	}
}
