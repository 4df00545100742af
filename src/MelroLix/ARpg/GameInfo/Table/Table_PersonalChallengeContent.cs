/*
 * Loads the personal challenge level table into Table_PersonalChallengeContent records and passes
 * each to TableManager.AddPersonalChallengeLevelInfo. ReaderPList calls SerializableTable once per
 * row. The first full row only sets up _keysList and _valuesList, and every later full row is read
 * into a new instance. This class keeps no _relationTable, so short rows carrying relation text
 * are discarded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_PersonalChallengeContent : TableContent
    {
        public int Id;
        public int InstanceId;
        public string InstanceName;
        public int MapId;
        public int BossModelId;
        /// <summary>
        /// Position, scale and the reward fields AwardSure and AwardRandomShow are kept as raw
        /// strings; nothing here splits them.
        /// </summary>
        public string  ModelPos;
        public string ModelScale;
        public int FightPower;
        public int Time_Limit1;
        public int Time_Limit2;
        public int Time_Limit3;
        public string AwardSure;
        public int AwardOnly;
        public string AwardRandomShow;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            // Keys are camel-case column names; bossPosition and bossScale fill ModelPos and
            // ModelScale.
            _keysList.Add("id", "Id");
            _keysList.Add("instanceId", "InstanceId");
            _keysList.Add("instanceName", "InstanceName");
            _keysList.Add("mapId", "MapId");
            _keysList.Add("bossModelId", "BossModelId");
            _keysList.Add("bossPosition", "ModelPos");
            _keysList.Add("bossScale", "ModelScale");
            _keysList.Add("fightPower", "FightPower");
            _keysList.Add("time_limit1", "Time_Limit1");
            _keysList.Add("time_limit2", "Time_Limit2");
            _keysList.Add("time_limit3", "Time_Limit3");
            _keysList.Add("awardSure", "AwardSure");
            _keysList.Add("awardOnly", "AwardOnly");
            _keysList.Add("awardRandomShow", "AwardRandomShow");
        }

        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_PersonalChallengeContent Read Error");
            }

            return true;

        }

        /// <summary>
        /// 解析方法
        /// </summary>
        /// <param name="valuesList"></param>
        /// <param name="relationTable"></param>
        public static void SerializableTable(string[] valuesList, string relationTable)
        {

            // Only 12 values are required, although _keysList has 14 entries, so a row of 12 or 13
            // values passes this check.
            if (valuesList.Length < 12)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    // Relation text is ignored, since no _relationTable exists here, so nothing is
                    // stored.
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_PersonalChallengeContent Length Error", valuesList.Length, 12);
            }

            // The first full row fills _valuesList and creates no record.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_PersonalChallengeContent table = new Table_PersonalChallengeContent();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddPersonalChallengeLevelInfo(table);
            }
        }
    }
}
