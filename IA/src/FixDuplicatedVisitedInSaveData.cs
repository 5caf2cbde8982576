/*
 * Removes repeated entries from the saved visited-item list once, saves, then sets a PlayerPrefs
 * flag so later starts skip it.
 */
using UnityEngine;
using System.Linq;

public class FixDuplicatedVisitedInSaveData : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.HasKey("FixDuplicatedVisitedInSaveData"))
            return;

        SaveDataManager.Data.visitedItems = SaveDataManager.Data.visitedItems.Distinct().ToList();
        SaveDataManager.Save();
        PlayerPrefs.SetInt("FixDuplicatedVisitedInSaveData", 1);
    }
}
