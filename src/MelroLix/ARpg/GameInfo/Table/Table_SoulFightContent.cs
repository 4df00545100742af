/*
 * Loads the soul-fight table into Table_SoulFightContent objects and answers lookups over the
 * nodes and pools attached to each. TableManager.ReaderPList calls SerializableTable per row:
 * short rows with a relation string go into _relationTable, the first full-length row is the
 * header, and later rows are filled by ReadValues and passed to TableManager.AddSoulFightContent.
 * After the rows, LoadTable's callbacks read the relation entries and then notify the caller.
 * nodeslist and notchList are appended through AddNodes and AddPools and searched linearly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace MelroLix.ARpg.GameInfo.Table
{
public class Table_SoulFightContent : TableContent
{
    public int              id;
    public string           name;
    public string note;
    public string titleNote;
    /// <summary>
    /// Raw value from the speedGrid column; read it through speedGrid.
    /// </summary>
    public int _speedGrid;
    public string           props;
    public int              orderNum;
    public int              requiredDouqi;
    public int              requiredZhanli;
    public string           requiredItems;
    public int              succRate;
    public string           succRateText;
    public bool             canReborn;
    public string hideProp;
    public  int             hidePropPoolLevel;
    public  string          allAddProps;
    public  int             iconId;
    /// <summary>
    /// Clamps the stored value to at least 1 and writes the clamp back, so 0 or -3 both read as 1
    /// and leave _speedGrid at 1.
    /// </summary>
    public  int speedGrid
    {
        get 
        {
            if (_speedGrid < 1)
            {
                _speedGrid = 1;
            }
            return _speedGrid;
        }
    }
    
    /// <summary>
    /// Kept in the order AddNodes is called. Duplicates are not checked, so the lookups below
    /// return the first match.
    /// </summary>
    public List<Table_SoulFightNode> nodeslist = new List<Table_SoulFightNode>();
    public List<Table_SoulFightPools> notchList = new List<Table_SoulFightPools>();

    
    static Dictionary<string, string> _keysList = new Dictionary<string, string>();

    static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
    static Dictionary<string, string> _relationTable = new Dictionary<string, string>();

    public Table_SoulFightContent()
    {

    }
    /// <summary>
    /// 添加境界里的节点信息
    /// </summary>
    /// <param name="node"></param>
    public void AddNodes(Table_SoulFightNode node)
    {
        nodeslist.Add(node);
    }
    /// <summary>
    /// 通过节点ID取得该节点信息
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Table_SoulFightNode GetRealmNodeByNodeId(int id)
    {
        // Linear scan that returns the first node with a matching nodeId, or null when none
        // matches.
        for (int i = 0; i < nodeslist.Count; i++)
        {
            Table_SoulFightNode nodedata = nodeslist[i];
            if (nodedata.nodeId == id)
                return nodedata;
        }
        return null;
    }
    /// <summary>
    /// 通过节点ID取得该节点在该境界中的位置
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetIndexByNodeId(int id)
    {
        // Index in nodeslist of the first matching node, or -1 when none matches.
        for (int i = 0; i < nodeslist.Count; i++)
        {
            if (nodeslist[i].nodeId == id)
                return i;
        }
        return -1;
    }

    public Dictionary<int, int> GetSkillSumInfoByOccupation(int occupationType)
    {
        // Counts how many node levels grant each skill id for the occupation. Two levels granting
        // skill 101 and one giving 0 yield {101: 2}, since id 0 is skipped. An empty nodeslist
        // gives an empty map.
        Dictionary<int, int> SkillLevelDic = new Dictionary<int, int>();

        for (int i = 0; i < nodeslist.Count; i++)
        {
            Table_SoulFightNode tsn = nodeslist[i];
            for (int j = 0; j < tsn.levellist.Count; j++)
            {
                Table_SoulFightNodeLevels tsnl = tsn.levellist[j];
                int Id = tsnl.GetSkillId(occupationType);
                if (Id == 0)
                {
                    continue;
                }
                if (SkillLevelDic.ContainsKey(Id))
                {
                    SkillLevelDic[Id]++;
                }
                else
                {
                    SkillLevelDic.Add(Id, 1);
                }
            }
        }
        return SkillLevelDic;
    }

    public void AddPools(Table_SoulFightPools node)
    {
        notchList.Add(node);
    }

    public Table_SoulFightPools GetQiXuanInfo(int qixuanId)
    {
        // First pool with a matching poolId, or null.
        for (int i = 0; i < notchList.Count; i++)
        {
            Table_SoulFightPools poolnode = notchList[i];
            if (poolnode.poolId == qixuanId)
                return poolnode;

        }
        return null;
    }
    /// <summary>
    /// speedGrid fills the raw _speedGrid field, not the clamping property.
    /// </summary>
    public static void InitKeyValue()
    {
        _keysList.Add("iconId", "iconId");
        _keysList.Add("speedGrid", "_speedGrid");
        _keysList.Add("titleNote", "titleNote");
        _keysList.Add("note", "note");
        _keysList.Add("succRate", "succRate");
        _keysList.Add("requiredZhanli", "requiredZhanli");
        _keysList.Add("allAddProps", "allAddProps");
        _keysList.Add("hidePropPoolLevel", "hidePropPoolLevel");
        _keysList.Add("hideProp", "hideProp");
        _keysList.Add("canReborn", "canReborn");
        _keysList.Add("requiredItems", "requiredItems");
        _keysList.Add("requiredCopper", "requiredCopper");
        _keysList.Add("requiredDouqi", "requiredDouqi");
        _keysList.Add("orderNum", "orderNum");
        _keysList.Add("props", "props");
        _keysList.Add("name", "name");
        _keysList.Add("id", "id");
        
    }
    /// <summary>
    /// The shared counter i must reach 2, so loadOver fires on the second call of relLoadOver and
    /// again on any later call. If relLoadOver runs only once, the caller is never notified.
    /// </summary>
    public static bool LoadTable(string text, Action<object> loadOver)
    {
        int i = 0;
        Action<object> relLoadOver = (obj) => {
            i++;
            if (i >= 2)
            {
                loadOver.Invoke(null);
            }
        };

        // Completion callback for the row pass; it starts reading the entries gathered in
        // _relationTable.
        Action<object> headLoadOver = (obj) => {
            TableContent.ReadRealtionTable(_relationTable, relLoadOver);
        };

        if (!TableManager.ReaderPList(text, new SerializableTable(SerializableTable),headLoadOver))
            throw TableException.ErrorReader("Load File{0} Fail!!!", "SoulFightContent Read Error");
        return true;
    }

    public static void SerializableTable(string[] valuesList, string relationTable)
    {
        // Under 17 values, a row with a relation string is kept in _relationTable; any other short
        // row throws.
        if (valuesList.Length < 17)
        {
            if (!string.IsNullOrEmpty(relationTable)) 
            {
                TableContent.SetRelationTable(relationTable, ref _relationTable);
                return;
            }
            throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "SoulFightContent Length Error", valuesList.Length, 17);
        }

        if (_valuesList.Count == 0)
        {
            InitKeyValue();

            SetValuesList(_valuesList, valuesList);
        }
        else
        {
            Table_SoulFightContent node = new Table_SoulFightContent();

            ReadValues(node, _valuesList, _keysList, valuesList);
            TableManager.AddSoulFightContent(node);
        }
    }

}
}
