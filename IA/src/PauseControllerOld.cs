/*
 * Empty component: Update and CheckControllers contain no code.
 */
using PixelCustomMenuSystem;
using UnityEngine;

public class PauseControllerOld : MonoBehaviour
{
	private void Update()
	{
	}

	void CheckControllers()
	{
	}
}
