/*
 * Loads the equipment strengthening property table. Each data row becomes a
 * Table_StrengthPropertyContent giving a property type and value for an outfit position and
 * strength level, passed to TableManager.AddStrengthPropertyContentToDic. Rows flow from
 * TableManager.ReaderPList into SerializableTable, which takes the header first and then the data
 * rows. Short rows with relation text go into _relationTable.
 */
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
public class Table_StrengthPropertyContent : TableContent
{
    private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

    /// <summary>
    /// 保留表字段顺序和文件一至
    /// </summary>
    private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

    private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();



    ///<summary>
    ///装备位置(0武器位1头盔位2护甲位3手镯4戒指1戒指2)
    ///</summary>
    public int outfitPosition;

    ///<summary>
    ///强化等级
    ///</summary>
    public int strengthLevel;

    ///<summary>
    ///属性类型
    ///</summary>
    public int propertyType;

    ///<summary>
    ///属性值
    ///</summary>
    public int propertyValue;
    
    /// <summary>
    /// 加载表数据前，初始化key值，以表的列名为key
    /// </summary>
    public static void InitKeyValue()
    {   
        // Keys are the four column names and values are the members they fill, identical here.
        _keysList.Add("outfitPosition", "outfitPosition");
        _keysList.Add("strengthLevel", "strengthLevel");
        _keysList.Add("propertyType", "propertyType");
        _keysList.Add("propertyValue", "propertyValue");

    }

    public static bool LoadTable(string text)
    {
        if (!TableManager.ReaderPList(text, SerializableTable)) throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_StrengthPropertyContent Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Fewer than four values: relation rows are stored, and anything else aborts loading with
        // a TableException.
        if (valuesList.Length < 4)
        {
            if (!string.IsNullOrEmpty(relationTable))
            {
                TableContent.SetRelationTable(relationTable, ref  _relationTable);
                return;
            }
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_StrengthPropertyContent Length Error", valuesList.Length, 4);
        }
        // The first full row is the header; it fixes the column order and creates no record.
        if (_valuesList.Count == 0)
        {
            InitKeyValue();
            SetValuesList(_valuesList, valuesList);
            return;
        }
        Table_StrengthPropertyContent node = new Table_StrengthPropertyContent();
        ReadValues(node, _valuesList, _keysList, valuesList);
        // The record is handed over without a key; TableManager does the indexing.
        TableManager.AddStrengthPropertyContentToDic(node);

    }
}
