using UnityEngine;

/// <summary>
/// Keeps the team and task panel of the main window laid out while its buttons open or close:
/// while isUpdate, its table is repositioned every frame.
/// </summary>
public class TeamAndTaskMoveData : MonoBehaviour
{
    public bool isUpdate;

    private UITable table;

    void Awake()
    {
        table = GetComponent<UITable>();
    }

    void LateUpdate()
    {
        if (isUpdate && table != null)
        {
            table.Reposition();
        }
    }
}
