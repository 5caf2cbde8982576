/*
 * Plain data holder for an alert's text, its title and a time to disable it.
 */
using UnityEngine;

public class PopupAlert
{
    public string textToShow;
    public float timeToDisableAlert;
    public string title;
}
