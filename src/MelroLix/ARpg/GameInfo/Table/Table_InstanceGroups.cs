/*
 * Loads instance-group rows and registers each under its id with TableManager, after splitting
 * instance_ids into named groups of instance ids. LoadTable starts the relation-table read through
 * its start callback. SerializableTable treats the row that arrives while _valuesList is empty as
 * the column row and every later full-width row as data.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.GameInfo.Table
{
	public class Table_InstanceGroups:TableContent
	{
		public int id;
		public InstanceGetBackVO copyFind=new InstanceGetBackVO();
		public int weekly_limit;
		public int daily_limit;
		public string instance_ids;
		public List<InstanceTempGroupVo> list=new List<InstanceTempGroupVo>();
		public int buyCount;
		/// <summary>
		/// Not filled by this class, so it starts empty for each record.
		/// </summary>
		public Dictionary<int,Table_InstGroupConsumeunits> consumeInfoList=new Dictionary<int, Table_InstGroupConsumeunits>();
		public static string _relationKeys;
		/// <summary>
		/// 初始化key以及value的对应关系
		/// </summary>
		private static Dictionary<string,string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int,string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable=new Dictionary<string, string>();
		public static void InitKeyValue()
		{
			_keysList.Add("retrieve_need_item_num","retrieve_need_item_num");
			_keysList.Add("retrieve_need_item","retrieve_need_item");
			_keysList.Add("can_retrieve","can_retrieve");
			_keysList.Add("instance_ids","instance_ids");
			_keysList.Add("daily_limit","daily_limit");
			_keysList.Add("weekly_limit","weekly_limit");
			_keysList.Add("name_i18n","name_i18n");
			_keysList.Add("id","id");
		}
		public static bool LoadTable(string text)
		{
			Action<object> relLoadOver=((obj)=>{
			});
			Action<object> relStart=((obj)=>{
				ReadRealtionTable(_relationTable,relLoadOver);
			});
			if(!TableManager.ReaderPList(text, SerializableTable, relStart))
				throw TableException.ErrorReader("Load File{0} Fail!!!",new object[] { "Table_InstanceGroups Read Error"});
			else
				return true;

	    
	    }
		public static void SerializableTable(string[] valuesList,string relationTable)
		{
			if(valuesList.Length < 8)
			{
				if(!string.IsNullOrEmpty(relationTable))
				{
					SetRelationTable(relationTable, ref _relationTable);
					return;
				}
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",new object[] {"Table_InstanceGroups Length Error",valuesList.Length,8});
			}
			if(_valuesList.Count == 0)
			{
			    //初始化keys和values的对应表--检查对应字段解析是否有错
				InitKeyValue();
				SetValuesList(_valuesList,valuesList);
				return;
			}
			Table_InstanceGroups data=new Table_InstanceGroups();
			ReadValues(data,_valuesList,_keysList,valuesList);
			string strTeam=data.instance_ids;
			if(!string.IsNullOrEmpty(strTeam))
			{
				// Groups are separated by ";" and each group has the form "name,x,id,id...", with
				// the second item skipped. "Easy,x,101,102;Hard,y,201" gives group 0 "Easy" with
				// [101,102] and group 1 "Hard" with [201]. A non-numeric id makes int.Parse throw.
				string[] groupsArr=strTeam.Split(';');
				for (int i = 0; i < groupsArr.Length; i++) {
					InstanceTempGroupVo group = new InstanceTempGroupVo();
					// A group's id is its 0-based position in the string, and cgId links the group
					// back to this record.
					group.id = i;
					string[] groupArr=groupsArr [i].Split (',');
					group.name= groupArr [0];
					for(int j=2;j<groupArr.Length;j++)
					{
						group.list.Add(int.Parse(groupArr[j]));
					}
					group.cgId = data.id;
					data.list.Add (group);
				}		
			}

			TableManager.AddInstanceGroupsContent(data.id,data );
		}
	}
}
