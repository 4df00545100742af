using UnityEngine;

/// <summary>
/// Widgets of the NPC dialog: the NPC's words, the task and function panels and their buttons.
/// </summary>
public class NpcDialogWindowData : Window
{
    public UILabel m_aNpcName;
    public UILabel m_aNpcTalk;
    public GameObject m_aCloseBtn;
    public GameObject m_aAccpetBtn;
    public UILabel m_aAccpetLabel;
    public GameObject m_aGetBtn;
    public UILabel m_aGetLabel;
    public UITable m_ltWuPing;
    public GameObject itemModel;
    public GameObject publicPanel;
    public GameObject taskPanel;
    public GameObject functionPanel;
    public UITable menu_list;
    public GameObject npcButtonModel;
}
