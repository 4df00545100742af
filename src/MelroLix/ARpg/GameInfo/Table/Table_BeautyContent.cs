/*
 * Loads beauty rows from table text into TableManager, one Table_BeautyContent per data row, keyed
 * by id. LoadTable passes SerializableTable to TableManager.ReaderPList as the per-row callback.
 * The first row with at least 14 values goes to SetValuesList and fills _valuesList. Each later
 * row becomes a new instance that ReadValues fills through _valuesList and _keysList. A shorter
 * row that carries relation text is stored in _relationTable instead, and all three dictionaries
 * are static, so every load in the process shares them.
 */
using System.Collections.Generic;
using System.IO;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.GameInfo.Table
{
     	public class Table_BeautyContent : TableContent
	{

		/// <summary>
		/// Maps each source key to the name of the field it fills; only "name_i18n" differs, and it
		/// lands in nameI18N.
		/// </summary>
		private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
		private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
		private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
			public int id;
			public int bodyId;
			public int character;
			public int itemId;
			public string itemCount;
			public int expAdjustRatio;
			public string propInit;
			public string propAdd;
			public string nameI18N;
			public string des_i18n;
			public string voice;
			public string moneyCount;
			public int initStar;
			public string giftItem;
		/// <summary>
		/// Uses Dictionary.Add, so a second call throws ArgumentException on the first duplicate
		/// key; SerializableTable calls it only while _valuesList is empty.
		/// </summary>
		public static void InitKeyValue()
		{
			_keysList.Add("propAdd","propAdd");
			_keysList.Add("propInit","propInit");
			_keysList.Add("expAdjustRatio","expAdjustRatio");
			_keysList.Add("itemCount","itemCount");
			_keysList.Add("itemId","itemId");
			_keysList.Add("character","character");
			_keysList.Add("bodyId","bodyId");
			_keysList.Add("des_i18n","des_i18n");
			_keysList.Add("name_i18n","nameI18N");
			_keysList.Add("id","id");
			_keysList.Add("voice","voice");
			_keysList.Add("moneyCount","moneyCount");
			_keysList.Add("initStar","initStar");
			_keysList.Add("giftItem","giftItem");
		}

		/// <summary>
		/// Never returns false, because a failed read throws the TableException instead.
		/// </summary>
		public static bool LoadTable(string text)
		{
			if (! TableManager.ReaderPList(text, SerializableTable, null, null)) { throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_BeautyContent Read Error"); }
			return true;
		}
		public static void SerializableTable(string[] valuesList, string relationTable)
		{
			// The check is a lower bound, so a row with more than 14 values passes; a 13-value row
			// without relation text throws.
			if(valuesList.Length < 14)
				{
					if(!string.IsNullOrEmpty(relationTable))
					{
						SetRelationTable(relationTable, ref _relationTable); return;
					}
					throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_BeautyContent Length Error", valuesList.Length, 14);
				}
			if(_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
			}
			else
			{
						Table_BeautyContent instance = new Table_BeautyContent();
				ReadValues(instance, _valuesList, _keysList, valuesList);
				
				
				
				
				
				
				
				
				
				// The instance is registered under the id that ReadValues read from the row.
				TableManager.AddBeauty(instance.id, instance);
			}
		}

	}
	}
