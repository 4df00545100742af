/*
 * Turns the guild skill table text into Table_Gang_Skill rows. LoadTable hands the text to
 * TableManager.ReaderPList, which calls SerializableTable for each row. The first full row is the
 * header and fills the static key and column maps. Each later row becomes a new instance, filled
 * by ReadValues and stored with TableManager.AddGangSkill. Both static maps are shared by every
 * load, so a row is read as the header only while _valuesList is still empty.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 家族技能表：one row per skill level. props is "propertyKey:value"; type is the property
    /// type whose value (in hundredths) the skill adds when props is not used.
    /// </summary>
    public class Table_Gang_Skill : TableContent
    {
        public int group_id;
        public int skillId;
        public int level;
        public int quality;
        public string skill_name_i18n;
        public string skill_des_i18n;
        public string des_i18n;
        public int icon;
        public string props;
        public int type;
        public int value;
        public int upgrade_honor;
        public int gang_lv_limit;

        /// <summary>
        /// Maps each column name to the field it fills; here every name maps to itself.
        /// </summary>
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        /// <summary>
        /// Called once, just before the header is stored; a second call would throw, since
        /// Dictionary.Add rejects a key that is already present.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("group_id", "group_id");
            _keysList.Add("skillId", "skillId");
            _keysList.Add("level", "level");
            _keysList.Add("quality", "quality");
            _keysList.Add("skill_name_i18n", "skill_name_i18n");
            _keysList.Add("skill_des_i18n", "skill_des_i18n");
            _keysList.Add("des_i18n", "des_i18n");
            _keysList.Add("icon", "icon");
            _keysList.Add("props", "props");
            _keysList.Add("type", "type");
            _keysList.Add("value", "value");
            _keysList.Add("upgrade_honor", "upgrade_honor");
            _keysList.Add("gang_lv_limit", "gang_lv_limit");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_Gang_Skill Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Thirteen is the number of fields listed in InitKeyValue; a shorter row is skipped
            // when relationTable has text and otherwise throws.
            if (valuesList.Length < 13)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_Gang_Skill Length Error", valuesList.Length, 13);
            }
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_Gang_Skill table = new Table_Gang_Skill();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddGangSkill(table);
            }
        }
    }
}
