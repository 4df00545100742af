/*
 * Loads tip messages. LoadTable passes the text and SerializableTable to TableManager.ReaderPList
 * and throws a TableException if the reader fails. Value lists shorter than three are stored as
 * relation text through SetRelationTable when they carry some, and raise a TableException
 * otherwise. A full list that arrives while _valuesList is empty goes to SetValuesList, and each
 * later one becomes a Table_TipMsgContent given to TableManager.AddTipMsgContentToDic.
 */
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;

public class Table_TipMsgContent : TableContent
{
    public string valueI18N;
    public string value;
    public int id;
    public string msgPos;

    private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
    private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
    private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

	/// <summary>
	/// The position column fills msgPos; valueI18N has no entry in this map.
	/// </summary>
	public static void InitKeyValue()
	{
        _keysList.Add("id", "id");
        _keysList.Add("value", "value");
        _keysList.Add("position", "msgPos");
	}
	
	public static bool LoadTable(string text)
    {
		if (!TableManager.ReaderPList(text, SerializableTable))
		{
			throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_TipMsgContent Read Error");
		}
		return true;
    }

	public static void SerializableTable(string[] valuesList,string relationTable)
	{
		if (valuesList.Length < 3)
		{
            if (!string.IsNullOrEmpty(relationTable))
            {
                SetRelationTable(relationTable, ref _relationTable);
            }
            else
            {
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_TipMsgContent Length Error", valuesList.Length, 2);
            }

		}
		else
		{
		    if (_valuesList.Count == 0)
		    {
		        InitKeyValue();
                SetValuesList(_valuesList, valuesList);
		    }
		    else
		    {
		        Table_TipMsgContent _tipMsgContent = new Table_TipMsgContent();
                ReadValues(_tipMsgContent, _valuesList, _keysList, valuesList);
                TableManager.AddTipMsgContentToDic(_tipMsgContent);

		    }
		}
	}
	
}
