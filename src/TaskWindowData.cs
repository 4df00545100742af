using UnityEngine;

/// <summary>
/// Widgets of the task window: the tabs, the task list and its scroll bar.
/// </summary>
public class TaskWindowData : Window
{
    public GameObject[] m_arrTag;
    public UITable m_aTaskList;
    public UIScrollBar m_aScrollBar;
    public GameObject itemModel;
}
