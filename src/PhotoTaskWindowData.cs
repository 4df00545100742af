using UnityEngine;

/// <summary>
/// Anchors the photo task pictures are placed under.
/// </summary>
public class PhotoTaskWindowData : Window
{
    public Transform[] photoObjsPos;
}
