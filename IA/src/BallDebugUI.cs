/*
 * Each physics step, shows a ball's position, velocity and state in three UI texts. SetBall
 * activates the panel, and nothing updates until a ball is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallDebugUI : MonoBehaviour {
	public Text position;
	public Text velocity;
	public Text state;

	public BallController ball { get; private set; }

	public void SetBall(BallController ball) {
		this.gameObject.SetActive (true);
		this.ball = ball;
	}

	void FixedUpdate() {
		if (ball == null)
			return;

		position.text = ball.myTransform.position.ToString ();
		velocity.text = ball.myRigidbody.velocity.ToString ();
		state.text = ball.GetState().ToString();
	}
}
