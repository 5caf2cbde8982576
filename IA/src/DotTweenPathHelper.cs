/*
 * Drives a camera-like transform's rotation and depth-of-field. The work runs in whichever of
 * Update, LateUpdate or FixedUpdate matches updateType, and the other two callbacks do nothing.
 * Each tick it pins the selected Euler axes to fixed values, slerps toward lookAtTransform, and
 * lerps the DepthOfField aperture toward a target. ChangeLookAt is the external entry point: it
 * picks a new look target from positions and sets the aperture target.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class DotTweenPathHelper : MonoBehaviour 
{
	/// <summary>
	/// Chooses which Unity callback runs the rotation and aperture logic. FixedUpdate uses
	/// fixedDeltaTime and the other two use deltaTime.
	/// </summary>
	public enum UpdateType {Update, LateUpdate, FixedUpdate};

	public Transform[] positions;
	public Transform lookAtTransform;
	/// <summary>
	/// Rate multiplier for the slerp toward the look target. With 6 and a 0.016 s frame, each frame
	/// covers 9.6% of the remaining angle.
	/// </summary>
	public float damping = 6f;
    public UpdateType updateType;
	/// <summary>
	/// When a lock flag is set, that Euler axis is overwritten with its matching value before the
	/// look-at slerp runs in the same tick.
	/// </summary>
	public bool lockX;
	public float xValue;
	public bool lockY;
	public float yValue;
	public bool lockZ;
	public float zValue;
    [SerializeField] float depthOfFieldSpeed = 2f; // Velocidad del efecto de Depth of Field

	private Transform myTransform;
	private DepthOfField depthOfField;
	/// <summary>
	/// Aperture read from DepthOfField in Start. ChangeLookAt restores it for any index other than
	/// 1.
	/// </summary>
	private float depthOfFieldAperture;
	/// <summary>
	/// Target aperture that each tick eases toward. If no DepthOfField exists, it and the original
	/// aperture both stay 0 and are never applied.
	/// </summary>
	private float depthOfFieldNewAperture;

	// Use this for initialization
	void Start () 
	{
		// Caches the transform for use in each tick.
		myTransform = transform;

		depthOfField = GetComponent<DepthOfField>();

		if(depthOfField != null)
		{
			depthOfFieldAperture = depthOfField.aperture;

			depthOfFieldNewAperture = depthOfFieldAperture;
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		if(updateType == UpdateType.Update)
		{
			Vector3 euler = myTransform.eulerAngles;
			

			if(lockX)
			{
				euler.x = xValue;
			}

			if(lockY)
			{
				euler.y = yValue;
			}

			if(lockZ)
			{
				euler.z = zValue;
			}

			myTransform.eulerAngles = euler;


			if (lookAtTransform  != null)
			{

				// LookRotation points the forward axis along the vector to the target. The slerp
				// then eases toward that rotation rather than snapping to it.
				Quaternion rotation = Quaternion.LookRotation (lookAtTransform.position - myTransform.position);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, rotation, Time.deltaTime * damping);
			}

       // With depthOfFieldSpeed 2 and a 0.016 s frame, each step closes 3.2% of the gap between
       // the current and target aperture.
       if (depthOfField != null && depthOfField.aperture != depthOfFieldNewAperture)
       {
    // Progresivamente interpolar entre el valor actual y el valor destino de la profundidad de campo
        depthOfField.aperture = Mathf.Lerp(depthOfField.aperture, depthOfFieldNewAperture, Time.deltaTime * depthOfFieldSpeed);
       }
		} 

	}

	void LateUpdate()
	{
		if(updateType == UpdateType.LateUpdate)
		{
			Vector3 euler = myTransform.eulerAngles;
			

			if(lockX)
			{
				euler.x = xValue;
			}

			if(lockY)
			{
				euler.y = yValue;
			}

			if(lockZ)
			{
				euler.z = zValue;
			}

			myTransform.eulerAngles = euler;


			if (lookAtTransform  != null)
			{

				Quaternion rotation = Quaternion.LookRotation (lookAtTransform.position - myTransform.position);
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, rotation, Time.deltaTime * damping);
			}

  if (depthOfField != null && depthOfField.aperture != depthOfFieldNewAperture)
       {
    // Progresivamente interpolar entre el valor actual y el valor destino de la profundidad de campo
        depthOfField.aperture = Mathf.Lerp(depthOfField.aperture, depthOfFieldNewAperture, Time.deltaTime * depthOfFieldSpeed);
       }
		}
	}

	void FixedUpdate()
	{
		if(updateType == UpdateType.FixedUpdate)
		{
			Vector3 euler = myTransform.eulerAngles;
			

			if(lockX)
			{
				euler.x = xValue;
			}

			if(lockY)
			{
				euler.y = yValue;
			}

			if(lockZ)
			{
				euler.z = zValue;
			}

			myTransform.eulerAngles = euler;


			if (lookAtTransform != null)
			{
				Quaternion rotation = Quaternion.LookRotation (lookAtTransform.position - myTransform.position);
				// Uses fixedDeltaTime because this runs at the physics step rate, not the frame
				// rate.
				myTransform.rotation = Quaternion.Slerp (myTransform.rotation, rotation, Time.fixedDeltaTime * damping);
			}

  if (depthOfField != null && depthOfField.aperture != depthOfFieldNewAperture)
       {
    // Progresivamente interpolar entre el valor actual y el valor destino de la profundidad de campo
        depthOfField.aperture = Mathf.Lerp(depthOfField.aperture, depthOfFieldNewAperture, Time.fixedDeltaTime * depthOfFieldSpeed);
       }
		}
	}

	/// <summary>
	/// positions is indexed directly, so indexPositions must be within its bounds. Index 1 drives
	/// the aperture target to 0, and every other index drives it back to the aperture captured in
	/// Start.
	/// </summary>
	public void ChangeLookAt(int indexPositions)
	{
		lookAtTransform = positions[indexPositions];

		if(indexPositions == 1 && depthOfField != null)
		{
			depthOfFieldNewAperture = 0;
		}
		else
		{
			depthOfFieldNewAperture = depthOfFieldAperture;
		}
	}
}
