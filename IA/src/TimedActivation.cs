/*
 * On enable, hides every listed object, then turns them back on one at a time in list order,
 * spaced evenly over TotalTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedActivation : MonoBehaviour
{
    public List<GameObject> objectsToActivate;
    public float TotalTime;
    private float lapse;
	// Use this for initialization
	void OnEnable ()
    {
		foreach(var e in objectsToActivate) {
            e.gameObject.SetActive(false);
        }
        // Example: TotalTime 3 with 3 objects gives 1 s gaps, so they appear at 0, 1 and 2 s.
        lapse = TotalTime / objectsToActivate.Count;
        // Stops an earlier sequence so that enabling again never runs two at once.
        StopAllCoroutines();
        StartCoroutine(Activate());
    }

    IEnumerator Activate()
    {
        for(int i = 0; i < objectsToActivate.Count; i++)
        {
            objectsToActivate[i].SetActive(true);
            yield return SyncClock.Instance.WaitForRealSeconds(lapse); 
        }
    }
}
