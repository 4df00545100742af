/*
 * Loads a table of map rectangle values and turns each data row into a blockInfo taken from
 * TableManager.getFreeBlockInfo, which is then passed to AddMapRectInfo. The first row of at least
 * two cells sets up the column mapping. Later rows are read by position, not through ReadValues.
 * LoadTable clears every cache after ReaderPList returns, so a later load starts over.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_MapRectInfo : TableContent
    {
        public string pos;
        public int val;
        public static string _relationKeys = null;
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
        public static void InitKeyValue()
        {
            // Clearing first keeps Dictionary.Add from throwing when a later load runs this again.
            _keysList.Clear();

            _keysList.Add("rectVal", "pos");
            _keysList.Add("data", "val");
        }
        
        public static bool LoadTable(string text, Action<object> callback = null)
        {
            if (false == TableManager.ReaderPList(text, SerializableTable, callback))
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_Wingsscroll Read Error");
            _keysList.Clear();
            _valuesList.Clear();
            _relationTable.Clear();
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            if (valuesList.Length < 2)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    // Short rows with relation text are ignored, and nothing is stored in
                    // _relationTable.
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", 
                        "Table_Wingsscroll Length Error", 
                        valuesList.Length,
                        2);
                }
            }
            if(_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                blockInfo data = TableManager.getFreeBlockInfo();
                // Cell 0 becomes pos as text and cell 1 is parsed as an int. These two columns
                // must therefore stay first and in this order, whatever their keys are named.
                data.pos = valuesList[0];
                data.val = TTools.GetIntFromString(valuesList[1]);
                
                TableManager.AddMapRectInfo(data);
            }
            return;
        }
    }
}
