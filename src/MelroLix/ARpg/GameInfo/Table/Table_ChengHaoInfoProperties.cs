/*
 * Loads per-title property rows (tid, key, addType, value) and hands each one to TableManager.
 * LoadTable forwards the caller's callBack to TableManager.ReaderPList, in the same argument
 * position where Table_ChengHaoInfo passes its start action. The first row of at least four values
 * fills _valuesList, and later rows become instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_ChengHaoInfoProperties : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
			public int tid;
			public byte key;
			public byte addType;
			public int value;
			public static string _relationKeys;
		public static void InitKeyValue()
		{
			_keysList.Add("tid","tid");
			_keysList.Add("key","key");
			_keysList.Add("addType","addType");
			_keysList.Add("value","value");
		}

		/// <summary>
		/// Returns true or throws; callBack is passed on and is not called here.
		/// </summary>
		public static bool LoadTable(string text, Action<object> callBack)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, callBack, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_ChengHaoInfoProperties Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			if(valuesList.Length < 4)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						// This class has no relation dictionary, so relation text is ignored.
						return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_ChengHaoInfoProperties Length Error", valuesList.Length);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_ChengHaoInfoProperties instance = new Table_ChengHaoInfoProperties();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				
				
				TableManager.AddChengHaoProperities(instance);
			}
		}

	}
	}
