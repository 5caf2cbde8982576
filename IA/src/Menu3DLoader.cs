/*
 * Starts loading the Menu3D scene additively and asynchronously on Awake.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu3DLoader : MonoBehaviour {

    private void Awake()
    {
        SceneManager.LoadSceneAsync("Menu3D", LoadSceneMode.Additive);
    }
}
