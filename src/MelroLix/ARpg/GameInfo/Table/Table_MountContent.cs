/*
 * Loads the mount table, building a Table_MountContent per data row and handing it to
 * TableManager.AddMountContent. The first row of at least 39 cells, seen while _valuesList is
 * empty, sets up the column mapping via InitKeyValue and SetValuesList. Each later full row is
 * filled by ReadValues through that mapping. This class keeps no relation cache, so short rows
 * that carry relation text are dropped. LoadTable passes no completion callback, and a failed read
 * surfaces as a TableException rather than a false return.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    [Serializable]
    public class Table_MountContent : TableContent
    {

        public float youxia_size;
        public float doushi_size;
        public float yuansu_size;
        public float liesha_size;
        public int tempId;
        public int modelId;
        public int iconId;
        public string name;
        public int ishuanhua;
        public float modelSize;
        public int increaseMP;
        public int increaseHP;
        public int increaseAttack;
        public int increaseDefence;
        public int increaseMoveSpeed;
        public int cultureAttack;
        public int cultureDefence;
        public int cultureHP;
        public int cultureMP;
        public int cultureUseItemId;
        public int cultureUseItemSize;
        public int attackCultureSize;
        public int defenceCultureSize;
        public int hpCultureSize;
        public int mpCultureSize;
        public int advancedUseItemId;
        public int advancedUseItemSize;
        public int blessingValue;
        public int advSuccessTempId;
        /// <summary>
        /// Kept as text from open_skill_position; this class does no parsing of it.
        /// </summary>
        public string openSkillPosition;
        public int addSpDefence;
        public int addSpAttack;
        public int changeTime;
        public int spAddSpeed;
        public int addSp;
        public int roleGradeLimit;
        public int grade;
        public int quality;
        /// <summary>
        /// Filled from the prop_per_point key as text; it is not parsed to a number here.
        /// </summary>
        public string propperUint;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        /// <summary>
        /// Maps 39 table keys to fields, and most names differ. For example, bodyId fills modelId,
        /// the foster_*_advance keys fill the culture* stat fields, and upgrade_inevitable_success
        /// fills blessingValue. _keysList is never cleared here, so a second call throws on the
        /// first repeated key.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("youxia_size", "youxia_size");
            _keysList.Add("doushi_size", "doushi_size");
            _keysList.Add("yuansu_size", "yuansu_size");
            _keysList.Add("liesha_size", "liesha_size");
            _keysList.Add("id", "tempId");
            _keysList.Add("bodyId", "modelId");
            _keysList.Add("headIcoId", "iconId");
            _keysList.Add("name", "name");
            _keysList.Add("isHuanHuaMount", "ishuanhua");
            _keysList.Add("body_size", "modelSize");
            _keysList.Add("add_mp", "increaseMP");
            _keysList.Add("add_hp", "increaseHP");
            _keysList.Add("add_defence", "increaseDefence");
            _keysList.Add("add_attack", "increaseAttack");
            _keysList.Add("addMoveSpeed", "increaseMoveSpeed");
            _keysList.Add("foster_mp_advance", "cultureMP");
            _keysList.Add("foster_hp_advance", "cultureHP");
            _keysList.Add("foster_attack_advance", "cultureAttack");
            _keysList.Add("foster_defence_advance", "cultureDefence");
            _keysList.Add("foster_consume", "cultureUseItemId");
            _keysList.Add("foster_consume_count", "cultureUseItemSize");
            _keysList.Add("foster_attack_count", "attackCultureSize");
            _keysList.Add("foster_defence_count", "defenceCultureSize");
            _keysList.Add("foster_hp_count", "hpCultureSize");
            _keysList.Add("foster_mp_count", "mpCultureSize");
            _keysList.Add("upgrade_consume", "advancedUseItemId");
            _keysList.Add("upgrade_consume_count", "advancedUseItemSize");
            _keysList.Add("upgrade_inevitable_success", "blessingValue");
            _keysList.Add("upgrade_id", "advSuccessTempId");
            _keysList.Add("open_skill_position", "openSkillPosition");
            _keysList.Add("add_sp_defence", "addSpDefence");
            _keysList.Add("add_sp_attack", "addSpAttack");
            _keysList.Add("change_time", "changeTime");
            _keysList.Add("sp_add_speed", "spAddSpeed");
            _keysList.Add("add_sp", "addSp");
            _keysList.Add("roleGradeLimit", "roleGradeLimit");
            _keysList.Add("grade", "grade");
            _keysList.Add("quality", "quality");
            _keysList.Add("prop_per_point", "propperUint");


        }
        public static bool LoadTable(string text)
        {
            if (false == TableManager.ReaderPList(text, SerializableTable))
                throw TableException.ErrorReader("Load File{0} Fail!!!", "MountContent Read Error");

            return true;
        }
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row needs at least 39 cells, matching the 39 keys, to be read as data.
            if (valuesList.Length < 39)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    // This class has no _relationTable, so relation rows are simply skipped.
                    return;
                }
                else
                {
                    throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
                        "ItemContent Length Error",
                        valuesList.Length,
                        39);
                }
            }
            // The mapping row is taken only while _valuesList is empty. This class never clears
            // it, so a second load reads its first full row as data.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                var val = new Table_MountContent();
                ReadValues(val, _valuesList, _keysList, valuesList);
                // No key is passed; the whole object goes to AddMountContent.
                TableManager.AddMountContent(val);

            }
            return;
        }
    }
}
