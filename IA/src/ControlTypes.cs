/// <summary>
/// How a player drives its hero: the keyboard with the mouse (the combination HUD calls it
/// Keyboard), or a pad.
/// </summary>
public enum ControlTypes
{
    KeyboardMouse,
    Keyboard = KeyboardMouse,
    Pad
}
