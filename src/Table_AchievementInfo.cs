/*
 * Loads achievement rows and resolves each row's navigation target while loading. navType chooses
 * how navInfo is read: as an NPC id looked up with TableManager.GetNpcConfig, as a "mapId,x,y"
 * triple, or as a panel id. The result is stored in mapId, navPosX, navPosY or panelId, and the
 * record is added with AddAchievementInfoToDic.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
public class Table_AchievementInfo:TableContent
{
	public int id;
	public int quality;
	public string name;
	public string description;
	public string icon;
	public int awardNum;
	public int awardCopper;
	public int awardExp;
	public string navInfo;
	public int navPosX;
	public int navPosY;
	/// <summary>
	/// -1 marks no target: mapId and panelId keep -1 unless the matching navType case sets them.
	/// </summary>
	public int navType=-1;
	public int mapId=-1;
	public int panelId=-1;
	
	
	/// <summary>
	/// 初始化key以及value的对应关系
	/// </summary>
	private static Dictionary<string,string> _keysList = new Dictionary<string, string>();
	private static Dictionary<int,string> _valuesList = new Dictionary<int, string>();
	private static Dictionary<string, string> _relationTable=new Dictionary<string, string>();
	public static void InitKeyValue()
	{
		_keysList.Add("awardExp","awardExp");
		_keysList.Add("awardCopper","awardCopper");
		_keysList.Add("numAward","awardNum");
		_keysList.Add("naviInfo","navInfo");
		_keysList.Add("naviType","navType");
		_keysList.Add("description","description");
		_keysList.Add("icon","icon");
		_keysList.Add("quality","quality");
		_keysList.Add("name","name");
		_keysList.Add("id","id");
	}
	public static bool LoadTable(string text)
	{
		// No callback is passed to ReaderPList, so no relation read is started.
		if(!TableManager.ReaderPList(text, SerializableTable))
			throw TableException.ErrorReader("Load File{0} Fail!!!",new object[] { "Table_AchievementInfo Read Error"});
		else
			return true;

	    
    }
	public static void SerializableTable(string[] valuesList,string relationTable)
	{
		if(valuesList.Length <10)
		{
			if(!string.IsNullOrEmpty(relationTable))
			{
				SetRelationTable(relationTable, ref _relationTable);
				return;
			}
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",new object[] {"Table_AchievementInfo Length Error",valuesList.Length,10});
		}
		if(_valuesList.Count == 0)
		{
			//初始化keys和values的对应表--检查对应字段解析是否有错
			InitKeyValue();
			SetValuesList(_valuesList,valuesList);
			return;
		}
		Table_AchievementInfo data=new Table_AchievementInfo();
		ReadValues(data,_valuesList,_keysList,valuesList);
		switch(data.navType)
		{
		case 0:
			break;
		case 1:
			// The NPC config has to be loadable when this row is read. If GetNpcConfig returns
			// null, mapId stays -1 and the position stays 0. navInfo must be numeric, or int.Parse
			// throws.
			Table_NpcContent npc=TableManager.GetNpcConfig(int.Parse(data.navInfo));
			if(npc!=null)
			{
				data.mapId=npc.mapID;
				data.navPosX=npc.x;
				data.navPosY=npc.y;
			}
			break;
		case 2:
			// For example, navInfo "1001,35,60" gives mapId 1001, navPosX 35 and navPosY 60.
			data.mapId=int.Parse(data.navInfo.Split(',')[0]);
			data.navPosX=int.Parse(data.navInfo.Split(',')[1]);
			data.navPosY=int.Parse(data.navInfo.Split(',')[2]);
			break;
		case 3:
			// A null or blank navInfo gives panelId -1 instead of a parse error.
			if(data.navInfo!=null&&data.navInfo.Trim().Length>0)
			{
				data.panelId=int.Parse(data.navInfo);
			}
			else
			{
				data.panelId=-1;
			}
			break;
		}
		TableManager.AddAchievementInfoToDic(data);
	}
}
