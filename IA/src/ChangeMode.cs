/*
 * Toggles the lobby between a two-player and a four-player layout. Start calls Change(true) while
 * onevsone is still true, so the scene opens in four-player mode with controllers 3 and 4 active
 * and the images left where they are. After that, any Back button calls Change(false) to flip
 * modes. Each flip sets how many selections StartMatch requires and rotates the four players'
 * image positions and text alignments one slot. The rotations in the two directions undo each
 * other, so the layout stays consistent across repeated toggles.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeMode : MonoBehaviour 
{
	public RectTransform[] pj1Images;
	public RectTransform[] pj2Images;
	public RectTransform[] pj3Images;
	public RectTransform[] pj4Images;
	public GameObject controller3;
	public GameObject controller4;
	public StartMatch start;
	/// <summary>
	/// Tracks the current mode. It starts true so that the first Change call in Start switches into
	/// four-player mode.
	/// </summary>
	private bool onevsone = true;

	void Start ()
	{
		// With first set to true, the position rotation is skipped. The scene's authored layout is
		// therefore taken as the four-player arrangement.
		Change(true);
	}

	void Update()
	{
		// A Back press on any of the four pads toggles the mode. Two pads pressing on the same
		// frame still give a single toggle, because the conditions are combined with ||.
		if (Input.GetButtonDown("Back_1") || Input.GetButtonDown("Back_2") || Input.GetButtonDown("Back_3") || Input.GetButtonDown("Back_4"))
		{
			Change(false);
		}
	}

	private void Change(bool first)
	{
		if(onevsone)
		{
			start.minSelected = 4;
			onevsone = false;
			controller3.SetActive(true);
			controller4.SetActive(true);
			if(!first)
			{
				// All four arrays are indexed up to pj1Images.Length, so pj2 to pj4 need at least
				// as many entries. Each position moves one slot: pj1 takes pj4's place, pj4 takes
				// pj3's, pj3 takes pj2's, and pj2 takes pj1's old place, which is saved in holder.
				for (int i = 0; i < pj1Images.Length; i++) 
				{
					Vector3 holder = pj1Images [i].position;
					pj1Images [i].position = pj4Images [i].position;
					pj4Images [i].position = pj3Images [i].position;
					pj3Images [i].position = pj2Images [i].position;
					pj2Images [i].position = holder;

					// Alignment is rotated in the same order as position, so a label keeps the
					// alignment of the slot it moves into. The other three entries at index i are
					// used without null checks, so they must also carry Text.
					Text text = pj1Images [i].GetComponent<Text> ();
					if (text != null) 
					{
						TextAnchor anch = pj1Images [i].GetComponent<Text> ().alignment;
						pj1Images [i].GetComponent<Text> ().alignment=pj4Images [i].GetComponent<Text> ().alignment;
						pj4Images [i].GetComponent<Text> ().alignment=pj3Images [i].GetComponent<Text> ().alignment;
						pj3Images [i].GetComponent<Text> ().alignment=pj2Images [i].GetComponent<Text> ().alignment;
						pj2Images [i].GetComponent<Text> ().alignment=anch;
					}
				}
			}
		}
		else
		{
			// Leaving four-player mode clears the stored PJ1 and PJ4 choices and lowers the
			// required selections back to 2.
			PlayerPrefs.DeleteKey("PJ1");
			PlayerPrefs.DeleteKey("PJ4");
			start.minSelected = 2;
			onevsone = true;
			controller3.SetActive(false);
			controller4.SetActive(false);
			if(!first)
			{

				// This is the reverse rotation: pj1 takes pj2's place and pj4 takes pj1's old
				// place. It exactly undoes the rotation in the four-player branch.
				for (int i = 0; i < pj1Images.Length; i++) 
				{
					Vector3 holder = pj1Images [i].position;
					pj1Images [i].position = pj2Images [i].position;
					pj2Images [i].position = pj3Images [i].position;
					pj3Images [i].position = pj4Images [i].position;
					pj4Images [i].position = holder;

					Text text = pj1Images [i].GetComponent<Text> ();
					if (text != null)
					{
						TextAnchor anch = pj1Images [i].GetComponent<Text> ().alignment;
						pj1Images [i].GetComponent<Text> ().alignment=pj2Images [i].GetComponent<Text> ().alignment;
						pj2Images [i].GetComponent<Text> ().alignment=pj3Images [i].GetComponent<Text> ().alignment;
						pj3Images [i].GetComponent<Text> ().alignment=pj4Images [i].GetComponent<Text> ().alignment;
						pj4Images [i].GetComponent<Text> ().alignment=anch;
					}
				}
			}
		}
	}
}
