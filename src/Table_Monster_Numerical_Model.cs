/*
 * Builds one object per data row of this stats table and hands each to
 * TableManager.AddMonsterNumericalModelDic. The first row of at least 17 cells, seen while
 * _valuesList is empty, goes to InitKeyValue and SetValuesList to set up the column mapping. Each
 * later full row is filled by ReadValues through _keysList and _valuesList. Short rows with
 * relation text are stored in _relationTable but not read here, and ReaderPList gets no completion
 * callback.
 */
using System.IO;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

/// <summary>
/// Monster stats per level. It is declared in the global namespace, outside
/// MelroLix.ARpg.GameInfo.Table.
/// </summary>
public class Table_Monster_Numerical_Model : TableContent
{
    public int level;//玩家等级
    public int hp;//生命
    public int mp;//蓝
    public int attack;//攻击力
    public int defence;//防御力
    public int hit;//命中
    public int dodge;//闪避
    public int crit;//暴击
    public int critBreak;//暴击防御
    public int critMultiple;//暴击倍数
    public int critBreakMultiple;//暴击防御倍数
    public int attackSpeed;//攻击速度
    public int moveSpeed;//移动速度
    public int exp;//获得经验
    public int petExp;//获得宠物经验
    public int douqi;//获得技能战气
    public int copper;//获得铜币

    static Dictionary<string, string> _keysList = new Dictionary<string, string>();//数据键键值对 
    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();//数据的缓存
    static Dictionary<string, string> _relationTable = new Dictionary<string, string>();//声明归属键的缓存
    /// <summary>
    /// Every key matches its field name exactly. A second call in the same process throws, since
    /// _keysList is never cleared and Dictionary.Add rejects repeated keys.
    /// </summary>
    public static void InitKeyValue()
    {
        _keysList.Add("level", "level");
        _keysList.Add("hp", "hp");
        _keysList.Add("mp", "mp");
        _keysList.Add("attack", "attack");
        _keysList.Add("defence", "defence");
        _keysList.Add("hit", "hit");
        _keysList.Add("dodge", "dodge");
        _keysList.Add("crit", "crit");
        _keysList.Add("critBreak", "critBreak");
        _keysList.Add("critMultiple", "critMultiple");
        _keysList.Add("critBreakMultiple", "critBreakMultiple");
        _keysList.Add("attackSpeed", "attackSpeed");
        _keysList.Add("moveSpeed", "moveSpeed");
        _keysList.Add("exp", "exp");
        _keysList.Add("petExp", "petExp");
        _keysList.Add("douqi", "douqi");
        _keysList.Add("copper", "copper");
    }
    
   
    public static bool LoadTable(string text)
    {
        // A false result becomes a TableException, so LoadTable either returns true or throws.
        if (false == TableManager.ReaderPList(text, SerializableTable))

            throw TableException.ErrorReader("Load File{0} Fail!!!",
                "Table_Monster_Numerical_Model Read Error");


        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // 17 is the number of keys in _keysList. A shorter row is a relation row when
        // relationTable is non-empty, and an error otherwise.
        if (valuesList.Length < 17)
        {
            if (!string.IsNullOrEmpty(relationTable))
            {
                SetRelationTable(relationTable, ref _relationTable);
                return;
            }
            else
            {
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}",
                    "Table_Monster_Numerical_Model Length Error",
                    valuesList.Length,
                    17);
            }
        }
        if (_valuesList.Count == 0)
        {
            InitKeyValue();
            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            var val = new Table_Monster_Numerical_Model();
            ReadValues(val, _valuesList, _keysList, valuesList);

            // No key is passed; the whole row object goes to AddMonsterNumericalModelDic.
            TableManager.AddMonsterNumericalModelDic(val);

        }
        return;
    }
}
