/*
 * References for the message window: an item, an offset transform and Dx, Dy values.
 */
using UnityEngine;

public class MessageWindowData : Window
{
    public GameObject item;
    public Transform offsetTran;
    public float Dx;
    public float Dy;
}
