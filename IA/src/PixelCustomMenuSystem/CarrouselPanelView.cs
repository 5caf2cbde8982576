/*
 * Lays out a carousel in which three tabs are visible at once: the current one, the next one and
 * the previous one. Init hides every tab, then shows tabs 0, 1 and the last one at the positions
 * of pointer, posPointer and prevPointer. ChangeTab shifts the visible tabs one slot and hides the
 * tab that drops off.
 */
using UnityEngine;

namespace PixelCustomMenuSystem
{
	public class CarrouselPanelView : MonoBehaviour
	{
		public void ChangeTab(int prevPointer, int pointer, int newPointer, int posNewPointer, RectTransform[] tabs)
		{
			// Each assignment reads a position before it is overwritten, so this order is
			// required. For example, the tab at posNewPointer takes newPointer's old spot before
			// newPointer moves into pointer's.
			tabs[posNewPointer].gameObject.SetActive(true);

			tabs[posNewPointer].localPosition = tabs[newPointer].localPosition;
			tabs[newPointer].localPosition = tabs[pointer].localPosition;
			tabs[pointer].localPosition = tabs[prevPointer].localPosition;
			tabs[prevPointer].gameObject.SetActive(false);
		}

		public void Init(int prevPointer, int pointer, int posPointer, RectTransform[] tabs)
		{
			for(int i = 0; i < tabs.Length; i++)
			{
				tabs[i].gameObject.SetActive(false);
			}

			Vector3 pos = tabs[pointer].localPosition;
			Vector3 posPos = tabs[posPointer].localPosition;
			Vector3 prevPos = tabs[prevPointer].localPosition;

			// Needs at least two tabs. Positions were read into locals first, so moving tab 0
			// cannot change the later reads.
			tabs[0].gameObject.SetActive(true);
			tabs[0].localPosition = pos;

			tabs[1].gameObject.SetActive(true);
			tabs[1].localPosition = posPos;

			tabs[tabs.Length-1].gameObject.SetActive(true);
			tabs[tabs.Length-1].localPosition = prevPos;
		}
	}
}
