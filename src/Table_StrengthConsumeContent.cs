/*
 * Loads the equipment strengthening cost table, creating one Table_StrengthConsumeContent per data
 * row and handing it to TableManager.AddStrengthConsumeContentToDic. TableManager.ReaderPList
 * passes each row to SerializableTable. The first row with at least five values sets the column
 * order, and later rows are read through it. Shorter rows with relation text are stored in
 * _relationTable.
 */
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;
public class Table_StrengthConsumeContent : TableContent
{
    /// <summary>
    /// Maps column names to the member each one fills. InitKeyValue adds them once, since
    /// Dictionary.Add throws on a repeated key.
    /// </summary>
    private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

    /// <summary>
    /// 保留表字段顺序和文件一至
    /// </summary>
    private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

    private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();



    ///<summary>
    ///强化等级
    ///</summary>
    public int strengthLevel;

    ///<summary>
    ///强化所需材料数量
    ///</summary>
    public int needMaterialNum;

    ///<summary>
    ///强化成功概率
    ///</summary>
    public int successRate;

    ///<summary>
    ///强化所需特殊材料
    ///</summary>
    public int needSoulMaterialNum;

    ///<summary>
    ///每级别消耗还有的基数
    ///</summary>
    public int consumeCopperRadix;
    
    /// <summary>
    /// 加载表数据前，初始化key值，以表的列名为key
    /// </summary>
    public static void InitKeyValue()
    {   
        _keysList.Add("strengthLevel", "strengthLevel");
        _keysList.Add("needMaterialNum", "needMaterialNum");
        _keysList.Add("successRate", "successRate");
        _keysList.Add("needSoulMaterialNum", "needSoulMaterialNum");
        _keysList.Add("consumeCopperRadix", "consumeCopperRadix");

    }

    public static bool LoadTable(string text)
    {
        if (!TableManager.ReaderPList(text, SerializableTable)) throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_StrengthConsumeContent Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Five columns are expected. A short row without relation text throws, reporting sizes
        // such as 3 against 5.
        if (valuesList.Length < 5)
        {
            if (!string.IsNullOrEmpty(relationTable))
            {
                TableContent.SetRelationTable(relationTable, ref  _relationTable);
                return;
            }
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_StrengthConsumeContent Length Error", valuesList.Length, 5);
        }
        // Header row: builds the key map and column order, then stops without creating a record.
        if (_valuesList.Count == 0)
        {
            InitKeyValue();
            SetValuesList(_valuesList, valuesList);
            return;
        }
        Table_StrengthConsumeContent node = new Table_StrengthConsumeContent();
        ReadValues(node, _valuesList, _keysList, valuesList);
        // Added without an explicit key; TableManager decides how entries are indexed.
        TableManager.AddStrengthConsumeContentToDic(node);

    }
}
