/*
 * A singleton drives gamepad rumble for up to four InControl devices by index 0 to 3. For each pad
 * it stores the seconds left and the last left and right motor intensities. StartVibration sets
 * these and starts the motors, Update counts the time down and stops a pad once its time runs out,
 * and StopVibration clears them. Pause, disable and the enable/disable callbacks all go through
 * StopVibration, and RestoreVibration resends whatever intensities are stored.
 */
using InControl;
using UnityEngine;

public class PADVibrationController : MonoBehaviour {

	public enum PADIndexType {
		One,
		Two,
		Three,
		Four,
		All
	}

	public static PADIndexType PADIndex;

	#region Singleton
	private static PADVibrationController instance;
	/// <summary>
	/// Accessing the property with no instance creates a new GameObject with this component.
	/// AddComponent runs Awake, which registers the same instance.
	/// </summary>
	public static PADVibrationController Instance {
		get {
			if (instance == null)
			{
				GameObject gameObject = new GameObject ();
				instance = gameObject.AddComponent<PADVibrationController> ();
				instance.name = "PADVibrationController";
			}
			return instance;
		}
	}

	void Awake ()
	{
		// Any second controller destroys its own GameObject, so only one keeps counting down.
		if (instance != null && instance != this)
		{
			DestroyObject (this.gameObject);
		}
		else
		{
			instance = this;
		}
	}

	#endregion

	/// <summary>
	/// Seconds of rumble left per pad. Zero or below means the pad is stopped.
	/// </summary>
	private float oneTime;
	private float twoTime;
	private float threeTime;
	private float fourTime;

	/// <summary>
	/// Last requested motor intensities per pad, resent by RestoreVibration.
	/// </summary>
	private float intLeftOne;
	private float intRightOne;
	private float intLeftTwo;
	private float intRightTwo;
	private float intLeftThree;
	private float intRightThree;
	private float intLeftFour;
	private float intRightFour;

	private bool actived = true;
	private bool pause = false;

	void Update () {

		// While paused, the timers do not advance.
		if (!pause) {
			// For example, time 0.2 at 60 fps lasts about 12 frames. After that, the stop is sent
			// to the pad on every frame.
			if (oneTime > 0) {
				oneTime -= Time.deltaTime;
			} else {
				this.InternalStop (0);
				this.intLeftOne = this.intRightOne = 0f;
			}

			if (twoTime > 0) {
				twoTime -= Time.deltaTime;
			} else {
				this.InternalStop (1);
				this.intLeftTwo = this.intRightTwo = 0f;
			}

			if (threeTime > 0) {
				threeTime -= Time.deltaTime;
			} else {
				this.InternalStop (2);
				this.intLeftThree = this.intRightThree = 0f;
			}

			if (fourTime > 0) {
				fourTime -= Time.deltaTime;
			} else {
				this.InternalStop (3);
				this.intLeftFour = this.intRightFour = 0f;
			}
		}

	}

	/// <summary>
	/// Defaults rumble every pad for 0.2 s at half intensity on both motors. The call is ignored
	/// while disabled or paused. A repeat call replaces the remaining time rather than adding to
	/// it.
	/// </summary>
	public void StartVibration (PADIndexType index = PADIndexType.All, float time = 0.2f, float leftMotorIntensity = 0.5f, float rightMotorIntensity = 0.5f) {

		if (!actived || pause) 
			return;

		//Set TIME
		if (index == PADIndexType.All) { 
			//Start vibration
			InternalVibrate (0, leftMotorIntensity, rightMotorIntensity);
			InternalVibrate (1, leftMotorIntensity, rightMotorIntensity);
			InternalVibrate (2, leftMotorIntensity, rightMotorIntensity);
			InternalVibrate (3, leftMotorIntensity, rightMotorIntensity);
			intLeftOne = intLeftTwo = intLeftThree = intLeftFour = leftMotorIntensity;
			intRightOne = intRightTwo = intRightThree = intRightFour = rightMotorIntensity;
			oneTime = twoTime = threeTime = fourTime = time;

		} else {
			switch (index) {
			case PADIndexType.One:
				InternalVibrate (0, leftMotorIntensity, rightMotorIntensity);
				intLeftOne = leftMotorIntensity;
				intRightOne = rightMotorIntensity;
				oneTime = time;
				break;
			case PADIndexType.Two:
				InternalVibrate (1, leftMotorIntensity, rightMotorIntensity);
				intLeftTwo = leftMotorIntensity;
				intRightTwo = rightMotorIntensity;
				twoTime = time;
				break;
			case PADIndexType.Three:
				InternalVibrate (2, leftMotorIntensity, rightMotorIntensity);
				intLeftThree = leftMotorIntensity;
				intRightThree = rightMotorIntensity;
				threeTime = time;
				break;
			case PADIndexType.Four:
				InternalVibrate (3, leftMotorIntensity, rightMotorIntensity);
				intLeftFour = leftMotorIntensity;
				intRightFour = rightMotorIntensity;
				fourTime = time;
				break;
			}
		}
	}

	/// <summary>
	/// Zeroes the time as well as the intensities, so Update keeps the stopped pads stopped.
	/// </summary>
	public void StopVibration (PADIndexType index = PADIndexType.All) {

		//Set TIME
		if (index == PADIndexType.All) { 
			InternalStop (0);
			InternalStop (1);
			InternalStop (2);
			InternalStop (3);
			intLeftOne = intLeftTwo = intLeftThree = intLeftFour = 0f;
			intRightOne = intRightTwo = intRightThree = intRightFour = 0f;
			oneTime = twoTime = threeTime = fourTime = 0f;

		} else {
			switch (index) {
			case PADIndexType.One:
				InternalStop (0);
				intLeftOne = 0f;
				intRightOne = 0f;
				oneTime = 0f;
				break;
			case PADIndexType.Two:
				InternalStop (1);
				intLeftTwo = 0f;
				intRightTwo = 0f;
				twoTime = 0f;
				break;
			case PADIndexType.Three:
				InternalStop (2);
				intLeftThree = 0f;
				intRightThree = 0f;
				threeTime = 0f;
				break;
			case PADIndexType.Four:
				InternalStop (3);
				intLeftFour = 0f;
				intRightFour = 0f;
				fourTime = 0f;
				break;
			}
		}
	}

	public void PauseVibration () {
		pause = true;

		// StopVibration also clears the stored intensities.
		this.StopVibration ();
	}

	public void RestoreVibration () {
		pause = false;
		// Resends the stored intensities without changing any timer.
		this.InternalVibrate (0, intLeftOne, intRightOne);
		this.InternalVibrate (1, intLeftTwo, intRightTwo);
		this.InternalVibrate (2, intLeftThree, intRightThree);
		this.InternalVibrate (3, intLeftFour, intRightFour);
	}

	public void EnableVibration() {
		actived = true;
	}

	public void DisableVibration () {
		actived = false;

		this.StopVibration ();
	}

	#region Private methods

	private void InternalVibrate (int id, float left, float right) {
		// An index beyond the connected device count is skipped. With two pads, index 3 only
		// updates the bookkeeping.
		if (InputManager.Devices != null && InputManager.Devices.Count > id) {
			InputManager.Devices [id].Vibrate (left, right);
		}
	}

	private void InternalStop(int id) {
		if (InputManager.Devices != null && InputManager.Devices.Count > id) {
			InputManager.Devices [id].StopVibration ();
		}
	}

	private void OnDisable() {
		this.StopVibration ();
	}

	/// <summary>
	/// Stops every pad first, so RestoreVibration starts from cleared state.
	/// </summary>
	private void OnEnable() {
		this.StopVibration ();
		this.RestoreVibration ();
	}

	#endregion
}
