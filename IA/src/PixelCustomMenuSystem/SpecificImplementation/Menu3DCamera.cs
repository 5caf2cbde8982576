/*
 * Keeps exactly one of three menu camera objects active, driven by the onChangeCamera event. Awake
 * subscribes EnableCamera and OnDestroy removes it; InitializeCameras stores the three objects
 * that EnableCamera later toggles by index.
 */
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class Menu3DCamera : MonoBehaviour
    {
        /// <summary>
        /// Values 0–2 are the indexes sent through onChangeCamera, so the order must match the
        /// callers.
        /// </summary>
        public enum MainMenuCameras
        {
            Main,
            CharacterSelection,
            Chest
        }

        /// <summary>
        /// These stay null until InitializeCameras assigns them.
        /// </summary>
        private GameObject mainCamera;
        private GameObject characterSelectionCamera;
        private GameObject chestCamera;

        private void Awake()
        {
            GameAction.onChangeCamera.AddListener(EnableCamera);
        }

        /// <summary>
        /// Removing the listener here stops the event from calling EnableCamera on a destroyed
        /// object.
        /// </summary>
        private void OnDestroy()
        {
            GameAction.onChangeCamera.RemoveListener(EnableCamera);
        }

        /// <summary>
        /// Must run before any onChangeCamera event, because EnableCamera uses all three
        /// references.
        /// </summary>
        public void InitializeCameras(GameObject mainCamera, GameObject characterSelectionCamera, GameObject chestCamera)
        {
            this.mainCamera = mainCamera;
            this.characterSelectionCamera = characterSelectionCamera;
            this.chestCamera = chestCamera;
        }

        /// <summary>
        /// Public, so callers may also switch cameras directly without raising the event.
        /// </summary>
        public void EnableCamera(int cameraIndex)
        {
            // An index outside 0–2 leaves every camera unchanged.
            switch (cameraIndex)
            {
                // Each case turns its own camera on and the other two off; for example, index 2
                // leaves only chestCamera active.
                case (int)MainMenuCameras.Main:
                    mainCamera.SetActive(true);
                    characterSelectionCamera.SetActive(false);
                    chestCamera.SetActive(false);
                    break;
                case (int)MainMenuCameras.CharacterSelection:
                    characterSelectionCamera.SetActive(true);
                    mainCamera.SetActive(false);
                    chestCamera.SetActive(false);
                    break;
                case (int)MainMenuCameras.Chest:
                    mainCamera.SetActive(false);
                    characterSelectionCamera.SetActive(false);
                    chestCamera.SetActive(true);
                    break;
            }
        }


    }
}
