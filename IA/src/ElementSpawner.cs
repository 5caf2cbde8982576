/*
 * Builds a pool of copies of one prefab under a UI panel, each placed at the panel's origin at
 * unit scale and left inactive so the caller can enable them as needed.
 */
using UnityEngine;

public class ElementSpawner : MonoBehaviour
{
    public GameObject[] SpawnElements(GameObject elementToSpawn, RectTransform parentPanel, int arrayLength)
    {
        GameObject[] array = new GameObject[arrayLength];

        for (int i = 0; i < arrayLength; i++)
        {
            array[i] = Instantiate(elementToSpawn);
            array[i].transform.SetParent(parentPanel);
            array[i].transform.localPosition = Vector3.zero;
            array[i].transform.localScale = Vector3.one;
            array[i].SetActive(false);
        }

        return array;
    }

}
