using System;
using UnityEngine;

/// <summary>
/// One of the two ring buttons of the role window (index 1 left, 2 right). A click passes the
/// screen position to onClickItem, which finds the system icon under it; clicks are ignored while
/// an icon's effect plays.
/// </summary>
public class buttonIndexData : MonoBehaviour
{
    public int index;
    public Action<Vector3> onClickItem;
    public RoleInfoWindowData data;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick += OnClickButton;
    }

    private void OnClickButton(GameObject go)
    {
        if (onClickItem == null || (data != null && data.IsPlayIng))
        {
            return;
        }
        onClickItem(Input.mousePosition);
    }
}
