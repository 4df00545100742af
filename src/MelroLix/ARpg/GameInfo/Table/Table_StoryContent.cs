/*
 * Loads the story chapter table, turning each row after the header into a Table_StoryContent
 * stored in TableManager under its chapterId. Rows too short for the six columns but carrying
 * relation text are kept in _relationTable instead of being read as chapters. LoadTable takes no
 * callback and passes none to ReaderPList; it returns true or throws a TableException.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo.Table
{
    public class Table_StoryContent : TableContent
    {
        private static Dictionary<string, string> _keysList = new Dictionary<string, string>();

        /// <summary>
        /// 保留表字段顺序和文件一至
        /// </summary>
        private static Dictionary<int, string> _valuesList = new Dictionary<int, string>();

        /// <summary>
        /// Collects relation rows met during loading through TableContent.SetRelationTable. The
        /// dictionary is passed by ref, so that call may replace it.
        /// </summary>
        private static Dictionary<string, string> _relationTable = new Dictionary<string, string>();



        ///<summary>
        ///章节id
        ///</summary>
        public int chapterId;

        ///<summary>
        ///章节名称
        ///</summary>
        public string chapterName;

        ///<summary>
        ///章节开头旁白
        ///</summary>
        public string chapterNote;

        ///<summary>
        ///当前章节剧情任务id
        ///</summary>
        public string questIds;

        ///<summary>
        ///章节创建时点击弹出的任务id，当这条有值时questIds就要无值
        ///</summary>
        public int popQuestId;

        ///<summary>
        ///章节结束奖励
        ///</summary>
        public string chapterReward;

        /// <summary>
        /// Parameterless constructor used for each data row before ReadValues fills its members.
        /// </summary>
        public Table_StoryContent()
        {
        }
        /// <summary>
        /// 加载表数据前，初始化key值，以表的列名为key
        /// </summary>
        public static void InitKeyValue()
        {
            _keysList.Add("chapterId", "chapterId");
            _keysList.Add("chapterName", "chapterName");
            _keysList.Add("chapterNote", "chapterNote");
            _keysList.Add("questIds", "questIds");
            _keysList.Add("popQuestId", "popQuestId");
            _keysList.Add("chapterReward", "chapterReward");

        }

        public static bool LoadTable(string text)
        {
            if (!TableManager.ReaderPList(text, SerializableTable)) throw TableException.ErrorReader("Load File{0} Fail!!!", "Table_StoryContent Read Error");
            return true;
        }

        public static void SerializableTable(string[] valuesList, string relationTable)
        {
            // Six columns are expected. A shorter row is kept as relation data when it has
            // relation text and fails the load otherwise.
            if (valuesList.Length < 6)
            {
                if (!string.IsNullOrEmpty(relationTable))
                {
                    TableContent.SetRelationTable(relationTable, ref  _relationTable);
                    return;
                }
                throw TableException.ErrorReader("Load {0} error as CodeSize:{1} not Equal DataSize:{2}", "Table_StoryContent Length Error", valuesList.Length, 6);
            }
            // The header row sets the column order and is not stored as a chapter.
            if (_valuesList.Count == 0)
            {
                InitKeyValue();
                SetValuesList(_valuesList, valuesList);
                return;
            }
            Table_StoryContent node = new Table_StoryContent();
            ReadValues(node, _valuesList, _keysList, valuesList);
            // Stored under chapterId; what happens to a repeated chapterId depends on
            // TableManager.AddStory.
            TableManager.AddStory(node.chapterId, node);

        }
    }
}
