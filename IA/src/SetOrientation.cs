/*
 * On start, turns the object 180° about Y if it lies under the "WallDown" object, else zeroes its
 * local rotation.
 */
using UnityEngine;

public class SetOrientation : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	    if (transform.IsChildOf(GameObject.Find ("WallDown").transform))
	        transform.localRotation = Quaternion.Euler (0f, 180f, 0f);
	    else
	        transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
	}
}
