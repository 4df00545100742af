/*
 * Builds activity records from table text. LoadTable hands the text to TableManager.ReaderPList,
 * with SerializableTable as the per-row handler and a start callback that reads the relation
 * table. SerializableTable routes each row by its width and by the shared static maps. Short rows
 * that carry relation text go to SetRelationTable. The row that arrives while _valuesList is empty
 * goes to InitKeyValue and SetValuesList instead of becoming a record. Every later row is filled
 * through ReadValues, gets rewardsList and navigationList derived from its raw string columns, and
 * is registered under its insGroupId.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
	public class Table_ActivityInFo:TableContent
	{
		public int activity_group;
		public int showList;
		public int id;
		public int insGroupId;
		public int questId;
		public int type;
		public int type2;
		public int timesNum;
		public string nameI18N;
		public string descriptionI18N;
		public string wanfaDesI18N;
		public string partakeNumI18N;
		public string activityTimeDes;
		public string activityTimeDesI18N;
		public string rewardsDesI18N;
		public int levelMin;
		public int levelMax;
		public int operation;
		public int star;
		public int canjioniconid;
		public int navigationType;
		public byte allDay;
		public string hintList;
		public string awardShow;
		public string navigationTypeData;
		/// <summary>
		/// Filled from navigationTypeData in SerializableTable, with at most one entry per record.
		/// </summary>
		public List<ActivityTempDailyNavigation> navigationList=new List<ActivityTempDailyNavigation>();
		/// <summary>
		/// Item ids taken from awardShow, one per comma-separated segment, in column order.
		/// </summary>
		public List<int> rewardsList=new List<int>();
		
		
	    /// <summary>
		/// 初始化key以及value的对应关系
		/// </summary>
		private static Dictionary<string,string> _keysList = new Dictionary<string, string>();
		/// <summary>
		/// Shared by every row of this table; while it is empty, the next full-width row is treated
		/// as the column row rather than as data.
		/// </summary>
		private static Dictionary<int,string> _valuesList = new Dictionary<int, string>();
	 	private static Dictionary<string, string> _relationTable=new Dictionary<string, string>();
		/// <summary>
		/// Maps column keys to this class's field names, for example "activityGroup" to
		/// activity_group and "operator" to operation. It uses Add, so it is only reached on the
		/// path where _valuesList is still empty.
		/// </summary>
		public static void InitKeyValue()
		{
			_keysList.Add("navigationTypeData","navigationTypeData");
			_keysList.Add("rewardsDesI18n","rewardsDesI18N");
			_keysList.Add("rewards","rewards");
			_keysList.Add("canjioniconid","canjioniconid");
			_keysList.Add("canotjioniconid","canotjioniconid");
			_keysList.Add("noactivityiconid","noactivityiconid");
			_keysList.Add("star","star");
			_keysList.Add("navigationType","navigationType");
			_keysList.Add("operator","operation");
			_keysList.Add("levelMin","levelMin");
			_keysList.Add("levelMax","levelMax");
			_keysList.Add("activityTimeDes","activityTimeDes");
			_keysList.Add("activityTimeDesI18n","activityTimeDesI18N");
			_keysList.Add("partakeNum","partakeNum");
			_keysList.Add("partakeNumI18n","partakeNumI18N");
			_keysList.Add("type","type");
			_keysList.Add("timesNum","timesNum");
			_keysList.Add("awardShow","awardShow");
			_keysList.Add("questId","questId");
			_keysList.Add("insGroupId","insGroupId");
			_keysList.Add("type2","type2");
			_keysList.Add("wanfaDesI18n","wanfaDesI18N");
			_keysList.Add("wanfaDes","wanfaDes");
			_keysList.Add("allDay","allDay");
			_keysList.Add("description","description");
			_keysList.Add("descriptionI18n","descriptionI18N");
			_keysList.Add("showList","showList");
			_keysList.Add("hintList","hintList");
			_keysList.Add("activityGroup","activity_group");
			_keysList.Add("nameI18n","nameI18N");
			_keysList.Add("name","name");
			_keysList.Add("id","id");
		}
		public static bool LoadTable(string text)
		{
			// Runs when the relation table has been read, and does nothing.
			Action<object> relLoadOver=((obj)=>{
			});
			Action<object> relStart=((parm)=>{
				ReadRealtionTable(_relationTable,relLoadOver);
			});
			if(!TableManager.ReaderPList(text, SerializableTable, relStart))
				throw TableException.ErrorReader("Load File{0} Fail!!!",new object[] { "Table_ActivityInFo Read Error"});
			else
				return true;

	    
	    }
		public static void SerializableTable(string[] valuesList,string relationTable)
		{
			// A row with fewer than the 32 expected columns is accepted only when it carries
			// relation text; otherwise loading stops with a size error.
			if(valuesList.Length <32)
			{
				if(!string.IsNullOrEmpty(relationTable))
				{
					SetRelationTable(relationTable, ref _relationTable);
					return;
				}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",new object[] {"Table_ActivityInFo Length Error",valuesList.Length,32});
			}
			if(_valuesList.Count == 0)
			{
			    //初始化keys和values的对应表--检查对应字段解析是否有错
				InitKeyValue();
				SetValuesList(_valuesList,valuesList);
				return;
			}
			Table_ActivityInFo data=new Table_ActivityInFo();
			ReadValues(data,_valuesList,_keysList,valuesList);
			// Each segment has the form "id:count" and only the id is kept, so "101:5,102:3" gives
			// rewardsList [101, 102].
			string[] rewardArray=data.awardShow.Split(',');
			for(int i=0;i<rewardArray.Length;i++)
			{
				data.rewardsList.Add(TTools.GetIntFromString(rewardArray[i].Split(':')[0]));
			}
			string navTypeData=data.navigationTypeData;
			if(!string.IsNullOrEmpty(navTypeData))
			{
				// The first number selects how the rest is read: "1,30,40" sets x=30 and y=40,
				// "2,500" sets npcId=500, and "3,7" sets panelId=7. Any other selector leaves
				// every field at 0, and the entry is still added; dailyNav.type is not assigned
				// here.
				string[] candexArray=navTypeData.Split(',');
				ActivityTempDailyNavigation dailyNav=new ActivityTempDailyNavigation();
				switch(TTools.GetIntFromString(candexArray[0]))
				{
				case 1:
					dailyNav.x=TTools.GetIntFromString(candexArray[1]);
					dailyNav.y=TTools.GetIntFromString(candexArray[2]);
					break;
				case 2:
					dailyNav.npcId=TTools.GetIntFromString(candexArray[1]);
					break;
				case 3:
					dailyNav.panelId=TTools.GetIntFromString(candexArray[1]);
					break;
				}
				data.navigationList.Add(dailyNav);
			}
			// Records are registered by insGroupId, not by id.
			TableManager.AddActivityContent(data.insGroupId,data );
		}
	}

	public class ActivityTempDailyNavigation
	{
		public int type;
		public int panelId;
		public int x;
		public int y;
		public int mapId;
		public int npcId;
	}
}
