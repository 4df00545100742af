/*
 * Inspector references for the MoHe panel, which derives straight from MonoBehaviour. They cover
 * the four-slot item list, the cost label, compound and one-key buttons, two effects, storage,
 * shop and baiTan buttons, and the note panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoHeWindowData : MonoBehaviour
{
	public GameObject mohePanel;   //魔盒操作的的窗口
	public List<itemSpriteData> fourPosList;  //可四格封装背包数据的类列表
	public UILabel consumeGoldCoinsLbl;    //摩合消费的仙品点
	
	public GameObject compoundBtnObj;    //开摩合按钮
	public GameObject oneKeySelectBtnObj;    //一键选择的按钮
	public Transform progressEffObj;    //众魔化灵特效
	public Transform resultEffObj;   //摩合成功特效

    public GameObject storageBtn;
    public GameObject shopBtn;
    public GameObject baiTanBtn;

    public GameObject noteBtn;
    public GameObject notePanel;
    public GameObject closeNoteBtn;
    public GameObject readNoteBtn;

    
}
