/// <summary>
/// How a player drives its hero: the keyboard alone, the keyboard with the mouse, or a pad.
/// </summary>
public enum ControlTypes
{
    Keyboard,
    KeyboardMouse,
    Pad
}
