/*
 * Loads reward-activity item rows into Talbe_RewardActivityItems objects and hands each to
 * TableManager.AddTable_RewardActivityItems. TableManager.ReaderPList calls SerializableTable for
 * every row. The first row with at least 70 values is kept as the header and triggers
 * InitKeyValue, and each later one is filled by ReadValues through that header and the _keysList
 * column-to-field map. Shorter rows are dropped if they carry a relation string and abort loading
 * otherwise. The class only holds the loaded values and offers no lookups.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;


/// <summary>
/// One activity item row. The fields hold the row's values as ReadValues writes them, with no
/// derived data added afterward.
/// </summary>
public class Talbe_RewardActivityItems : TableContent
{
    public int actItemId;
    public int actId;
    public int actItemType;
    public int actItemOrder;
    public string actItemDescr;
    public string actItemDescrI18n;
    public int awardDaily;
    public int awardMaxNum;
    /// <summary>
    /// Several requirement and reward columns, such as needItems and awardItems1 to awardItems4,
    /// are stored as raw strings and are not parsed in this class.
    /// </summary>
    public string needItems;
    public int isNotBind;
    public int needGoldNum;
    public int needCopperNum;
    public int needDouqi;
    public int needDailyRechargeNum;
    public int needRechargeNum;
    public int needRechargeDay;
    public int needRoleLevel;
    public int needVipLevel;
    public int needJingkaLevel;
    public int needAchiId;
    public int needMountLevel;
    public int needWingsLevel;
    public int needConsumeItem;
    public int awardType;
    public string awardItems1;
    public string awardItems2;
    public string awardItems3;
    public string awardItems4;
    public int awardBindState;
    public int awardTimeout;
    public string buttonStr;
    public int buttonOp;
    public int levelLimit;
    public string actCoord;
    public int actForever;
    public int actBindAccount;
    public int needAllPow;
    public int needGangJifen;
    public int needNajieId;
    public int needZuoqiPow;
    public int needYihuoPow;
    public int needDouhunPow;
    public int needDouyiPow;
    public int needDailyJifen;
    public int needTotalJifen;
    public int duihuanJifen;
    public string needRank;
    public string duihuanPow;
    public string actJifenId;
    public string regPfLimit;
    public string needKillMonster;
    public string sevenLimit;
    public string needGangPow;
    public string needDailyRoleLevel;
    public string needTotalRoleLevel;
    public string needDailyAllPower;
    public string needTotalAllPower;
    public string needDailyDouhunPow;
    public string needTotalDouhunPower;
    public string needDailyFirePow;
    public string needTotalFirePow;
    public string needDailyZuoqiPow;
    public string needTotalZuoqiPow;
    public string needDailyDouyiPow;
    public string needTotalDouyiPow;
    public string profitActItemId;
    public string needDailyConsumeGold;
    public int needConsumeGoldNum;
    public int needConsumeGoldDay;
    public int needJiebiaoCount;
    
    /// <summary>
    /// Column-name to field-name map shared by all rows, filled by InitKeyValue.
    /// </summary>
    static Dictionary<string, string> _keysList = new Dictionary<string, string>();

    /// <summary>
    /// Header captured from the first full-length row. While it is empty, the next full-length row
    /// is treated as the header.
    /// </summary>
    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

    public static string _relationKeys = null;
    public Talbe_RewardActivityItems()
    {

    }
    /// <summary>
    /// Left side is the header column name and right side the field ReadValues fills.
    /// Dictionary.Add throws on a repeated key, so this may run only once; SerializableTable calls
    /// it only while _valuesList is empty.
    /// </summary>
    public static void InitKeyValue()
    {
        _keysList.Add("actItemId", "actItemId");
        _keysList.Add("actId", "actId");
        _keysList.Add("actItemType", "actItemType");
        _keysList.Add("actItemOrder", "actItemOrder");
        _keysList.Add("actItemDescr", "actItemDescr");
        _keysList.Add("actItemDescrI18n	", "actItemDescrI18n");
        _keysList.Add("awardDaily", "awardDaily");
        _keysList.Add("awardMaxNum", "awardMaxNum");
        _keysList.Add("needItems", "needItems");
        _keysList.Add("isNotBind", "isNotBind");
        _keysList.Add("needGoldNum", "needGoldNum");
        _keysList.Add("needCopperNum", "needCopperNum");
        _keysList.Add("needDouqi", "needDouqi");
        _keysList.Add("needDailyRechargeNum", "needDailyRechargeNum");
        _keysList.Add("needRechargeNum", "needRechargeNum");
        _keysList.Add("needRechargeDay", "needRechargeDay");
        _keysList.Add("needRoleLevel", "needRoleLevel");
        _keysList.Add("needVipLevel", "needVipLevel");
        _keysList.Add("needJingkaLevel", "needJingkaLevel");
        _keysList.Add("needAchiId", "needAchiId");
        _keysList.Add("needMountLevel", "needMountLevel");
        _keysList.Add("needWingsLevel", "needWingsLevel");
        _keysList.Add("needConsumeItem", "needConsumeItem");
        _keysList.Add("awardType", "awardType");
        _keysList.Add("awardItems1", "awardItems1");
        _keysList.Add("awardItems2", "awardItems2");
        _keysList.Add("awardItems3", "awardItems3");
        _keysList.Add("awardItems4", "awardItems4");
        _keysList.Add("awardBindState", "awardBindState");
        _keysList.Add("awardTimeout", "awardTimeout");
        _keysList.Add("buttonStr", "buttonStr");
        _keysList.Add("buttonOp", "buttonOp");
        _keysList.Add("levelLimit", "levelLimit");
        _keysList.Add("actCoord", "actCoord");
        _keysList.Add("actForever", "actForever");
        _keysList.Add("actBindAccount", "actBindAccount");
        _keysList.Add("needAllPow", "needAllPow");
        _keysList.Add("needGangJifen", "needGangJifen");
        _keysList.Add("needNajieId", "needNajieId");
        _keysList.Add("needZuoqiPow", "needZuoqiPow");
        _keysList.Add("needYihuoPow", "needYihuoPow");
        _keysList.Add("needDouhunPow", "needDouhunPow");
        _keysList.Add("needDouyiPow", "needDouyiPow");
        _keysList.Add("needDailyJifen", "needDailyJifen");
        _keysList.Add("needTotalJifen", "needTotalJifen");
        _keysList.Add("duihuanJifen", "duihuanJifen");
        _keysList.Add("needRank", "needRank");
        _keysList.Add("duihuanPow", "duihuanPow");
        _keysList.Add("actJifenId", "actJifenId");
        _keysList.Add("regPfLimit", "regPfLimit");
        _keysList.Add("needKillMonster", "needKillMonster");
        _keysList.Add("sevenLimit", "sevenLimit");
        _keysList.Add("needGangPow", "needGangPow");
        _keysList.Add("needDailyRoleLevel", "needDailyRoleLevel");
        _keysList.Add("needTotalRoleLevel", "needTotalRoleLevel");
        _keysList.Add("needDailyAllPower", "needDailyAllPower");
        _keysList.Add("needTotalAllPower", "needTotalAllPower");
        _keysList.Add("needDailyDouhunPow", "needDailyDouhunPow");
        _keysList.Add("needTotalDouhunPower", "needTotalDouhunPower");
        _keysList.Add("needDailyFirePow", "needDailyFirePow");
        _keysList.Add("needTotalFirePow", "needTotalFirePow");
        _keysList.Add("needDailyZuoqiPow", "needDailyZuoqiPow");
        _keysList.Add("needTotalZuoqiPow", "needTotalZuoqiPow");
        _keysList.Add("needDailyDouyiPow", "needDailyDouyiPow");
        _keysList.Add("needTotalDouyiPow", "needTotalDouyiPow");
        _keysList.Add("profitActItemId", "profitActItemId");
        _keysList.Add("needDailyConsumeGold", "needDailyConsumeGold");
        _keysList.Add("needConsumeGoldNum", "needConsumeGoldNum");
        _keysList.Add("needConsumeGoldDay", "needConsumeGoldDay");
        _keysList.Add("needJiebiaoCount", "needJiebiaoCount");
    }

    /// <summary>
    /// callBack goes to ReaderPList unchanged. A false result becomes a TableException, so true is
    /// the only return value.
    /// </summary>
    public static bool LoadTable(string text, Action<object> callBack)
    {
        if (!TableManager.ReaderPList(text, new SerializableTable(SerializableTable), callBack))
            throw TableException.ErrorReader("Load File{0} Fail!!!", "Talbe_RewardActivityItems Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Relation rows are dropped rather than stored, because this class keeps no relation
        // table. Any other row under 70 values throws.
        if (valuesList.Length < 70)
        {
            if (!string.IsNullOrEmpty(relationTable))
                return;
            // Format arguments are the table label, the row's value count and the required 70.
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
                "Talbe_RewardActivityItems Length Error", valuesList.Length, 70);
        }

        // The header branch builds the key map before storing the header, so _keysList is ready by
        // the first data row.
        if (_valuesList.Count == 0)
        {
            InitKeyValue();

            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            // Each data row gets a new object, so rows share nothing beyond the static maps.
            Talbe_RewardActivityItems node = new Talbe_RewardActivityItems();

            ReadValues(node, _valuesList, _keysList, valuesList);
            // Added without a key argument, unlike the skill tables, which pass an id or level.
            TableManager.AddTable_RewardActivityItems(node);
        }
    }

}
