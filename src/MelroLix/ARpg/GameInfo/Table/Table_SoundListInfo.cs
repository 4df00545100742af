/*
 * Loads the sound list. Each data row after the header becomes a Table_SoundListInfo, which
 * TableManager.AddSoundInfoList stores without a key argument. Short relation rows are skipped,
 * and the caller's callback goes straight to ReaderPList.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
	/// <summary>
    /// 声音表
    /// </summary>
	public class Table_SoundListInfo : TableContent
	{
		private static Dictionary<string,string> _keysList = new Dictionary<string, string>();

		/// <summary>
		/// 保留表字段顺序和文件一至
		/// </summary>
		private static Dictionary<int,string> _valuesList = new Dictionary<int, string>();



		public int id;

		public string filename;

		public static string _relationKeys;

		/// <summary>
		/// 加载表数据前，初始化key值，以表的列名为key
		/// </summary>
		public static void InitKeyValue ()
		{
			_keysList.Add ( "id", "id");
			// The table column is named file, but its value is stored in the filename member. The
			// key is the column name and the value is the member.
			_keysList.Add ( "file", "filename");

		}
 
        public static bool LoadTable(string text, Action<object> callback)
		{
			if(!TableManager.ReaderPList(text,SerializableTable,callback))throw TableException.ErrorReader("Load File{0} Fail!!!","Table_SoundListInfo Read Error");
			return true;
		}

		public static void SerializableTable(string[] valuesList,string relationTable)
		{
			// Rows with fewer than two values are skipped if they carry relation text and rejected
			// otherwise.
			if(valuesList.Length < 2)
			{
				if(!string.IsNullOrEmpty(relationTable))
				{
					return;
				}
				throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}","Table_SoundListInfo Length Error",valuesList.Length , 2);
			}
			if (_valuesList.Count == 0)
			{
				InitKeyValue();
				SetValuesList(_valuesList, valuesList);
				return;
			}
			Table_SoundListInfo node = new Table_SoundListInfo();
			ReadValues(node, _valuesList,_keysList, valuesList);
            TableManager.AddSoundInfoList(node);

		}


		private static int GetRealtion(Table_SkillLevelDesct node)
		{
			return node.id;
		}
	}
}
