/*
 * Rescales and moves this RectTransform according to how many entries
 * ControlSettings.Instance.Players holds beyond the first. It is re-evaluated on every enable and
 * on each device attach or detach.
 */
using UnityEngine;

public class ControlsSizeAndPosition : MonoBehaviour
{
  public float size1, size2, size3, size4;
  public Vector3 position1, position2, position3, position4;

  RectTransform rectTransform;

  void Awake()
  {
      rectTransform = GetComponent<RectTransform>();
  }
  private void OnEnable()
  {
    ControlSettings.OnDeviceAttachedStatic += SetSizePosition;
    ControlSettings.OnDeviceDetachedStatic += SetSizePosition;
    // The first layout is applied 0.1 s after enabling, through Invoke by name. Later device
    // events apply it at once.
    Invoke("SetSizePosition", 0.1f);
  }
  private void OnDisable ()
  {
    ControlSettings.OnDeviceAttachedStatic -= SetSizePosition;
    ControlSettings.OnDeviceDetachedStatic -= SetSizePosition;
  }
  private void SetSizePosition ()
  {
    ControlSettings.Instance.Initialize(null);
    // Example: a Players.Count of 3 gives case 2, so size2 and position2. Counts outside 2 to 5
    // leave the transform unchanged.
    switch (ControlSettings.Instance.Players.Count - 1) {
      case 1:
        rectTransform.localScale = new Vector3(size1, size1, 1);
        rectTransform.localPosition = position1;
        break;
      case 2:
        rectTransform.localScale = new Vector3(size2, size2, 1);
        rectTransform.localPosition = position2;
        break;
      case 3:
        rectTransform.localScale = new Vector3(size3, size3, 1);
        rectTransform.localPosition = position3;
        break;
      case 4:
        rectTransform.localScale = new Vector3(size4, size4, 1);
        rectTransform.localPosition = position4;
        break;
    }
  }
}
