/*
 * Loads consumption entries for instance groups: SerializableTable maps each data row onto the
 * four fields through the column map and registers it with TableManager under gid. The row that
 * arrives while _valuesList is empty sets up the column map instead of producing a record. A row
 * with fewer than four columns must carry relation text, or loading throws.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.GameInfo.Table
{
public class Table_InstGroupConsumeunits:TableContent
{
	public int gid;
	public int itemId;
	public int count;
	public int entryTimes;
	public static string _relationKeys;
	/// <summary>
	/// 初始化key以及value的对应关系
	/// </summary>
	private static Dictionary<string,string> _keysList = new Dictionary<string, string>();
	private static Dictionary<int,string> _valuesList = new Dictionary<int, string>();
	private static Dictionary<string, string> _relationTable=new Dictionary<string, string>();
	public static void InitKeyValue()
	{
		_keysList.Add("gid","gid");
		// Column names differ from field names here: extraTime fills entryTimes, consumeItemId
		// fills itemId and consumeCount fills count.
		_keysList.Add("extraTime","entryTimes");
		_keysList.Add("consumeItemId","itemId");
		_keysList.Add("consumeCount","count");
	}
	public static bool LoadTable(string text,Action<object> callBack)
	{
		if(!TableManager.ReaderPList(text, SerializableTable,callBack))
			throw TableException.ErrorReader("Load File{0} Fail!!!",new object[] { "Table_InstGroupConsumeunits Read Error"});
		else
			return true;

    
    }
	public static void SerializableTable(string[] valuesList,string relationTable)
	{
		if(valuesList.Length <4)
		{
			if(!string.IsNullOrEmpty(relationTable))
			{
				SetRelationTable(relationTable, ref _relationTable);
				return;
			}
			throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",new object[] {"Table_InstGroupConsumeunits Length Error",valuesList.Length,4});
		}
		if(_valuesList.Count == 0)
		{
		    //初始化keys和values的对应表--检查对应字段解析是否有错
			InitKeyValue();
			SetValuesList(_valuesList,valuesList);
			return;
		}
		Table_InstGroupConsumeunits data=new Table_InstGroupConsumeunits();
		ReadValues(data,_valuesList,_keysList,valuesList);
		TableManager.AddInstGroupConsumeunitsContent(data.gid,data );
	}
}
}
