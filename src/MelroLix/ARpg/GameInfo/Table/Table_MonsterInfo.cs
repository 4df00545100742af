/*
 * Loads the monster table, building a Table_MonsterInfo for each data row and registering it with
 * TableManager.AddMonsterInfo under its id. The first row of at least 14 cells, seen while
 * _valuesList is empty, sets up the column mapping through InitKeyValue and SetValuesList. Later
 * full rows are filled by ReadValues. Short rows with relation text are stored in _relationTable,
 * and the completion callback given to ReaderPList does nothing, so that table is not read back
 * here.
 */
using System;
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_MonsterInfo : TableContent
    {
        public int equip;
        public int head;
        public int body;
        public int bodysize;
        public int id;
        public int firstCamp;
        public int quality;
        public string speek_content;
        public string name;
        public string chenghao;
        public float douttimeofdeath;
        public float weight;
        public float bAttackActionRate;
        public bool cannotselect;
        public int dyingType;


        static Dictionary<string, string> _keysList = new Dictionary<string, string>();//数据键键值对
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();//数据的缓存
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();
        /// <summary>
        /// Several keys differ from their fields: corpse_time fills douttimeofdeath, equip_info
        /// fills equip and be_bumped_to_fly fills dyingType. A second call in the same process
        /// throws, since _keysList is not cleared and Dictionary.Add rejects repeated keys.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("be_attack_action_rate", "bAttackActionRate");
            _keysList.Add("quality", "quality");
            _keysList.Add("corpse_time", "douttimeofdeath");
            _keysList.Add("cannotselect", "cannotselect");
            _keysList.Add("equip_info", "equip");
            _keysList.Add("body_icon", "body");
            _keysList.Add("head_icon", "head");
            _keysList.Add("speek_content", "speek_content");
            _keysList.Add("chenghao", "chenghao");
            _keysList.Add("name", "name");
            _keysList.Add("weight", "weight");
            _keysList.Add("body_size", "bodysize");
            _keysList.Add("first_camp", "firstCamp");
            _keysList.Add("id", "id");
            _keysList.Add("be_bumped_to_fly", "dyingType");
            
        }
        
        public static bool LoadTable(string text)
        {
            // This handler is empty, so load completion triggers nothing further here.
            Action<object> relLoadOver = delegate(object obj) { 
            };
            
            if (false == TableManager.ReaderPList(text, 
                SerializableTable, relLoadOver))

                throw TableException.ErrorReader("Load File{0} Fail!!!",
                    "Table_MonsterInfo Read Error");


            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row of fewer than 14 cells is a relation row when relationTable is non-empty, and
            // an error otherwise.
            if (valuesList.Length < 14)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", 
                        "Table_MonsterInfo Length Error", 
                        valuesList.Length,
                        14);
                }
            }
            if(_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_MonsterInfo();
                ReadValues(val, _valuesList, _keysList, valuesList);

                // Later rows with the same id go to AddMonsterInfo with the same key.
                TableManager.AddMonsterInfo(val.id, val);
            }
            return;
        }
    }
}
