/*
 * Loads the reward activity table into Table_RewardActivity records registered via
 * TableManager.AddTable_RewardActivity. ReaderPList calls SerializableTable per row. The first
 * full row only sets up _keysList and _valuesList, later full rows become records, and short rows
 * carrying relation text are gathered into _relationTable. When ReaderPList invokes the loadOver
 * callback, that gathered relation data is passed to TableContent.ReadRealtionTable with an empty
 * completion action.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;

[Serializable]
public class Table_RewardActivity : TableContent
{
    public int id;
    public string actName;
    public string actNameI18n;
    public string actDescr;
    public string actDescrI18n;
    public string actServerRange;
    public string actStartTime;
    public string actEndTime;
    public string actTimeDescr;
    public int actOrder;
    public int actState;
    public string actTip;
    public string actTipI18n;
    public string bgpictureId;
    public string buttonPictureId;
    public string markName;
    /// <summary>
    /// actType and ItemList have no key in _keysList, so this parse leaves them at 0 and an empty
    /// list.
    /// </summary>
    public int actType;
    public List<int> ItemList = new List<int>();


    static Dictionary<string, string> _keysList = new Dictionary<string, string>();
    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
    static Dictionary<string, string> _relationTable = new Dictionary<string, string>();


    public static void InitKeyValue()
    {
        _keysList.Add("id", "id");
        _keysList.Add("actName", "actName");
        _keysList.Add("actNameI18n", "actNameI18n");
        _keysList.Add("actDescr", "actDescr");
        _keysList.Add("actDescrI18n", "actDescrI18n");
        _keysList.Add("actServerRange", "actServerRange");
        _keysList.Add("actStartTime", "actStartTime");
        _keysList.Add("actEndTime", "actEndTime");
        _keysList.Add("actTimeDescr", "actTimeDescr");
        _keysList.Add("actOrder", "actOrder");
        _keysList.Add("actState", "actState");
        _keysList.Add("actTip", "actTip");
        _keysList.Add("actTipI18n", "actTipI18n");
        _keysList.Add("bgpictureId", "bgpictureId");
        _keysList.Add("buttonPictureId", "buttonPictureId");
        _keysList.Add("markName", "markName");
    }
    public static bool LoadTable(string text)
    {
        // relLoadOver does nothing; it only serves as the completion action ReadRealtionTable
        // receives.
        Action<object> relLoadOver = (obj) =>
        {
        };
        
        // Reads the static _relationTable, so it sees whatever SerializableTable stored there
        // before the callback runs.
        Action<object> loadOver = (obj) => { TableContent.ReadRealtionTable(_relationTable, relLoadOver); };

        if (TableManager.ReaderPList(text, SerializableTable, loadOver) == false)
        {
            throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_RewardActivity Read Error");
        }

        return true;

    }



    /// <summary>
    /// 解析方法
    /// </summary>
    /// <param name="valuesList"></param>
    /// <param name="relationTable"></param>
    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // 16 values are required, one per key. A shorter row is relation text when relationTable
        // is non-empty and an error otherwise.
        if (valuesList.Length < 16)
        {
            if (!string.IsNullOrEmpty(relationTable))
            {
                SetRelationTable(relationTable, ref _relationTable);
                return;
            }
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_RewardActivity Error", valuesList.Length, 16);
        }
        // The first full row fills _valuesList and yields no record.
        if (_valuesList.Count == 0)
        {
            InitKeyValue();
            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            Table_RewardActivity table = new Table_RewardActivity();
            ReadValues(table, _valuesList, _keysList, valuesList);
            TableManager.AddTable_RewardActivity(table);
        }

    }
}
