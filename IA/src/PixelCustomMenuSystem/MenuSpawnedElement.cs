/*
 * A menu entry view that sets a sprite and a label and toggles optional lock and selection
 * overlays.
 */
using PixelCustomMenuSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PixelCustomMenuSystem
{
    public class MenuSpawnedElement : MonoBehaviour
    {
        [SerializeField]
        private Image elementImage;
        [SerializeField]
        private TextMeshProUGUI elementName;
        [SerializeField]
        private GameObject blockedGameObject;
        [SerializeField]
        private GameObject selectedItem;

        /// <summary>
        /// The lock and selection overlays are optional; when one is unassigned, its flag is
        /// ignored.
        /// </summary>
        public void InitValues(Sprite image, string text, bool blocked = false, bool selected = false)
        {
            this.elementImage.sprite = image;
            this.elementName.text = text;

            if(blockedGameObject != null)
            {
                this.blockedGameObject.SetActive(blocked);
            }

            if(selectedItem != null)
            {
                this.selectedItem.SetActive(selected);
            }
        }

        /// <summary>
        /// Called with no argument, it unlocks the entry.
        /// </summary>
        public void ChangeLock(bool blocked = false)
        {
            if(blockedGameObject != null)
            {
                this.blockedGameObject.SetActive(blocked);
            }
        }

        public void ChangeSelectedItem(bool selected = false)
        {
            if(selectedItem != null)
            {
                this.selectedItem.SetActive(selected);
            }
        }

        public void ChangeName(string newName)
        {
            this.elementName.text = newName;
        }

        /// <summary>
        /// Reports the lock from whether the overlay is active, so it needs blockedGameObject
        /// assigned.
        /// </summary>
        public bool IsLocked()
        {
            return this.blockedGameObject.activeSelf;
        }
    }
}
