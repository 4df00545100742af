/*
 * Holds the map window's inspector references: the map texture and drag container, the hero marker
 * and the reused click effect, and the expand, reduce and newbie-guide buttons with their floating
 * points. It also holds the path and point templates and the server line, world map and return
 * town buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapWindowData : Window
{
	#region inspector
	
	public GameObject closeBtnObj;    //关闭按钮
	public GameObject goBackBtnObj;    //传送到某地图上后产生该按钮，点击该按钮即返回
	public GameObject mapPointParentObj;    //某些NPC元素展示该元素也不显示在mapObj上，而显示在此元素上
	public UITexture slgMapTexture;    //地图贴图
	public UISprite myHeroSprite;    //代表自己所在的位置（小点）
	public Transform mousePos;    //点击地图相应处会产生的特效，所有点击处都复用此特效
	public Transform centerPos;    //地图相对应自己头像的位置
	public Transform mapContainer;    //点击地图拖动时所要用到的，地图的图片大小减去容器大小即拖动的范围
	public GameObject mapObj;    //存放所有特效的地方
	public GameObject expansionBtnObj;    //点击展开
	public GameObject reduceBtnObj;    //点击缩小
	public GameObject showNPCBtnObj;    //点击当前地图新手引导最近的NPC
	public GameObject showNPCDriftPointObj;    //新手引导最近NPC漂浮点
	public UILabel showNPCDriftLbl;    //最近NPC漂浮点上的引导文字
	public GameObject showMonsterBtnObj;    //点击当前地图新手引导最近的怪物
	public GameObject showMonsterDriftPointObj;    //新手引导最近怪物浮动点
	public UILabel showMonsterDriftLbl;    //最近怪物浮动点上的引导文字
	public Transform trueHeroPos;    //所在的真实位置
	public Transform trueMapCenter;    //地图的中心点
	
	
	//MapPathPoint路线点贴图　　
	public GameObject mapPathPointTemplate;
	//正常NPC、怪物、传送门贴图
	public GameObject mapPointTemplate;
	
	/// <summary>
	/// One button per server line; the count comes from the list filled in the inspector.
	/// </summary>
	public List<GameObject> serverLineBtnList;    //服务器线路按钮列表
	public GameObject worldMapBtn;   //世界地图按钮
	public GameObject returnTownBtn;    //回城按钮
	
	
	#endregion
	
	//单例
	private static MapWindowData instance;

}
