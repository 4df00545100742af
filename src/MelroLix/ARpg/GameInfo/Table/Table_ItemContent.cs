/*
 * Holds the item model table and the few lookups the UI needs from a row. LoadTable feeds the text
 * to TableManager.ReaderPList, which calls SerializableTable for each row. The first row with at
 * least two columns fills the static header map; each later row is read by ReadValues into a new
 * Table_ItemContent and stored with TableManager.AddItemContent. The instance methods then derive
 * display values from grade and occupation_id, and the two properties expose the raw gem columns
 * as InsetType.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// 物品表：one row per item model. kind is the item type (ItemType), grade the quality
    /// (EQUIP_QUALITY), grade_limit the level needed and position the equipment slot. The gem
    /// columns (inset*, smelt*, upgrade*) apply to magic cores only.
    /// </summary>
    public class Table_ItemContent : TableContent
    {
        public int id;
        public string name;
        public int kind;
        public int grade;
        public int grade_limit;
        public int position;
        public int occupation_id;           //0 为所有职业
        public int icon_id;
        public int big_icon_id;
        public int avatar_id;
        public int buyPrice;
        public int salePrice;
        public int is_sale;
        public string description;
        public string shopDes;
        public string rp_description;
        public bool use_suggest;
        public bool canBatch;
        public int addLimit;                //叠加上限
        public int coolingTime;             //ms
        public int drop_effect_id;
        public string dropSoundId;
        public string collectSoundId;
        public string useSoundId;
        public int modelCombatPower;
        public int propNum;                 //可鉴定属性数量
        public float strengthen_copper_radix;
        public int maxGemHole;
        public int initGemHole;
        public int nextGemId;               //升级后的魔核，0 为不可升级
        public int insetLevel;
        public int _insetType;
        public int _magicType;
        public int smeltCopper;
        public int smeltCrystal;
        public int smeltMagic;
        public int upgradeCopper;
        public int upgradeCrystal;
        public int upgradeMagic;
        public int exciseCopper;

        /// <summary>
        /// Column name to field name. Most names map to themselves; insetType and magicType fill
        /// the underscored fields, because the public names belong to the properties below.
        /// </summary>
        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        /// <summary>
        /// The header row as stored by SetValuesList; while it is empty, the next full row is taken
        /// as the header, not as an item.
        /// </summary>
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        /// <summary>
        /// 魔核的镶嵌类型
        /// </summary>
        public InsetType insetType
        {
            // Plain cast with no range check: a table value with no matching InsetType member
            // passes through unchanged.
            get { return (InsetType)_insetType; }
        }

        /// <summary>
        /// 魔核升级消耗的魔能类型
        /// </summary>
        public InsetType magicType
        {
            get { return (InsetType)_magicType; }
        }

        /// <summary>
        /// The quality frame icon, 4200 + grade. White items (grade 0) have no frame and give 0,
        /// unless showWhite asks for the white frame too.
        /// </summary>
        public int GetEquipQualityIconId(bool showWhite = false)
        {
            // Worked values: grade 3 gives 4203; grade 0 gives 0, or 4200 when showWhite is true.
            // A negative grade with showWhite also falls through, so -1 gives 4199.
            if (grade <= 0 && !showWhite)
            {
                return 0;
            }
            return 4200 + grade;
        }

        /// <summary>
        /// The colour tag of the item name by quality, e.g. "[ac59ff]" for purple.
        /// </summary>
        public string GetItemColorBBCode()
        {
            // Only the five listed qualities have their own colour; white and any grade outside
            // those cases get ColorManager.c_white.
            switch ((EQUIP_QUALITY)grade)
            {
                case EQUIP_QUALITY.GREEN_QUALITY:
                    return ColorManager.c_green;
                case EQUIP_QUALITY.BLUE_QUALITY:
                    return ColorManager.c_blue;
                case EQUIP_QUALITY.PURPLE_QUALITY:
                    return ColorManager.c_purple;
                case EQUIP_QUALITY.ORANGE_QUALITY:
                    return ColorManager.c_orange;
                case EQUIP_QUALITY.RED_QUALITY:
                    return ColorManager.c_red;
                default:
                    return ColorManager.c_white;
            }
        }

        /// <summary>
        /// Returns the propNum column as read, with no adjustment.
        /// </summary>
        public int GetPropNum()
        {
            return propNum;
        }

        /// <summary>
        /// True when the item is for every occupation (0) or for the hero's. itemType is the bag
        /// item's type, which does not change the rule.
        /// </summary>
        public bool IsBelongToMyOccupation(int itemType)
        {
            // The hero's occupation is read from PlayerGameInfo on every call, so the answer
            // follows the player data loaded at that moment.
            return occupation_id == 0 || occupation_id == PlayerGameInfo.GetInst().Data.Occupation;
        }

        public static void InitKeyValue()
        {
            _keysList.Add("id", "id");
            _keysList.Add("name", "name");
            _keysList.Add("kind", "kind");
            _keysList.Add("grade", "grade");
            _keysList.Add("grade_limit", "grade_limit");
            _keysList.Add("position", "position");
            _keysList.Add("occupation_id", "occupation_id");
            _keysList.Add("icon_id", "icon_id");
            _keysList.Add("big_icon_id", "big_icon_id");
            _keysList.Add("avatar_id", "avatar_id");
            _keysList.Add("buyPrice", "buyPrice");
            _keysList.Add("salePrice", "salePrice");
            _keysList.Add("is_sale", "is_sale");
            _keysList.Add("description", "description");
            _keysList.Add("shopDes", "shopDes");
            _keysList.Add("rp_description", "rp_description");
            _keysList.Add("use_suggest", "use_suggest");
            _keysList.Add("canBatch", "canBatch");
            _keysList.Add("addLimit", "addLimit");
            _keysList.Add("coolingTime", "coolingTime");
            _keysList.Add("drop_effect_id", "drop_effect_id");
            _keysList.Add("dropSoundId", "dropSoundId");
            _keysList.Add("collectSoundId", "collectSoundId");
            _keysList.Add("useSoundId", "useSoundId");
            _keysList.Add("modelCombatPower", "modelCombatPower");
            _keysList.Add("propNum", "propNum");
            _keysList.Add("strengthen_copper_radix", "strengthen_copper_radix");
            _keysList.Add("maxGemHole", "maxGemHole");
            _keysList.Add("initGemHole", "initGemHole");
            _keysList.Add("nextGemId", "nextGemId");
            _keysList.Add("insetLevel", "insetLevel");
            // Table column insetType lands in _insetType; the insetType property gives the typed
            // value.
            _keysList.Add("insetType", "_insetType");
            _keysList.Add("magicType", "_magicType");
            _keysList.Add("smeltCopper", "smeltCopper");
            _keysList.Add("smeltCrystal", "smeltCrystal");
            _keysList.Add("smeltMagic", "smeltMagic");
            _keysList.Add("upgradeCopper", "upgradeCopper");
            _keysList.Add("upgradeCrystal", "upgradeCrystal");
            _keysList.Add("upgradeMagic", "upgradeMagic");
            _keysList.Add("exciseCopper", "exciseCopper");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_ItemContent Read Error");
            }
            return true;
        }

        /// <summary>
        /// 解析方法. Only id and name are required; other columns may be left out of the file.
        /// </summary>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Below two columns, a row with relation text is skipped and any other row throws; the
            // low threshold lets a row with far fewer than the forty mapped columns still make an
            // item.
            if (valuesList.Length < 2)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_ItemContent Length Error", valuesList.Length, 2);
            }
            if (_valuesList.Count == 0)
            {
                // InitKeyValue runs only here, right before the header is stored, so it runs once
                // as long as _valuesList stays filled; a second call would throw on the duplicate
                // keys.
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_ItemContent table = new Table_ItemContent();
                ReadValues(table, _valuesList, _keysList, valuesList);
                // Each item row is created fresh and handed to TableManager; this class keeps no
                // reference to it.
                TableManager.AddItemContent(table);
            }
        }
    }
}
