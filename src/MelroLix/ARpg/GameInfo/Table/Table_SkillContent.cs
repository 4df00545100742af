/*
 * Loads the skill configuration tables row by row and answers per-skill, per-level queries. Each
 * class passes its static SerializableTable to TableManager.ReaderPList, which calls it for each
 * row. The first full-length row is stored in _valuesList as the header. Each later row becomes a
 * new object, filled by ReadValues through that header and the _keysList column-to-field map, then
 * handed to TableManager. Short rows that carry a relation string are treated as relation entries
 * instead. Table_SkillContent keeps its Table_SkillLevelDesct records in leveldata, and its level
 * getters return 1 when a level is absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;


namespace MelroLix.ARpg.GameInfo.Table
{
/// <summary>
/// One skill row. The scalar fields come from columns via ReadValues, while effect0 and effectID
/// are derived from effectStr in SerializableTable.
/// </summary>
public class Table_SkillContent : TableContent
{
    public  int               id;
    public  int               releaseShape;
    public  int               cdGroup;
    public  int               levelDegree;
    public  int               levelDynamics;
    public  short             soundid;
    public  int               xibie;
    public  float             mpConsume;
    public  float             levelUpMoney;
    public float levelUpDouqi;
    public  string            name;
    public  int               maxlevel;
    public  string            skillDesc;
    public  int               learnLevel;
    public  int               learnInterval;
    public  int               iconID;
    public  string            actionId;
    public  int               positionType;
    public  int               positionValue;
    /// <summary>
    /// Comma-split copy of effectStr. For rows built by SerializableTable an empty first entry is
    /// replaced by "-1", so effect0[0] is never empty.
    /// </summary>
    public  string[]          effect0;
    public  int               effectID;
    public string effectStr;
    public  int               attackType;
    public  int               releaseType;
    public  bool              qishouCanmove;
    public  byte              grade;
    public  byte              panelGroup;
    public byte useType;
    public  int               cannotMoveTime;
    public  float             actiontime;
    public  int               skillType;
    public  int               nMountPointType;
    public  int               fushi1;
    public  int               fushi2;
    public  int               fushi3;
    public  int               occupation;
    public  bool              sback;
    public int strEffectPath = -1;                        //技能被击时特效
    public float sbackNum = 0.30f;                        //技能击退位移

    
    /// <summary>
    /// Column-name to field-name map shared by every row of this table, filled once by
    /// InitKeyValue.
    /// </summary>
    static Dictionary<string, string> _keysList = new Dictionary<string, string>();
    /// <summary>
    /// Header captured by SetValuesList. While this map is empty, SerializableTable treats the next
    /// full-length row as the header rather than as data.
    /// </summary>
    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

    /// <summary>
    /// Per-level records keyed by Table_SkillLevelDesct.level, filled through AddLevels. Every
    /// level getter below reads from here.
    /// </summary>
    public Dictionary<int, Table_SkillLevelDesct> leveldata = new Dictionary<int, Table_SkillLevelDesct>();
    static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

    /// <summary>
    /// True for three EffectTargetType values (Enemy, RangeAllEnemy, Single). Any other attackType,
    /// including numbers with no enum member, gives false.
    /// </summary>
    public bool IsAttackEenmy()
    {
        return attackType == (int)EffectTargetType.Enemy || attackType == (int)EffectTargetType.RangeAllEnemy || attackType == (int)EffectTargetType.Single;
    }

    /// <summary>
    /// Reads the level's mpConsumption. A missing level yields 1, which callers cannot tell apart
    /// from a stored 1. The other float level getters follow the same pattern.
    /// </summary>
    public float GetSkillMp(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return desc.mpConsumption;
        }
        else
        {
            return 1;
        }
    }
    public float GetSkillDis(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return desc.distance;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// 返回对应技能的CD标识
    /// </summary>
    /// <returns></returns>
    public string GetCDGroupName()
    {
        // The lookup uses only cdGroup, so the name is the same for every level of the skill.
        return ResourcesManager.getCDGroupName(cdGroup);
    }

    /// <summary>
    /// chixutime is loaded from the continue_time column. The result is 1 when the level is
    /// missing.
    /// </summary>
    public float GetChiXuTime(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return desc.chixutime;
        }
        else
        {
            return 1;
        }
    }
    public float GetQiShouTime(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return desc.qishoutime;
        }
        else
        {
            return 1;
        }
    }
    public float GetCicleRadius(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return desc.circleRadius;
        }
        else
        {
            return 1;
        }
    }
    public float GetRectWidth(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return desc.rectangleWidth;
        }
        else
        {
            return 1;
        }
    }
    public float GetRectHeight(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return desc.rectangleHeight;
        }
        else
        {
            return 1;
        }
    }
    /// <summary>
    /// Returns the skill-wide cannotMoveTime. The level argument is not read, so every level gets
    /// the same value.
    /// </summary>
    public int GetCanNotMoveTime(int level)
    {
        return cannotMoveTime;
    }
    /// <summary>
    /// Adds 50 to the level's cdTime and divides by 1000: cdTime 1950 gives (1950 + 50) / 1000 =
    /// 2.0. A missing level returns 1 unscaled.
    /// </summary>
    public float GetCDTime(int level)
    {
        Table_SkillLevelDesct desc;
        if (leveldata.TryGetValue(level, out desc))
        {
            return (desc.cdTime + 50f) / 1000f;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Unlike the float getters, this yields null when the level is not in leveldata, so callers
    /// must check the result.
    /// </summary>
    public Table_SkillLevelDesct GetSkillLevelDesc(int level)
    {
        Table_SkillLevelDesct ret = null;
        leveldata.TryGetValue(level, out ret);
        return ret;
    }

    public float GetActionTime()
    {
        return actiontime;
    }

    //类型 0刃 1水 2火 3土
    public string GetXiBie(int val)
    {
        // Maps 0 to 3 to the labels listed above. Any other value, such as 4 or -1, passes every
        // branch and returns string.Empty.
        string str = string.Empty;
        if (val == 0)
        {
            str = "刃";
        }
        else if (val == 1)
        {
            str = "水";
        }
        else if (val == 2)
        {
            str = "火";
        }
        else if (val == 3)
        {
            str = "土";
        }
        return str;
    }

    /// <summary>
    /// 判断坐标是否在多边型内
    /// </summary>
    /// <param name="p"></param>
    /// <param name="polygons"></param>
    /// <returns></returns>
    public static bool isInPolygon(Vector2 p, Vector2[] polygons)
    {
        // Ray casting toward +x: count the edges whose y span holds p.y and that cross that line
        // right of p; an odd count means inside. For the square (0,0),(2,0),(2,2),(0,2) and p =
        // (1,1), only the edge at x = 2 crosses right of p, so the count is 1 and the result is
        // true.
        if (null == polygons)
            return false;

        int polygonCount = polygons.Length;
        // Fewer than two vertices form no edge. With exactly two, the same segment is walked both
        // ways, so any crossing is counted twice and the result is false as well.
        if (polygonCount < 2)
            //没有多边性
            return false;

        int inside = 0;
        for (int i = 0; i < polygonCount; i ++ )
        {
            Vector2 p1 = polygons[i];
            // The modulo closes the polygon by pairing the last vertex with the first.
            Vector2 p2 = polygons[(i + 1) % polygonCount];
            // A horizontal edge would make the divisor below zero and meets the horizontal ray at
            // no single x, so it is skipped.
            if (p1.y == p2.y)
            {
                //横线 
                continue;
            }
            
            if (p.y < Mathf.Min(p1.y, p2.y))
            {
                //小于最小值
                continue;
            }

            // The y range is half-open (min inclusive, max exclusive). Where the boundary passes
            // through a vertex at p's height, that vertex is counted by only one of its two edges.
            if (p.y >= Mathf.Max(p1.y, p2.y))
            {
                // 大于最大值
                continue;                
            }
            // x where the edge meets the line y = p.y, interpolated in double. The divisor is
            // nonzero because horizontal edges were skipped.
            double xCross = (double)(p.y - p1.y) * (double)(p2.x - p1.x) / (double)(p2.y - p1.y) + p1.x;
            // Only crossings strictly right of p count.
            if (xCross > p.x)
                inside++;
        }

        return inside % 2 == 1;
    }

    /// <summary>
    /// Uses Dictionary.Add keyed by node.level, so adding a second record with the same level to
    /// one skill throws ArgumentException.
    /// </summary>
    public void AddLevels(Table_SkillLevelDesct node)
    {
        leveldata.Add(node.level , node);
    }



    /// <summary>
    /// Dictionary.Add throws on a repeated key, so this may run only once per process.
    /// SerializableTable calls it only while _valuesList is still empty.
    /// </summary>
    public static void InitKeyValue()
    {
        _keysList.Add("name", "name");
        _keysList.Add("skill_type", "skillType");
        _keysList.Add("use_type", "useType");
        _keysList.Add("panel_group", "panelGroup");
        _keysList.Add("max_level", "maxlevel");
        _keysList.Add("learn_interval", "learnInterval");
        _keysList.Add("learn_level", "learnLevel");
        _keysList.Add("skill_desc", "skillDesc");
        _keysList.Add("icon_id", "iconID");
        _keysList.Add("action_id", "actionId");
        _keysList.Add("effect_0", "effectStr");
        _keysList.Add("sound_1", "soundid");
        _keysList.Add("release_type", "releaseType");
        _keysList.Add("attackType", "attackType");
        _keysList.Add("qishou_canmove", "qishouCanmove");
        _keysList.Add("levelUpDouqi", "levelUpDouqi");
        _keysList.Add("levelUpMoney", "levelUpMoney");
        _keysList.Add("mpConsume", "mpConsume");
        _keysList.Add("xibie", "xibie");
        _keysList.Add("levelDynamics", "levelDynamics");
        _keysList.Add("levelDegree", "levelDegree");
        _keysList.Add("cdGroup", "cdGroup");
        _keysList.Add("cannotMoveTime", "cannotMoveTime");
        _keysList.Add("actiontime", "actiontime");
        _keysList.Add("position_type", "positionType");
        _keysList.Add("position_value", "positionValue");
        _keysList.Add("occupation", "occupation");
        _keysList.Add("fushi1", "fushi1");
        _keysList.Add("fushi2", "fushi2");
        _keysList.Add("fushi3", "fushi3");

        // Left-hand keys are header column names and need not match field names: hitEffect fills
        // strEffectPath and guadianIndex fills nMountPointType.
        _keysList.Add("release_shape", "releaseShape");
        _keysList.Add("hitEffect", "strEffectPath");
        _keysList.Add("guadianIndex", "nMountPointType");

        //特殊处理使用_keyList的映射
        _keysList.Add("id", "id");
        _keysList.Add("sback", "sback");
        _keysList.Add("sbackNum", "sbackNum");
    }

    public static bool LoadTable(string text)
    {
        // No-op, so nothing is told when relation reading ends.
        Action<object> relLoadOver = (obj) => { };

        // Completion callback given to ReaderPList. It hands the relation entries gathered in
        // _relationTable to ReadRealtionTable.
        Action<object> loadOver = (obj) => {
            TableContent.ReadRealtionTable(_relationTable, relLoadOver);
        };
        // A false result from ReaderPList becomes a TableException, so the method only ever
        // returns true.
        if (!TableManager.ReaderPList(text, new SerializableTable(SerializableTable) , loadOver))
            throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_SkillContent Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Rows with fewer than 36 values are not skill rows. A row with a relation string is kept
        // in _relationTable and skipped; any other short row aborts loading.
        if (valuesList.Length < 36)
        {
            if (!string.IsNullOrEmpty(relationTable)) 
            {
                TableContent.SetRelationTable(relationTable, ref _relationTable);
                return;
            }
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_SkillContent Length Error", valuesList.Length, 36);
        }

        // The first full-length row is the header: it builds the key map and fills _valuesList.
        // Later rows take the else branch.
        if (_valuesList.Count == 0)
        {
            InitKeyValue();

            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            Table_SkillContent node = new Table_SkillContent();

            ReadValues(node, _valuesList, _keysList, valuesList);
            // "0" is rewritten to "-1" before splitting, so both spellings give the same effect0
            // and effectID.
            if (node.effectStr.Equals("0"))
            {
                node.effectStr = "-1";
            }
            // For example, "12,13" gives {"12","13"}. An empty effectStr gives {""}, which the
            // check below turns into {"-1"}, while effectStr itself stays empty.
            node.effect0 = node.effectStr.Split(',');
            node.effectID = TTools.GetIntFromString(node.effectStr);
            if (node.effect0.Length > 0 && node.effect0[0] == string.Empty)
            {
                node.effect0[0] = "-1";
            }
            TableManager.AddSkillContent(node.id, node);
        }
    }

}

/// <summary>
/// Per-level values for a skill, loaded from their own table and registered with TableManager under
/// the key from GetRealtion.
/// </summary>
public class Table_SkillLevelDesct : TableContent
{
    public  int     level;
    public  float   douqiDemand;
    public  float   copperDemand;
    public  float   mpConsumption;
    public  float   cdTime;
    public  float   distance;
    public  float   qishoutime;
    public  float   chixutime;
    public  float   rectangleWidth;
    public  float   rectangleHeight;
    public  float   circleRadius;
    public  float   hpConsumption;
    public  string  skillDesc;
    public float    skillAffectNum;          // 技能影响（数值：治疗量 伤害量  buff时间  召唤数量等 ）
    public int      pow;                     //战斗力加成 
    public static string _relationKeys = null;
    
    static Dictionary<string, string> _keysList = new Dictionary<string, string>();
    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
    public int id;

    public Table_SkillLevelDesct()
    {

    }
    /// <summary>
    /// continue_time fills chixutime and qishou_time fills qishoutime. Dictionary.Add makes a
    /// second call throw.
    /// </summary>
    public static void InitKeyValue()
    {
        _keysList.Add("skill_desc" , "skillDesc");
        _keysList.Add("cd_time" , "cdTime");
        _keysList.Add("distance", "distance");
        _keysList.Add("circle_radius" , "circleRadius");
        _keysList.Add("rectangle_width" , "rectangleWidth");
        _keysList.Add("rectangle_height" , "rectangleHeight");
        _keysList.Add("continue_time" , "chixutime");
        _keysList.Add("qishou_time" , "qishoutime");

        _keysList.Add("skill_affect_num" , "skillAffectNum");
        _keysList.Add("pow" , "pow");
        _keysList.Add("level" , "level");

        //特殊处理使用_keyList的映射
        _keysList.Add("id", "id");
    }

    /// <summary>
    /// callBack goes to ReaderPList unchanged as its completion callback.
    /// </summary>
    public static bool LoadTable(string text, Action<object> callBack)
    {
        if (!TableManager.ReaderPList(text, new SerializableTable(SerializableTable), callBack))
            throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_SkillLevelDesct Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Short rows with a relation string are dropped without being stored, unlike in
        // Table_SkillContent, which keeps them.
        if (valuesList.Length < 12)
        {
            if (!string.IsNullOrEmpty(relationTable))
                return;
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
                "Table_SkillLevelDesct Length Error", valuesList.Length, 12);
        }

        if (_valuesList.Count == 0)
        {
            InitKeyValue();

            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            Table_SkillLevelDesct node = new Table_SkillLevelDesct();

            ReadValues(node, _valuesList, _keysList, valuesList);
            // GetRealtion returns node.id, not node.level. AddLevels, by contrast, keys by level.
            TableManager.AddSkill_LevelContent(GetRealtion(node), node);
        }
    }

    private static int GetRealtion(Table_SkillLevelDesct node)
    {
        return node.id;
    }
}

/// <summary>
/// Level-up requirements keyed by level. ReadValues writes the underscore fields named in
/// _keysList, and the properties expose them read-only.
/// </summary>
public class Table_SkillLevelup : TableContent
{
    public int _level;
    public int _mpDemand;
    public int _douqiDemand;
    public int _copperDemand;
    public int _huonnegDemand;
    public static string _relationKeys = null;
    
    static   Dictionary<string , string> _keysList = new Dictionary<string ,string>();
    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

    public Table_SkillLevelup()
    {

    }

    public int level
    {
        get { return _level; }
    }

    public int mpDemand
    {
        get { return _mpDemand; }
    }

    public int douqiDemand
    {
        get { return _douqiDemand; }
    }

    public int copperDemand
    {
        get { return _copperDemand; }
    }

    public int huonnegDemand
    {
        get { return _huonnegDemand; }
    }

    /// <summary>
    /// The mapped targets are the underscore fields, not the get-only properties.
    /// </summary>
    public static void InitKeyValue()
    {
        _keysList.Add("copper_demand" , "_copperDemand");
        _keysList.Add("douqi_demand" , "_douqiDemand");
        _keysList.Add("huonneg_demand" , "_huonnegDemand");
        _keysList.Add("mp_demand" , "_mpDemand");
        _keysList.Add("level" , "_level");
    }

    public static bool LoadTable(string text)
    {
        // No completion callback is passed here, unlike the Table_SkillLevelDesct and
        // Table_SkillContent loaders.
        if (!TableManager.ReaderPList(text, new SerializableTable(SerializableTable)))
            throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_SkillLevelup Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Under 5 values, relation rows are ignored and other rows throw.
        if (valuesList.Length < 5)
        {
            if (!string.IsNullOrEmpty(relationTable))
                return;
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_SkillLevelup Length Error", valuesList.Length, 5);
        }

        if (_valuesList.Count == 0)
        {
            InitKeyValue();

            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            Table_SkillLevelup node = new Table_SkillLevelup();

            ReadValues(node, _valuesList, _keysList, valuesList);
            // Keyed by the level property, which returns _level.
            TableManager.AddSkillLevelUp(node.level, node);
        }
    }

}

/// <summary>
/// Maps each id to a key, registered with TableManager under id.
/// </summary>
[System.Serializable]
public class Table_SkillGuiId : TableContent
{
    public int id;
    public int key;
    
    static Dictionary<string, string> _keysList = new Dictionary<string, string>();

    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

    public Table_SkillGuiId()
    {

    }
    /// <summary>
    /// Only id and key are mapped, so other header columns fill no field here.
    /// </summary>
    public static void InitKeyValue()
    {
		_keysList.Add("id", "id");
		_keysList.Add("key", "key");
        
	}

    public static bool LoadTable(string text)
    {
        if (!TableManager.ReaderPList(text, new SerializableTable(SerializableTable)))
            throw TableException.ErrorReader("Load File{0} Fail!!!", "SkillGuiId Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Data rows need at least 6 values. Shorter rows are dropped if they carry a relation
        // string and throw otherwise.
        if (valuesList.Length < 6)
        {
            if (!string.IsNullOrEmpty(relationTable))
                return;
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_SkillGuiId Length Error", valuesList.Length, 6);
        }

        if (_valuesList.Count == 0)
        {
            InitKeyValue();

            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            Table_SkillGuiId node = new Table_SkillGuiId();

            ReadValues(node, _valuesList, _keysList, valuesList);
            TableManager.AddSkillGui_IDInfo(node.id, node);
        }
    }

}
}
