/*
 * Shows a binding name on a TextMeshProUGUI label or as a controller glyph on a child Image.
 * SetText lower-cases the name and strips its spaces, then picks a sprite for face buttons,
 * triggers, bumpers and shape names. Every branch shows exactly one of the two graphics. Trigger
 * and bumper sprites depend on whether deviceName mentions playstation, and isKeyboard keeps
 * single letters as text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TextMeshProUGUI))]
public class PADButtonTextToImage : MonoBehaviour
{
  /// <summary>
  /// Set this on keyboard labels so that A, B, X and Y stay as text instead of becoming pad
  /// face-button images. Triggers, bumpers and shape names ignore it.
  /// </summary>
  public  bool      isKeyboard = false;
  [Header("Xbox images")]
  public  Sprite    bImage;
  public  Sprite    aImage;
  public  Sprite    xImage;
  public  Sprite    yImage;
  public  Sprite    lbImage;
  public  Sprite    ltImage;
  public  Sprite    rbImage;
  public  Sprite    rtImage;
  [Header("PS4 images")]
  public  Sprite    crossImage;
  public  Sprite    circleImage;
  public  Sprite    squareImage;
  public  Sprite    triangleImage;
  public  Sprite    l1Image;
  public  Sprite    l2Image;
  public  Sprite    r1Image;
  public  Sprite    r2Image;
  private Image         childrenImage;
  private TextMeshProUGUI _text;
  
  //Unity Events
  private void Awake () {
    childrenImage = GetComponentInChildren<Image>();
    _text = GetComponent<TextMeshProUGUI>();
  }

  public void SetText (string newText, string deviceName = "") {
    // Normalizing makes matching ignore case and spaces: "Left Trigger" becomes "lefttrigger". The
    // text branches still display the original newText, and a null newText throws here.
    var text = newText.ToLowerInvariant().Replace(" ", string.Empty);
    // SetText can be called before Awake, because Awake runs only once the object is first active.
    // Both references are therefore fetched on first use.
    if (_text == null) {
      _text = GetComponent<TextMeshProUGUI>();
    }
    if (childrenImage == null) {
      childrenImage = GetComponentInChildren<Image>();
    }
    switch (text) {
      case "b":
        // A single letter could be either a keyboard key or a pad face button, so isKeyboard
        // decides. The pad case uses the Xbox sprites.
        if (isKeyboard) {
          _text.text = newText;
          _text.enabled = true;
          childrenImage.enabled = false;
        } else {
          childrenImage.sprite = bImage;
          _text.enabled = false;
          childrenImage.enabled = true;
        }
        break;
      case "a":
        if (isKeyboard) {
          _text.text = newText;
          _text.enabled = true;
          childrenImage.enabled = false;
        } else {
          childrenImage.sprite = aImage;
          _text.enabled = false;
          childrenImage.enabled = true;
        }
        break;
      case "x":
        if (isKeyboard) {
          _text.text = newText;
          _text.enabled = true;
          childrenImage.enabled = false;
        } else {
          childrenImage.sprite = xImage;
          _text.enabled = false;
          childrenImage.enabled = true;
        }
        break;
      case "y":
        if (isKeyboard) {
          _text.text = newText;
          _text.enabled = true;
          childrenImage.enabled = false;
        } else {
          childrenImage.sprite = yImage;
          _text.enabled = false;
          childrenImage.enabled = true;
        }
        break;
      case "lefttrigger":
        // deviceName is checked case-insensitively for "playstation", and any other name gets the
        // Xbox sprite. Example: "PlayStation 4 Controller" gives l2Image, while an empty name
        // gives ltImage.
        if (deviceName.ToLowerInvariant().Contains("playstation")) {
          childrenImage.sprite = l2Image;
        } else {
          childrenImage.sprite = ltImage;
        }
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      case "righttrigger":
        if (deviceName.ToLowerInvariant().Contains("playstation")) {
          childrenImage.sprite = r2Image;
        } else {
          childrenImage.sprite = rtImage;
        }
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      case "leftbumper":
        if (deviceName.ToLowerInvariant().Contains("playstation")) {
          childrenImage.sprite = l1Image;
        } else {
          childrenImage.sprite = lbImage;
        }
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      case "rightbumper":
        if (deviceName.ToLowerInvariant().Contains("playstation")) {
          childrenImage.sprite = r1Image;
        } else {
          childrenImage.sprite = rbImage;
        }
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      // Shape names map straight to their sprites, with no deviceName or isKeyboard check.
      case "cross":
        childrenImage.sprite = crossImage;
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      case "circle":
        childrenImage.sprite = circleImage;
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      case "square":
        childrenImage.sprite = squareImage;
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      case "triangle":
        childrenImage.sprite = triangleImage;
        _text.enabled = false;
        childrenImage.enabled = true;
        break;
      // Anything else is shown as text with the image hidden. This includes the empty string used
      // for cleared labels and "Waiting button".
      default:
        _text.text = newText;
        _text.enabled = true;
        childrenImage.enabled = false;
        break;
    }
  }
}
