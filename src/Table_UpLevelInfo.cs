/*
 * Loads level and exp pairs, with exp held as a long. LoadTable passes the text and
 * SerializableTable to TableManager.ReaderPList and throws a TableException if the reader fails.
 * Short value lists go to SetRelationTable when they carry relation text and raise a
 * TableException when they do not. A full list that arrives while _valuesList is empty goes to
 * SetValuesList, and each later one becomes a Table_UpLevelInfo passed to
 * TableManager.AddUpLevelInfoToDic.
 */
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;

public class Table_UpLevelInfo : TableContent
{
    public int level;
    public long exp;


    private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

    private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
    private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

    /// <summary>
    /// Dictionary.Add throws on duplicate keys, so this must run only once; it is called only while
    /// _valuesList is empty.
    /// </summary>
    public static void InitKeyValue()
    {
        _keysList.Add("level", "level");
        _keysList.Add("exp", "exp");
    }

    public static bool LoadTable(string text)
    {
        if (!TableManager.ReaderPList(text, SerializableTable))
        {
            throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_UpLevelInfo Read Error");
        }
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        if (valuesList.Length < 2)
        {
            if (!string.IsNullOrEmpty(relationTable))
            {
                SetRelationTable(relationTable, ref _relationTable);
            }
            else
            {
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_UpLevelInfo Length Error", valuesList.Length, 2);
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
                Table_UpLevelInfo _uplevelinfo = new Table_UpLevelInfo();
                ReadValues(_uplevelinfo, _valuesList, _keysList, valuesList);
                TableManager.AddUpLevelInfoToDic(_uplevelinfo);

            }
        }
    }

}
