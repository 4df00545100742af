using UnityEngine;

/// <summary>
/// Base of every window data class: the MonoBehaviour on a window's root that holds its widgets.
/// UIObject.AddAndCreateConnection adds it and binds each widget field to the child of the same
/// name; the UIWindow logic class then reads the widgets from it.
/// </summary>
public class Window : MonoBehaviour
{
    /// <summary>
    /// Children kept hidden (templates and the like); UIWindow.Init hides them.
    /// </summary>
    public Transform[] hideChildren;

    /// <summary>
    /// Whether the window may stay shown while a full-screen window is open.
    /// </summary>
    public bool canShowWhenFullScreen;
}
