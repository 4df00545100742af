/*
 * Loads the personal challenge reward table, six columns from id to countLimit, into
 * Table_PersonalChallengeRewardContent records registered via
 * TableManager.AddPersonalChallengeRewardInfo. SerializableTable runs once per row from
 * ReaderPList. The first full row sets up the column layout without creating a record, and later
 * full rows each become one record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_PersonalChallengeRewardContent : TableContent
    {
        public int Id;
        public string Description;
        /// <summary>
        /// Award stays as the raw column text; no parsing happens here.
        /// </summary>
        public string Award;
        public int Type;
        public int  MapId;
        public int CountLimit;

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        public static void InitKeyValue()
        {
            _keysList.Add("id", "Id");
            _keysList.Add("description", "Description");
            _keysList.Add("award", "Award");
            _keysList.Add("type", "Type");
            _keysList.Add("mapId", "MapId");
            _keysList.Add("countLimit", "CountLimit");
        }

        /// <summary>
        /// Returns only true; a failed read surfaces as a thrown TableException.
        /// </summary>
        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_PersonalChallengeRewardContent Read Error");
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

            // Rows under 6 values return quietly when relationTable is non-empty, since this table
            // keeps no relation data, and throw otherwise.
            if (valuesList.Length < 6)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_PersonalChallengeRewardContent Length Error", valuesList.Length, 6);
            }

            // InitKeyValue runs only with the layout row, since its Add calls would throw on a
            // second pass.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_PersonalChallengeRewardContent table = new Table_PersonalChallengeRewardContent();
                ReadValues(table, _valuesList, _keysList, valuesList);
                TableManager.AddPersonalChallengeRewardInfo(table);
            }
        }
    }
}
