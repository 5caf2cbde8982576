/*
 * Each frame, sets the projector's orthographic size to ball height / 5.9 * 0.65; a ball at y 5.9
 * gives size 0.65.
 */
using UnityEngine;

public class ProjectorAdjust : MonoBehaviour {
    public Transform ballTransform;
    private Projector projector;
	
	private void Start () {
        projector = GetComponent<Projector>();
	}
	
	private void Update () {
        if (this.gameObject.activeSelf == true) {
            float yBall = ballTransform.position.y / 5.9f;
            projector.orthographicSize = yBall * 0.65f;
        }
	}
}
