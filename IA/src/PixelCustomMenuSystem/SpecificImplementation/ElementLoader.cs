/*
 * Shows one element's sprite with a lock marker and a selected marker, and lets the selected
 * marker be switched on its own later.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PixelCustomMenuSystem.SpecificImplementation
{
    public class ElementLoader : MonoBehaviour
    {
        [SerializeField] private Image image;
        [SerializeField] private GameObject lockGameObject;
        [SerializeField] private GameObject selectedGameObject;

        public void LoadElement(Sprite sprite, bool isLocked, bool isSelected)
        {
            image.sprite = sprite;
            
            
            lockGameObject.SetActive(isLocked);
            selectedGameObject.SetActive(isSelected);
        }

        public void ChangeSelected(bool newState)
        {
            selectedGameObject.SetActive(newState);
        }
    }
}
