/*
 * Fills table objects from text through reflection and drives the loading of secondary "relation"
 * tables. SetRelationTable parses a relation string into a map from file name to its full entry.
 * ReadRealtionTable asks ResourceLoad for each file and passes the entry and the completion
 * callback in a Hashtable. LoadTableTextOver then uses the file name to route the loaded text to
 * the matching table class. The protected helpers SetValuesList, ReadValues and SetFieldValue map
 * one split row onto an object's public fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
	public class TableContent
	{
		public delegate void OnTableLoadOver();

		private static Dictionary<string, int> ld;

		/// <summary>
		/// An empty or null str leaves a non-string field at its current value, while a string
		/// field receives the empty value. Types not listed below fall to the final branch, which
		/// assigns the raw string, and reflection throws ArgumentException if the field is not a
		/// string.
		/// </summary>
		protected static void SetFieldValue(object obj, FieldInfo info, string str)
		{
			Type fieldType = info.FieldType;
			if (string.IsNullOrEmpty(str) && !fieldType.Equals(typeof(string)))
			{
				return;
			}
			if (fieldType.Equals(typeof(float)))
			{
				info.SetValue(obj, TTools.GetFloatFromString(str));
			}
			else if (fieldType.Equals(typeof(int)))
			{
				info.SetValue(obj, TTools.GetIntFromString(str));
			}
			else if (fieldType.Equals(typeof(bool)))
			{
				info.SetValue(obj, TTools.GetBoolFromString(str));
			}
			else if (fieldType.Equals(typeof(double)))
			{
				// Unlike the other branches this calls double.Parse directly, so the text must
				// parse under the current culture or FormatException is thrown.
				info.SetValue(obj, double.Parse(str));
			}
			else if (fieldType.Equals(typeof(byte)))
			{
				info.SetValue(obj, TTools.GetByteFromString(str));
			}
			else if (fieldType.Equals(typeof(sbyte)))
			{
				info.SetValue(obj, TTools.GetSByteFromString(str));
			}
			else if (fieldType.Equals(typeof(char)))
			{
				info.SetValue(obj, TTools.GetCharFromString(str));
			}
			else if (fieldType.Equals(typeof(short)))
			{
				info.SetValue(obj, TTools.GetShortFromString(str));
			}
			else if (fieldType.Equals(typeof(long)))
			{
				info.SetValue(obj, TTools.GetLongFromString(str));
			}
			else
			{
				info.SetValue(obj, str);
			}
		}

		/// <summary>
		/// Maps column index to header text; Dictionary.Add throws on an existing index, so the
		/// dictionary passed in must be empty.
		/// </summary>
		protected static void SetValuesList(Dictionary<int, string> _valuesList, string[] values)
		{
			for (int i = 0; i < values.Length; i++)
			{
				_valuesList.Add(i, values[i]);
			}
		}

		/// <summary>
		/// For each value, the header at the same index is looked up in _keysList to get a field
		/// name. Example: headers {0:"id",1:"desc"} and keys {"id":"ItemId"} put values[0] into
		/// field ItemId and ignore column 1. A row with more values than headers throws
		/// KeyNotFoundException.
		/// </summary>
		protected static void ReadValues(TableContent content, Dictionary<int, string> _valuesList, Dictionary<string, string> _keysList, string[] valuesList)
		{
			FieldInfo fieldInfo = null;
			for (int i = 0; i < valuesList.Length; i++)
			{
				string key = _valuesList[i];
				if (_keysList.ContainsKey(key))
				{
                    fieldInfo = content.GetType().GetField(_keysList[key]);
                    if (fieldInfo != null)
                        SetFieldValue(content, fieldInfo, valuesList[i]);
				}
			}
		}

		/// <summary>
		/// Example: "a.txt,k1;b.txt,k2" becomes {"a.txt":"a.txt,k1","b.txt":"b.txt,k2"}. The value
		/// keeps the whole entry, because LoadTableTextOver later splits it again. A repeated file
		/// name makes Dictionary.Add throw.
		/// </summary>
		public static void SetRelationTable(string relationTable, ref Dictionary<string, string> relationList)
		{
			if (relationList == null)
			{
				relationList = new Dictionary<string, string>();
			}
			else
			{
				relationList.Clear();
			}
			relationTable = relationTable.Replace("#", string.Empty);
			string[] array = relationTable.Split(new char[]
			{
				';'
			});
			for (int i = 0; i < array.Length; i++)
			{
				string[] array2 = array[i].Split(new char[]
				{
					','
				});
				relationList.Add(array2[0], array[i]);
			}
		}

		/// <summary>
		/// Starts one load per file. With a null or empty map the callback is invoked once, at
		/// once, with null.
		/// </summary>
		public static void ReadRealtionTable(Dictionary<string, string> table, Action<object> loadOver)
		{
			if (table != null && table.Count > 0)
			{
				foreach (string tableName in table.Keys)
				{
					string text = "gameres/";
					// These two files are loaded directly under DOWNLOAD_XML_PATH; every other
					// file goes under "gameres/".
					if (tableName == "npclist_eff.txt" || tableName == "npclist_jp.txt")
					{
						text = string.Empty;
					}
					StringBuilder stringBuilder = new StringBuilder(ConstantConfig.DOWNLOAD_XML_PATH + text + tableName);
					Hashtable hashtable = new Hashtable();
					// The entry string and the callback travel with the request so that
					// LoadTableTextOver can recover both when the text arrives.
					hashtable["str"] = table[tableName];
					hashtable["call"] = loadOver;
					ResourceLoad.GetIns().LoadTable(stringBuilder.ToString(), new TableNode.OnLoadOver(TableContent.LoadTableTextOver), hashtable);
				}
			}
			else
			{
				loadOver(null);
			}
		}

		private static void LoadTableTextOver(string text, object paramers)
		{
			Hashtable hashtable = paramers as Hashtable;
			Action<object> action = hashtable["call"] as Action<object>;
			string text2 = (string)hashtable["str"];
			// array[0] is the file name and array[1] the first key after it. An entry with no
			// comma throws IndexOutOfRangeException before any table is set.
			string[] array = text2.Split(new char[]
			{
				','
			});
			// The relation keys are stored before LoadTable runs. For wingsscrolls.txt and any
			// unlisted name, no table is loaded and the callback is not called here.
			switch (array[0])
			{
			case "soul_fight.nodes.txt":
				Table_SoulFightNode._relationKeys = array[1];
				Table_SoulFightNode.LoadTable(text, action);
				break;
			case "soul_fight.pools.txt":
				Table_SoulFightPools._relationKeys = array[1];
				Table_SoulFightPools.LoadTable(text, action);
				break;
			case "soul_fight.nodes.levels.txt":
				Table_SoulFightNodeLevels._relationKeys = array[1];
				Table_SoulFightNodeLevels.LoadTable(text, action);
				break;
			case "wingsscrolls.wingsscroll.txt":
				Table_Wingsscroll._relationKeys = array[1];
				Table_Wingsscroll.LoadTable(text, action);
				break;
			case "skill_content.leveldata.txt":
				Table_SkillLevelDesct._relationKeys = array[1];
				Table_SkillLevelDesct.LoadTable(text, action);
				break;
			case "wingsscrolls.txt":
				break;
			case "instance.chongguantypedata.txt":
				Table_InstanceChongGuan._relationKeys = array[1];
				Table_InstanceChongGuan.LoadTable(text, action);
				break;
			case "instance.progressunits.txt":
				Table_InstanceProgressunits._relationKeys = array[1];
				Table_InstanceProgressunits.LoadTable(text, action);
				break;
			case "instance_group.consumeunits.txt":
				Table_InstGroupConsumeunits._relationKeys = array[1];
				Table_InstGroupConsumeunits.LoadTable(text, action);
				break;
			case "npclist_eff.txt":
                Table_WeaponEff._relationKeys = array[1];
				Table_WeaponEff.LoadTable(text, action);
				break;
			case "npclist_jp.txt":
				Table_JumpPartInfo._relationKeys = array[1];
				Table_JumpPartInfo.LoadTable(text, action);
				break;
			case "title_content.properties.txt":
				Table_ChengHaoInfoProperties._relationKeys = array[1];
				Table_ChengHaoInfoProperties.LoadTable(text, action);
				break;
			case "op_activity.opactivityitems.txt":
				Talbe_RewardActivityItems._relationKeys = array[1];
				Talbe_RewardActivityItems.LoadTable(text, action);
				break;
			}
		}
	}
	public sealed class TableException : IOException
	{
		internal TableException(string message) : base(message)
		{

		}
		/// <summary>
		/// Formats the message with string.Format and returns the exception without throwing it, so
		/// the caller must throw it.
		/// </summary>
		internal static TableException ErrorReader(string fort, params object[] args)
		{
			string message = string.Format(fort, args);
			return new TableException(message);
		}
	}
}
