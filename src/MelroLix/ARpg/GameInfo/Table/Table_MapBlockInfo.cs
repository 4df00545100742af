using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// Reads a map block file ("&lt;mapId&gt;_Block.txt"): rows of a cell "x_y" and its block
    /// value. The cells are stored in TableManager under the key passed with the text.
    /// </summary>
    public class Table_MapBlockInfo : TableContent
    {
        /// <summary>
        /// The header of the file being read; data rows are read by position.
        /// </summary>
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        /// <summary>
        /// parm is the block key (the file path). The reader hands it to every data row, and
        /// callback receives it once all rows are stored.
        /// </summary>
        public static bool LoadTable(string text, Action<object> callback, object parm)
        {
            if (false == TableManager.ReaderPList(text, SerializableTable, callback, parm))
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_MapBlockInfo Read Error");
            // As in Table_MapRectInfo, clearing here makes the next block file start again with
            // its header.
            _valuesList.Clear();
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            if (valuesList.Length < 2)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
                    "Table_MapBlockInfo Length Error",
                    valuesList.Length,
                    2);
            }
            if (_valuesList.Count == 0)
            {
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                // Column 0 is the cell and column 1 its value; relationTable carries the key.
                blockInfo data = TableManager.getFreeBlockInfo();
                data.pos = valuesList[0];
                data.val = TTools.GetIntFromString(valuesList[1]);
                TableManager.AddMapBlockList(data, relationTable);
            }
        }
    }
}
