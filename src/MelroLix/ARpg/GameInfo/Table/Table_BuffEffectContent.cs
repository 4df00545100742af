/*
 * Loads buff effect definitions and hands each instance to TableManager. Before that, it expands
 * the comma-separated effParam into the int array buffActionType. The first row with at least 13
 * values fills _valuesList through SetValuesList, and each later row is read through _keysList and
 * _valuesList. Unlike most tables here, this class keeps no relation dictionary, so short rows
 * with relation text are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_BuffEffectContent : TableContent
	{

		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
			public int id;
			public int buffIcon;
			public int buffType;
			public string name;
			public string desc;
			public string targetAction;
			public string sourceAction;
			public int tipsId;
			public bool is_invisibility;
			public string effParam;
			public int effect_type;
			/// <summary>
			/// Start values before ReadValues runs: effectId is -1, flow_tips is empty and
			/// buffActionType is an empty array. buffActionType stays empty when effParam is null
			/// or empty.
			/// </summary>
			public int effectId = -1;
			public string flow_tips = string.Empty;
			public int[] buffActionType = new int[0];
			/// <summary>
			/// Formats the main fields for logging; buffIcon appears under the label iconId, and
			/// desc, flow_tips and buffActionType are left out.
			/// </summary>
			public override string ToString()
			{
				return string.Format("id={0} name={1} buffType={2} targetAction={3} sourceAction={4} effectId={5} tipsId={6} effParam={7} iconId={8}", id,name,buffType,targetAction,sourceAction,effectId,tipsId,effParam,buffIcon);
			}

		public static void InitKeyValue()
		{
			// Snake_case source keys such as "buff_icon" and "effect_id" fill camelCase fields;
			// the other keys keep their field names.
			_keysList.Add("flow_tips","flow_tips");
			_keysList.Add("id","id");
			_keysList.Add("buff_icon","buffIcon");
			_keysList.Add("buff_type","buffType");
			_keysList.Add("name","name");
			_keysList.Add("desc","desc");
			_keysList.Add("target_action","targetAction");
			_keysList.Add("source_action","sourceAction");
			_keysList.Add("effect_id","effectId");
			_keysList.Add("tipsId","tipsId");
			_keysList.Add("is_invisibility","is_invisibility");
			_keysList.Add("effect_type","effect_type");
			_keysList.Add("effParam","effParam");
		}

		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_BuffEffectContent Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			if(valuesList.Length < 13)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						// Relation text is dropped here, since the class has no table to keep it.
						return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_BuffEffectContent Length Error", valuesList.Length, 13);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_BuffEffectContent instance = new Table_BuffEffectContent();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				// Only an exactly empty string is skipped; a whitespace-only value still goes
				// through the split.
				if (instance.effParam != null && !String.Empty.Equals(instance.effParam))
				{
    				// For example, "3,5" splits into two parts, giving a two-element array whose
    				// entries come from TTools.GetIntFromString on "3" and "5". A trailing comma
    				// adds an empty last part.
    				string[] buffValueArray = instance.effParam.Split(',');
    				instance.buffActionType = new int[buffValueArray.Length];
    				for(int i=0;i<buffValueArray.Length;++i)
    				{
    				    instance.buffActionType[i] = TTools.GetIntFromString(buffValueArray[i]);
    				}
				}
				TableManager.AddBuffEffectContent(instance);
			}
		}

	}
	}
