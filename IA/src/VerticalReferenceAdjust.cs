/*
 * Each frame, stretches local z to ball height / 10 and moves down by half the height; at y 4, z
 * scale is 0.4 and local y is -2.
 */
using UnityEngine;

public class VerticalReferenceAdjust : MonoBehaviour {
    public Transform ballTransform;
    private Transform myTransform;

	private void Start () {
        myTransform = transform;
	}
	
	private void Update () {
        if (this.gameObject.activeSelf == true) {
            myTransform.localScale = new Vector3(myTransform.localScale.x, myTransform.localScale.y, ballTransform.position.y / 10f);
            myTransform.localPosition = new Vector3(0f, ballTransform.position.y * -0.5f, 0f);
        }
    }
}
