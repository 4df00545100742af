/*
 * Holds instance definitions and two child tables, stage rows and progress rows. Each class turns
 * rows into records through SerializableTable, using its own static column map and the
 * empty-_valuesList check to tell the column row from data. Records go to TableManager: instances
 * by id, and stage and progress rows by instanceId. Table_InstanceInfo also expands its packed
 * string columns into lists and a difficulty summary while loading, and it parses hook points
 * lazily on the first read of HookPosList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_InstanceInfo : TableContent
    {
        /// <summary>
        /// Built from guaji_points on the first read while the cache is empty. Entries are
        /// "name,x,y" separated by ";", so "a,10,20;b,30,40" gives (10,20) and (30,40). An entry
        /// with fewer than three items makes the index throw.
        /// </summary>
        public List<UnityEngine.Vector2> HookPosList
        {
            get
            {
                if (!string.IsNullOrEmpty(guaji_points) && m_guajiPosList.Count <= 0)
                {
                    string[] posArry = guaji_points.Split(';');
                    for (int i = 0; i < posArry.Length; i++)
                    {
                        string[] oneArry = posArry [i].Split (',');
                        m_guajiPosList.Add(new Vector2(int.Parse (oneArry [1]), int.Parse (oneArry [2])));
                    }
                }
                return m_guajiPosList;
            }
        }

        /// <summary>
        /// Backing cache for HookPosList; it is filled once and reused on later reads.
        /// </summary>
        private List<Vector2> m_guajiPosList = new List<Vector2>();
        public int auto_match;
        public int id;
        public string name_i18n;
        public int maintain_minute;
        public string description;
        public int revive_delay_seconds;
        public bool revive_able;
        public bool revive_item_able;
        /// <summary>
        /// Raw text that is expanded into obtainable_goods during loading.
        /// </summary>
        public string obtainable_good;
        public List<Instance_GiftGoods> obtainable_goods = new List<Instance_GiftGoods>();
        public int type;
        public int daily_limit;
        public int weekly_limit;
        /// <summary>
        /// Raw text that is expanded into maps during loading.
        /// </summary>
        public string map;
        public List<int> maps = new List<int>();
        public int name_icon_id;
        public int boss_icon_id;
        public int team_limit;
        public int level_limit_low;
        public int level_limit_high;
        public int exit_map;
        public int exit_X;
        public int exit_Y;
        public int pow_limit;
        public int recommend_single_power;
        public int recommend_member;
        /// <summary>
        /// Not filled by Table_InstanceInfo itself, so it starts empty.
        /// </summary>
        public List<Table_InstanceChongGuan> ChongguanTypeData = new List<Table_InstanceChongGuan>();
        public int difficulty_level;
        public int pre_instance;
        public int can_sweep;
        /// <summary>
        /// Not filled by Table_InstanceInfo itself, so it starts empty.
        /// </summary>
        public List<Table_InstanceProgressunits> progressUnits = new List<Table_InstanceProgressunits>();
        public string guaji_points;
        /// <summary>
        /// Built at the end of SerializableTable from the recommended power, the member count and
        /// the difficulty level.
        /// </summary>
        public InstanceDifficultyVO diffInfo;
        /// <summary>
        /// Raw text that is expanded into cost_items during loading.
        /// </summary>
        public string cost_item;
        public List<ActivityTempInstanceTempVo_CostItems> cost_items = new List<ActivityTempInstanceTempVo_CostItems>();


        /// <summary>
        /// 初始化key以及value的对应关系
        /// </summary>
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        /// <summary>
        /// Several column keys differ from field names, for example obtainable_goods to
        /// obtainable_good, maps to map and cost_items to cost_item. The raw text therefore lands
        /// in the string fields, and the list fields are derived from it afterwards.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("description", "description");
            _keysList.Add("type", "type");
            _keysList.Add("daily_limit", "daily_limit");
            _keysList.Add("weekly_limit", "weekly_limit");
            _keysList.Add("revive_able", "revive_able");
            _keysList.Add("revive_item_able", "revive_item_able");
            _keysList.Add("revive_delay_seconds", "revive_delay_seconds");
            _keysList.Add("obtainable_goods", "obtainable_good");
            _keysList.Add("maintain_minute", "maintain_minute");
            _keysList.Add("maps", "map");
            _keysList.Add("name_icon_id", "name_icon_id");
            _keysList.Add("boss_icon_id", "boss_icon_id");
            _keysList.Add("team_limit", "team_limit");
            _keysList.Add("level_limit_low", "level_limit_low");
            _keysList.Add("level_limit_high", "level_limit_high");
            _keysList.Add("exit_map", "exit_map");
            _keysList.Add("exit_X", "exit_X");
            _keysList.Add("exit_Y", "exit_Y");
            _keysList.Add("name_i18n", "name_i18n");
            _keysList.Add("id", "id");
            _keysList.Add("pow_limit", "pow_limit");
            _keysList.Add("cost_items", "cost_item");
            _keysList.Add("pre_instance", "pre_instance");
            _keysList.Add("difficulty_level", "difficulty_level");
            _keysList.Add("recommend_member", "recommend_member");
            _keysList.Add("recommend_single_power", "recommend_single_power");
            _keysList.Add("recommend_team_power", "recommend_team_power");
            _keysList.Add("can_sweep", "can_sweep");
            _keysList.Add("auto_match", "auto_match");
            _keysList.Add("guaji_points", "guaji_points");
        }

        public static bool LoadTable(string text)
        {
            Action<object> relLoadOver = ((obj) =>
                {
                });
            // relStart is the callback ReaderPList receives; it reads _relationTable, and the
            // completion action passed along with it is empty.
            Action<object> relStart = ((obj) =>
                {
                    ReadRealtionTable(_relationTable, relLoadOver);
                });
            if (!TableManager.ReaderPList(text, SerializableTable, relStart))
                throw TableException.ErrorReader("Load File{0} Fail!!!", new object[]
                    { "Table_InstanceInfo Read Error" });
            else
                return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row with fewer than 30 columns is kept only as relation text; otherwise loading
            // throws a size error.
            if (valuesList.Length < 30)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", new object[]
                    { "Table_InstanceInfo Length Error", valuesList.Length, 30 });
            }
            if (_valuesList.Count == 0)
            {
                //初始化keys和values的对应表--检查对应字段解析是否有错
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_InstanceInfo data = new Table_InstanceInfo();
            ReadValues(data, _valuesList, _keysList, valuesList);
            string obsStr = data.obtainable_good;
            if (!string.IsNullOrEmpty(obsStr))
            {
                // Entries are separated by ";" and each holds four integers: occupation, low
                // level, high level and model id, as in "1,10,20,5001". An entry with fewer than
                // four items makes the index throw.
                string[] obsArr = obsStr.Split(';');
                Instance_GiftGoods goods;
                goods = new Instance_GiftGoods();
                for (int j = 0; j < obsArr.Length; j++)
                {
                    string[] tempL = obsArr[j].Split(',');
                    goods.occupation = int.Parse(tempL[0]);
                    goods.levelLow = int.Parse(tempL[1]);
                    goods.levelHight = int.Parse(tempL[2]);
                    goods.modelID = int.Parse(tempL[3]);
                    data.obtainable_goods.Add(goods);
                }
            }

            obsStr = data.cost_item;
            if (!string.IsNullOrEmpty(obsStr))
            {
                // Entries are separated by "," and each is a "modelID:num:countEntry" triple, so
                // "2001:1:3" gives model 2001, num 1 and countEntry 3.
                string[] obsArr = obsStr.Split(',');
                ActivityTempInstanceTempVo_CostItems goods;
                goods = new ActivityTempInstanceTempVo_CostItems();
                for (int j = 0; j < obsArr.Length; j++)
                {
                    string[] tempL = obsArr[j].Split(':');
                    goods.modelID = int.Parse(tempL[0]);
                    goods.num = int.Parse(tempL[1]);
                    goods.countEntry = int.Parse(tempL[2]);
                    data.cost_items.Add(goods);
                }
            }
            string mapStr = data.map;
            // "1001,1002" adds 1001 and 1002 to maps, and a single id "1001" adds just that id.
            if (!string.IsNullOrEmpty(mapStr))
            {
                if (mapStr.Contains(","))
                {
                    string[] mapIdArray = data.map.Split(',');
                    for (int i = 0; i < mapIdArray.Length; i++)
                    {
                        data.maps.Add(int.Parse(mapIdArray[i]));
                    }
                }
                else
                {
                    data.maps.Add(int.Parse(mapStr));
                }
            }
            // For example, recommend_single_power 5000, recommend_member 3 and difficulty_level 2
            // give combat 5000, count 3 and level 2.
            InstanceDifficultyVO diffInfo = new InstanceDifficultyVO();
            diffInfo.combat = data.recommend_single_power;
            diffInfo.count = data.recommend_member;
            diffInfo.level = data.difficulty_level;
            data.diffInfo = diffInfo;
            TableManager.AddInstanceContent(data.id, data);
        }
    }

    /// <summary>
    /// Stage rows of an instance, each registered with TableManager by instanceId.
    /// </summary>
    public class Table_InstanceChongGuan : TableContent
    {
        public int instanceId;
        public int stage;
        /// <summary>
        /// Start as empty strings rather than null, and no column key maps to them.
        /// </summary>
        public string firstName = string.Empty;
        public string time = string.Empty;
        public List<Instance_GiftGoods> reward  = new List<Instance_GiftGoods>();
        public int bossId;
        public int recommendPower;
        public string desc;
        public string des;
        public string bossName;
        public string dropGoods;
        public static string _relationKeys;
        /// <summary>
        /// 初始化key以及value的对应关系
        /// </summary>
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        /// <summary>
        /// monsterName fills bossName and desI18N fills desc, while des keeps its own name.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("instanceId", "instanceId");
            _keysList.Add("dropGoods", "dropGoods");
            _keysList.Add("monsterName", "bossName");
            _keysList.Add("desI18N", "desc");
            _keysList.Add("des", "des");
            _keysList.Add("recommendPower", "recommendPower");
            _keysList.Add("bossId", "bossId");
            _keysList.Add("tollGateId", "tollGateId");
        }

        /// <summary>
        /// The caller supplies the callback that ReaderPList receives; no relation read is started
        /// here.
        /// </summary>
        public static bool LoadTable(string text, Action<object> callBack)
        {
            if (!TableManager.ReaderPList(text, SerializableTable, callBack))
                throw TableException.ErrorReader("Load File{0} Fail!!!", new object[]
                    { "Table_InstanceChongGuan Read Error" });
            else
                return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row with fewer than 8 columns is kept only as relation text; otherwise loading
            // throws.
            if (valuesList.Length < 8)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", new object[]
                    { "Table_InstanceChongGuan Length Error", valuesList.Length, 8 });
            }
            if (_valuesList.Count == 0)
            {
                //初始化keys和values的对应表--检查对应字段解析是否有错
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_InstanceChongGuan data = new Table_InstanceChongGuan();
            ReadValues(data, _valuesList, _keysList, valuesList);
            // dropGoods is a comma-separated list of model ids, such as "3001,3002", and each id
            // is parsed with int.Parse.
            string loot = data.dropGoods;
            if (!string.IsNullOrEmpty(loot))
            {
                string[] lootArr = loot.Split(',');
                Instance_GiftGoods goods;
                goods = new Instance_GiftGoods();
                for (int i = 0; i < lootArr.Length; i++)
                {
                    goods.modelID = int.Parse(lootArr[i]);
                    data.reward.Add(goods);
                }
            }
            TableManager.AddInstanceChongGuanContent(data.instanceId, data);
        }
    }

    /// <summary>
    /// Progress rows of an instance, each registered with TableManager by instanceId.
    /// </summary>
    public class Table_InstanceProgressunits : TableContent
    {
        public int instanceId;
        public int progressId;
        public string name;
        public int itemId;
        public int itemCount;
        public static string _relationKeys;
        /// <summary>
        /// 初始化key以及value的对应关系
        /// </summary>
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

        /// <summary>
        /// progressNameI18n fills name, sweepNeedItemId fills itemId and sweepNeedItemNum fills
        /// itemCount.
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("instanceId", "instanceId");
            _keysList.Add("progressId", "progressId");
            _keysList.Add("progressNameI18n", "name");
            _keysList.Add("sweepNeedItemId", "itemId");
            _keysList.Add("sweepNeedItemNum", "itemCount");
        }

        public static bool LoadTable(string text, Action<object> callBack)
        {
            if (!TableManager.ReaderPList(text, SerializableTable, callBack))
                throw TableException.ErrorReader("Load File{0} Fail!!!", new object[]
                    { "Table_InstanceProgressunits Read Error" });
            else
                return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // A row with fewer than 5 columns is kept only as relation text; otherwise loading
            // throws.
            if (valuesList.Length < 5)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", new object[]
                    { "Table_InstanceProgressunits Length Error", valuesList.Length, 5 });
            }
            if (_valuesList.Count == 0)
            {
                //初始化keys和values的对应表--检查对应字段解析是否有错
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_InstanceProgressunits data = new Table_InstanceProgressunits();
            ReadValues(data, _valuesList, _keysList, valuesList);
            TableManager.AddInstanceProgressunitsContent(data.instanceId, data);
        }
    }
}
