using UnityEngine;

/// <summary>
/// Inspector references only. The four labels and the button carry no behaviour here.
/// </summary>
public class NPCTalkWindowData : Window
{
	public UILabel m_aNPCLabel;			//NPCLabel
	public UILabel m_aPlayerLabel;		//玩家label
	public UILabel m_aNpcTalkLabel;		//NPC说话
	public UILabel m_aPlayTalkLabel;	//玩家说话
	public GameObject m_aClickBtn;		//点击按钮
}
