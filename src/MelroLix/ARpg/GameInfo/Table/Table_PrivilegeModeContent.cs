/*
 * Loads the VIP privilege table into Table_PrivilegeModeContent records, each passed to
 * TableManager.AddVipPriviledge with its id. ReaderPList calls SerializableTable for each row. The
 * first full row sets up the key map and _valuesList, later full rows become records, and short
 * rows with relation text are collected into _relationTable.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// VIP特权表
    /// </summary>

    public class Table_PrivilegeModeContent : TableContent
    {
        public int id;
        public int type;
        public int typeData;
        public string desc;
        public string desc_18;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("type", "type");
            // typedata, description and desc__i18n feed typeData, desc and desc_18; id and type
            // match their fields.
            _keysList.Add("typedata", "typeData");
            _keysList.Add("description", "desc");
            _keysList.Add("desc__i18n", "desc_18");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_PrivilegeModeContent Read Error");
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

            // Five values are the minimum, one per key. Fewer values count as relation text only
            // when relationTable is non-empty.
            if (valuesList.Length < 5)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;                                   
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_PrivilegeModeContent Length Error", valuesList.Length, 5);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_PrivilegeModeContent table = new Table_PrivilegeModeContent();
                ReadValues(table, _valuesList, _keysList, valuesList);
                // Unlike most tables here, the record is registered together with its id column.
                TableManager.AddVipPriviledge(table.id, table);
            }
        }
    }
}
