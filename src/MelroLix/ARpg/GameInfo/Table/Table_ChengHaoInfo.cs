/*
 * Loads title rows into TableManager and pairs the main table with a relation table read through
 * ReadRealtionTable. LoadTable passes startLoad to TableManager.ReaderPList along with the row
 * callback. startLoad calls ReadRealtionTable with _relationTable and a completion callback that
 * does nothing. Rows under eight values with relation text fill _relationTable through
 * SetRelationTable, the first full row fills _valuesList, and the rest become Table_ChengHaoInfo
 * instances. Each instance also carries countdown state in startTime and leftTime.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_ChengHaoInfo : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int id;
			public string name;
			public byte quality;
			public string description;
			public byte show_type;
			public byte time_type;
			public int icon_id;
			public byte show_title;
			public bool isActivity;
			public float startTime;
			public float leftTime;
			/// <summary>
			/// Starts empty; nothing in this class adds to it.
			/// </summary>
			public List<Table_ChengHaoInfoProperties> properties = new List<Table_ChengHaoInfoProperties>();
			public static string _relationKeys;
			/// <summary>
			/// Remaining time is leftTime minus the real seconds elapsed since startTime, floored
			/// at zero. With leftTime 60 and startTime 100, it gives 30 at realtimeSinceStartup 130
			/// and max(-40, 0) = 0 at 200.
			/// </summary>
			public float GetLeftTime
			{
				get
				{
					return Mathf.Max(leftTime - (Time.realtimeSinceStartup - startTime), 0);
				}
			}

		/// <summary>
		/// Only the eight table fields are mapped; isActivity, startTime, leftTime and properties
		/// are not filled from the row.
		/// </summary>
		public static void InitKeyValue()
		{
			_keysList.Add("id","id");
			_keysList.Add("name","name");
			_keysList.Add("quality","quality");
			_keysList.Add("description","description");
			_keysList.Add("show_type","show_type");
			_keysList.Add("time_type","time_type");
			_keysList.Add("icon_id","icon_id");
			_keysList.Add("show_title","show_title");
		}

		public static bool LoadTable(string text)
		{
					// Does nothing when the relation load reports completion.
					Action<object> relLoadOver = (object obj)=>{
				
			};
			Action<object> startLoad = (object obj)=>{
				ReadRealtionTable(_relationTable, relLoadOver);
			};
			if (! TableManager.ReaderPList(text, SerializableTable, startLoad, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_ChengHaoInfo Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			if(valuesList.Length < 8)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_ChengHaoInfo Length Error", valuesList.Length, 8);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_ChengHaoInfo instance = new Table_ChengHaoInfo();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				
				
				
				
				
				
				TableManager.AddChengHao(instance);
			}
		}

	}
	}
