/*
 * Parses the NPC table so that each data row becomes a Table_NpcContent stored in TableManager
 * under its id. ReaderPList calls SerializableTable per row, and the first full row sets up the
 * static key maps and _valuesList. Later rows are read by ReadValues into raw string fields ending
 * in Temp. Those strings are then decoded in a fixed order into the direction, function list,
 * instance list, talk lines, NPCSoundContent entries and map flag, so an exception in any step
 * stops the row before AddNpcConfig is reached.
 */
using System;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// NPC表
    /// </summary>

    public class NPCSoundContent
    {
        /// <summary>
        /// One sound entry parsed from a semicolon-separated segment of the soundStr column. id,
        /// loop and randomPlay come from its first, second and third comma-separated numbers, and
        /// missing parts keep their defaults.
        /// </summary>
        public int id;
        /// <summary>
        /// Any non-zero number in the second position sets loop; 0 or a missing value leaves it
        /// false.
        /// </summary>
        public bool loop;
        public int randomPlay;   //对随机播放时，数值一样，既是1发1 的几率，数值不一样，既是1发3的几率，从前到后
    }

    public class Table_NpcContent : TableContent
    {
        public int head;
        public int body;
        public int banshenxiang;
        public string talk;
        public string name;
        public string chenghao;
        public string functionName;
        public int id;
        public int defaultDirection = 0;
        public int mapID;
        public int x;
        public int y;
        public bool isShowInMap;
        public string functionListTemp;
        public string duplicatListTemp;
        public string talklistTemp;
        public string soundPlayListTemp;
        public string model_visible;
        /// <summary>
        /// The Temp strings hold raw column text that SerializableTable decodes into typed fields;
        /// these two start as empty strings.
        /// </summary>
        public string defaultDirectionTemp = string.Empty;
        public string isShowInMapTemp = string.Empty;
        public string function_data;
        public string battleFields;

        /// <summary>
        /// Each instance starts with its own empty list, filled only by SerializableTable after
        /// ReadValues.
        /// </summary>
        public List<byte> functionList = new List<byte>();

        public List<int> duplicatList = new List<int>();

        public List<string> talklist = new List<string>();

        public List<NPCSoundContent> soundPlayList = new List<NPCSoundContent>();

        static Dictionary<string, string> _keysList = new Dictionary<string, string>();
        static Dictionary<int, string> _valuesList = new Dictionary<int, string>();
        static Dictionary<string, string> _relationTable = new Dictionary<string, string>();


        public static void InitKeyValue()
        {

            _keysList.Add("head", "head");
            _keysList.Add("body", "body");
            _keysList.Add("banshenxiang", "banshenxiang");
            _keysList.Add("talk", "talk");
            _keysList.Add("name", "name");
            _keysList.Add("chenghao", "chenghao");
            // Several column keys differ from their field names; for example, function_name fills
            // functionName and xianyin fills isShowInMapTemp.
            _keysList.Add("function_name", "functionName");
            _keysList.Add("id", "id");
            _keysList.Add("map_id", "mapID");
            _keysList.Add("x", "x");
            _keysList.Add("y", "y");
            _keysList.Add("default_direction", "defaultDirectionTemp");
            _keysList.Add("function", "functionListTemp");
            _keysList.Add("instances", "duplicatListTemp");
            _keysList.Add("talkdes", "talklistTemp");
            _keysList.Add("soundStr", "soundPlayListTemp");
            _keysList.Add("xianyin", "isShowInMapTemp");
            _keysList.Add("function_data", "function_data");
            _keysList.Add("model_visible", "model_visible");
            _keysList.Add("battleFields", "battleFields");

        }
        public static bool LoadTable(string text)
        {
            if (TableManager.ReaderPList(text, SerializableTable) == false)
            {
                throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_NpcContentTable_NpcContent Read Error");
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

            // A full NPC row needs at least 20 values, one per key. Shorter rows are relation text
            // when relationTable is set and an error otherwise.
            if (valuesList.Length < 20)
            {

                if (!string.IsNullOrEmpty(relationTable))
                {
                    SetRelationTable(relationTable, ref _relationTable);
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_NpcContent Length Error", valuesList.Length, 20);
            }

            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
            }
            else
            {
                Table_NpcContent table = new Table_NpcContent();
                ReadValues(table, _valuesList, _keysList, valuesList);

                #region 解析方法列表
                // An empty direction column keeps defaultDirection at 0; a non-empty, non-numeric
                // one makes int.Parse throw.
                string defaultDirectionTempStr = table.defaultDirectionTemp;
                if (defaultDirectionTempStr.Length > 0)
                {
                    table.defaultDirection = int.Parse(table.defaultDirectionTemp);
                }
                #endregion

                #region 解析方法列表
                string functionListTempStr = table.functionListTemp;

                // Items that fail byte.TryParse are dropped without error: "3,x,300,7" gives [3,
                // 7], since 300 is outside the byte range. An empty column gives an empty list.
                string[] functionListTempLink = functionListTempStr.Split(',');

                for (int i = 0; i < functionListTempLink.Length; i++)
                {
                    byte item = 0;
                    if (byte.TryParse(functionListTempLink[i], out item))
                    {
                        table.functionList.Add(item);
                    }
                }
                #endregion

                #region 解析副本列表
                string duplicatListTempStr = table.duplicatListTemp;

                // Uses the same tolerant parse as the function list but into int, so non-numeric
                // instance ids are skipped.
                string[] duplicatListTempLink = duplicatListTempStr.Split(',');

                for (int i = 0; i < duplicatListTempLink.Length; i++)
                {
                    int item = 0;
                    if (int.TryParse(duplicatListTempLink[i], out item))
                    {
                        table.duplicatList.Add(item);
                    }
                }
                #endregion

                #region 解析说话列表
                string talkListTempStr = table.talklistTemp;

                // Empty pieces are skipped: "hi||bye|" gives ["hi", "bye"].
                string[] talkListTempLink = talkListTempStr.Split('|');

                for (int i = 0; i < talkListTempLink.Length; i++)
                {
                    if (talkListTempLink[i].Length > 0)
                    {
                        table.talklist.Add(talkListTempLink[i]);
                    }
                }
                #endregion

                #region 解析npc音效播放列表
                string soundPlayListTempStr = table.soundPlayListTemp;

                // An empty sound column adds nothing; otherwise each ';' segment adds exactly one
                // NPCSoundContent.
                if (soundPlayListTempStr != string.Empty)
                {
                    string[] soundPlayListTempLink = soundPlayListTempStr.Split(';');

                    for (int i = 0; i < soundPlayListTempLink.Length; i++)
                    {
                        NPCSoundContent tempContent = new NPCSoundContent();

                        // Example: "12,1,3;15" gives {id 12, loop true, randomPlay 3} and {id 15,
                        // loop false, randomPlay 0}. These steps use int.Parse, so an empty
                        // segment, such as the one after a trailing ';', throws FormatException.
                        string[] data = soundPlayListTempLink[i].Split(',');
                        if (data.Length >= 1)
                        {
                            tempContent.id = int.Parse(data[0]);
                        }
                        if(data.Length >= 2)
                        {
                            tempContent.loop = int.Parse(data[1]) == 0 ? false : true;
                        }
                        if (data.Length >= 3)
                        {
                            tempContent.randomPlay = int.Parse(data[2]);
                        }
                        table.soundPlayList.Add(tempContent);
                    }
                }                
                #endregion

                #region 是否在小地图显示NPC图片
                // A value of 0 sets isShowInMap true and any other number sets it false. An empty
                // or non-numeric column makes int.Parse throw, so the NPC is never registered.
                table.isShowInMap = int.Parse(table.isShowInMapTemp) == 0;
                #endregion

                // Reached only after every decode step above has succeeded, and keyed by id.
                TableManager.AddNpcConfig(table.id, table);
            }
        }
    }
}
