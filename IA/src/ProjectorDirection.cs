/*
 * Each frame, rotates this object about local z to point along the parent ball's 2D direction,
 * with a fixed 90-degree x tilt.
 */
using UnityEngine;

public class ProjectorDirection : MonoBehaviour {
    private Transform myTransform;
    private GameObject myGameObject;
    private BallController ball;
	
	private void Start () {
        ball = transform.parent.GetComponent<BallVisual>().ballController;
        myTransform = transform;
        myGameObject = gameObject;
	}
	
	private void Update () {
        if (this.myGameObject.activeSelf==true && ball!=null) {
            myTransform.localRotation = Quaternion.Euler(new Vector3(90f, 0f, DirectionToZAngle(ball.ballBaseParameters.direction)));
        }
	}

    /// <summary>
    /// Gives the counterclockwise angle from +x in the range 0 to 360: direction (0, -1) gives 90
    /// from Vector2.Angle, which becomes 270.
    /// </summary>
    private float DirectionToZAngle(Vector2 dir) {
        float angle = 0;
        angle = Vector2.Angle(new Vector2(1, 0), dir);
        if (dir.y < 0) {
            angle = 360 - angle;
        }

        return angle;
    }
}
