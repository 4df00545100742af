/*
 * Defines task data parsed from packed strings and the per-objective records built from them.
 * TaskReward.ReadTableInfo splits a reward string into limits and items.
 * FinishCondition.ReadTableInfo reads a condition type, then routes the remaining parts to a
 * single reader that fills the matching list of KillMonsterInfo, GatherInfo, CollectInfo,
 * DropInfo, TaskTalkInfo, ConvoyInfo, SearchInfo or ConditionInfo. The record types start zeroed,
 * and their UpInfoDate methods copy values between instances. Separators nest: '|' splits
 * sections, '$' splits entries and ',' splits fields, while the talk reader uses '##', '$$' and
 * '&' instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.GameInfo.Table
{
    /// <summary>
    /// The default ItemType of -1 is replaced when TaskReward.ReadTableInfo reads the type from the
    /// table.
    /// </summary>
    public class TaskItemInfo : ItemInfo
    {
        public TaskItemInfo()
        {
            this.ItemType = -1;
            this.ModelID = 0;
            this.ItemNum = 0;
            this.ItemIsBinding = false;
        }

        /// <summary>
        /// Copies type, model, count and binding only; Monster_count and CurrentPercenExp keep
        /// their current values.
        /// </summary>
        public void UpInfoDate(TaskItemInfo data)
        {
            this.ItemType = data.ItemType;
            this.ModelID = data.ModelID;
            this.ItemNum = data.ItemNum;
            this.ItemIsBinding = data.ItemIsBinding;
        }
    }

    /// <summary>
    /// Reward restrictions plus an item list parsed from one reward string; weddingLimit and both
    /// QingYuan levels stay 0 unless a type 3 limit is present.
    /// </summary>
    public class TaskReward
    {
        public string rewardName;
        public int industryLimit;
        public int weddingLimit;
        public int QingYuanMinLev;
        public int QingYuanMaxLev;
        /// <summary>
        /// ReadTableInfo appends to this list, so parsing twice into one instance doubles the
        /// items.
        /// </summary>
        public List<TaskItemInfo> itemList = new List<TaskItemInfo>();

        /// <summary>
        /// industryLimit stays -1 unless the reward string carries a type 2 limit.
        /// </summary>
        public TaskReward()
        {
            this.industryLimit = -1;
        }

        /// <summary>
        /// Expects 'limits|items'; the limits part may be empty, but a string without '|' makes
        /// parts[1] throw IndexOutOfRangeException.
        /// </summary>
        public void ReadTableInfo(string str)
        {
            string[] parts = str.Split('|');
            if (!string.IsNullOrEmpty(parts[0]))
            {
                // Limits are '$'-separated 'type,...' entries. Type 2 sets industryLimit from
                // field 1, type 3 sets weddingLimit, QingYuanMinLev and QingYuanMaxLev from fields
                // 1 to 3, and other types are ignored. For '2,5$3,1,10,20', the first entry reads
                // '5' and the second reads '1', '10' and '20'.
                string[] limits = parts[0].Split('$');
                for (int i = 0; i < limits.Length; ++i)
                {
                    string[] fields = limits[i].Split(',');
                    int limitType = TTools.GetIntFromString(fields[0]);
                    if (limitType == 2)
                    {
                        this.industryLimit = TTools.GetIntFromString(fields[1]);
                    }
                    else if (limitType == 3)
                    {
                        this.weddingLimit = TTools.GetIntFromString(fields[1]);
                        this.QingYuanMinLev = TTools.GetIntFromString(fields[2]);
                        this.QingYuanMaxLev = TTools.GetIntFromString(fields[3]);
                    }
                }
            }

            string[] items = parts[1].Split('$');
            for (int i = 0; i < items.Length; ++i)
            {
                // Blank entries, such as the one a trailing '$' leaves, are skipped.
                if (items[i] == null || items[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] fields = items[i].Split(',');
                TaskItemInfo info = new TaskItemInfo();
                info.ItemType = TTools.GetIntFromString(fields[0]);
                info.ModelID = TTools.GetIntFromString(fields[1]);
                info.ItemNum = TTools.GetIntFromString(fields[2]);
                // Type 1 items carry six fields (type, model, count, Monster_count,
                // CurrentPercenExp, binding); every other type carries four, with binding in field
                // 3. Any nonzero binding value counts as bound, so '0,1001,3,1' reads '1001' as
                // the model, '3' as the count and sets the bound flag.
                if (info.ItemType == 1)
                {
                    info.Monster_count = TTools.GetIntFromString(fields[3]);
                    info.CurrentPercenExp = TTools.GetIntFromString(fields[4]);
                    info.ItemIsBinding = TTools.GetIntFromString(fields[5]) != 0;
                }
                else
                {
                    info.ItemIsBinding = TTools.GetIntFromString(fields[3]) != 0;
                }
                this.itemList.Add(info);
            }
        }
    }

    /// <summary>
    /// A parsed completion requirement; fctype selects which list ReadTableInfo fills, and the
    /// other lists stay empty.
    /// </summary>
    public class FinishCondition
    {
        public int fctype;
        public int num;
        public int level;
        /// <summary>
        /// Stays -1 until ReadKillMonster reads field 5.
        /// </summary>
        public int countType = -1;
        public int wrong = -1;
        public List<KillMonsterInfo> killMonsterList = new List<KillMonsterInfo>();
        public List<GatherInfo> gatherThingsList = new List<GatherInfo>();
        public List<CollectInfo> collectList = new List<CollectInfo>();
        public List<DropInfo> dropList = new List<DropInfo>();
        public List<TaskTalkInfo> talkDialogList = new List<TaskTalkInfo>();
        public List<SearchInfo> searchList = new List<SearchInfo>();
        public List<ConvoyInfo> convoyList = new List<ConvoyInfo>();
        public List<ConditionInfo> inputConditionList = new List<ConditionInfo>();
        public List<QuestionInfo> questionList = new List<QuestionInfo>();

        public void ReadTableInfo(string str)
        {
            // Field 0 is the condition type, and the meaning of the remaining fields depends on
            // it; type 8 and any unlisted type read nothing further.
            string[] parts = str.Split('|');
            this.fctype = TTools.GetIntFromString(parts[0]);
            switch (this.fctype)
            {
                case 1:
                    ReadKillMonster(parts);
                    break;
                case 2:
                    ReadGather(parts);
                    break;
                case 3:
                    ReadCollect(parts);
                    break;
                case 4:
                    ReadDrop(parts);
                    break;
                case 5:
                    ReadTalk(parts);
                    break;
                case 6:
                    ReadConvoy(parts);
                    break;
                case 7:
                    ReadSearch(parts);
                    break;
                case 8:
                    break;
                case 9:
                    ReadCondition(parts);
                    break;
                case 10:
                    ReadQuestion(parts);
                    break;
            }
        }

        /// <summary>
        /// Called only for fctype 1.
        /// </summary>
        private void ReadKillMonster(string[] array)
        {
            // Field 5 picks the form: 0 means field 6 lists each monster, and any other value
            // means a single aggregated target built from fields 1 and 4.
            this.countType = TTools.GetIntFromString(array[5]);
            if (this.countType == 0)
            {
                // Entries are '$'-separated 'model,count,scene,x,y' lists, so
                // '300,10,2,50,60$301,5,2,70,80' adds two targets. Empty entries are not skipped
                // here, so a trailing '$' makes fields[1] throw IndexOutOfRangeException.
                string[] entries = array[6].Split('$');
                for (int i = 0; i < entries.Length; ++i)
                {
                    string[] fields = entries[i].Split(',');
                    KillMonsterInfo info = new KillMonsterInfo();
                    info.m_nModeId = TTools.GetIntFromString(fields[0]);
                    info.countNum = TTools.GetIntFromString(fields[1]);
                    info.scenceId = TTools.GetIntFromString(fields[2]);
                    info.m_nPosX = TTools.GetIntFromString(fields[3]);
                    info.m_nPosY = TTools.GetIntFromString(fields[4]);
                    this.killMonsterList.Add(info);
                }
            }
            else
            {
                // Cleared so the single entry replaces any earlier targets; that entry carries
                // only the count from field 4 and the level from field 1, with model, scene and
                // position left at 0.
                this.killMonsterList.Clear();
                this.num = TTools.GetIntFromString(array[4]);
                this.level = TTools.GetIntFromString(array[1]);
                KillMonsterInfo info = new KillMonsterInfo();
                info.countNum = this.num;
                info.level = this.level;
                this.killMonsterList.Add(info);
            }
        }

        private void ReadGather(string[] array)
        {
            string[] entries = array[1].Split('$');
            for (int i = 0; i < entries.Length; ++i)
            {
                // Each entry is 'id,scene,x,y,count'; for example, '7,2,100,200,3' adds one entry
                // with count '3'.
                string[] fields = entries[i].Split(',');
                GatherInfo info = new GatherInfo();
                info.id = TTools.GetIntFromString(fields[0]);
                info.scenceId = TTools.GetIntFromString(fields[1]);
                info.m_nPosX = TTools.GetIntFromString(fields[2]);
                info.m_nPosY = TTools.GetIntFromString(fields[3]);
                info.countNum = TTools.GetIntFromString(fields[4]);
                this.gatherThingsList.Add(info);
            }
        }

        private void ReadCollect(string[] array)
        {
            // Entries are 'itemId,count' pairs separated by '$'.
            string[] entries = array[1].Split('$');
            for (int i = 0; i < entries.Length; ++i)
            {
                string[] fields = entries[i].Split(',');
                CollectInfo info = new CollectInfo();
                info.itemId = TTools.GetIntFromString(fields[0]);
                info.countNum = TTools.GetIntFromString(fields[1]);
                this.collectList.Add(info);
            }
        }

        private void ReadDrop(string[] array)
        {
            // Each '$'-separated entry must hold seven fields: monster, item, count, rate, scene,
            // x, y.
            string[] entries = array[1].Split('$');
            for (int i = 0; i < entries.Length; ++i)
            {
                string[] fields = entries[i].Split(',');
                DropInfo info = new DropInfo();
                info.monsterId = TTools.GetIntFromString(fields[0]);
                info.itemId = TTools.GetIntFromString(fields[1]);
                info.countNum = TTools.GetIntFromString(fields[2]);
                info.rate = TTools.GetIntFromString(fields[3]);
                info.senceId = TTools.GetIntFromString(fields[4]);
                info.m_nPosX = TTools.GetIntFromString(fields[5]);
                info.m_nPosY = TTools.GetIntFromString(fields[6]);
                this.dropList.Add(info);
            }
        }

        private void ReadTalk(string[] array)
        {
            // Talks are separated by '##', and empty ones are skipped. Each talk has four
            // '$$'-separated sections: the title, '&'-separated NPC lines, '&'-separated player
            // lines, and 'npcId,scene,x,y'. For 'Hello$$Hi&Bye$$Ok$$12,3,40,50', the NPC gets two
            // lines and the player gets one.
            string[] talks = array[1].Split(new string[] { "##" }, StringSplitOptions.None);
            for (int i = 0; i < talks.Length; ++i)
            {
                if (string.IsNullOrEmpty(talks[i]))
                {
                    continue;
                }
                string[] sections = talks[i].Split(new string[] { "$$" }, StringSplitOptions.None);
                TaskTalkInfo info = new TaskTalkInfo();
                // Fewer than four sections makes sections[1], [2] or [3] throw
                // IndexOutOfRangeException.
                info.titel = sections[0];
                info.thenpcDialog = sections[1].Split('&');
                info.playerDialog = sections[2].Split('&');
                string[] npcFields = sections[3].Split(',');
                info.talkNpc.NpcId = TTools.GetIntFromString(npcFields[0]);
                info.talkNpc.sceneId = TTools.GetIntFromString(npcFields[1]);
                info.talkNpc.m_nPosX = TTools.GetIntFromString(npcFields[2]);
                // Any '#' left in the y field is removed before parsing, so '50#' reads as '50'.
                info.talkNpc.m_nPosY = TTools.GetIntFromString(npcFields[3].Replace("#", string.Empty));
                this.talkDialogList.Add(info);
            }
        }

        private void ReadConvoy(string[] array)
        {
            // Only the first field of each entry, the model id, is read.
            string[] entries = array[1].Split('$');
            for (int i = 0; i < entries.Length; ++i)
            {
                string[] fields = entries[i].Split(',');
                ConvoyInfo info = new ConvoyInfo();
                info.m_nModeId = TTools.GetIntFromString(fields[0]);
                this.convoyList.Add(info);
            }
        }

        private void ReadSearch(string[] array)
        {
            string[] entries = array[1].Split('$');
            for (int i = 0; i < entries.Length; ++i)
            {
                string[] fields = entries[i].Split(',');
                SearchInfo info = new SearchInfo();
                // placeID is read with GetByteFromString to fit its byte field; the remaining five
                // fields are scene, x, y, radius and stayTime.
                info.placeID = TTools.GetByteFromString(fields[0]);
                info.scenceID = TTools.GetIntFromString(fields[1]);
                info.m_nPosX = TTools.GetIntFromString(fields[2]);
                info.m_nPosY = TTools.GetIntFromString(fields[3]);
                info.radius = TTools.GetIntFromString(fields[4]);
                info.stayTime = TTools.GetIntFromString(fields[5]);
                this.searchList.Add(info);
            }
        }

        private void ReadCondition(string[] array)
        {
            // Keeps field 1 as raw text in valStr and reads field 4 as OptType; fields 2 and 3 are
            // not read, and each call appends one entry.
            ConditionInfo info = new ConditionInfo();
            info.OptType = TTools.GetIntFromString(array[4]);
            info.valStr = array[1];
            this.inputConditionList.Add(info);
        }

        private void ReadQuestion(string[] array)
        {
        }
    }

    /// <summary>
    /// One dialogue step built by ReadTalk; talkState starts at 0 and is copied by UpInfoDate, but
    /// the parser never sets it.
    /// </summary>
    public class TaskTalkInfo
    {
        public NpcInfo talkNpc;
        public string titel;
        public string[] thenpcDialog;
        public string[] playerDialog;
        public int talkState;

        /// <summary>
        /// Starts with its own NpcInfo and empty dialog arrays, so ReadTalk can set talkNpc fields
        /// without creating one first.
        /// </summary>
        public TaskTalkInfo()
        {
            this.talkNpc = new NpcInfo();
            this.titel = string.Empty;
            this.thenpcDialog = new string[0];
            this.playerDialog = new string[0];
            this.talkState = 0;
        }

        /// <summary>
        /// Assigns references, so both instances then share the same NpcInfo and dialog arrays, and
        /// changing one's talkNpc changes the other's.
        /// </summary>
        public void UpInfoDate(TaskTalkInfo data)
        {
            this.talkNpc = data.talkNpc;
            this.titel = data.titel;
            this.thenpcDialog = data.thenpcDialog;
            this.playerDialog = data.playerDialog;
            this.talkState = data.talkState;
        }
    }

    public class GatherInfo
    {
        public int id;
        public int scenceId;
        public int m_nPosX;
        public int m_nPosY;
        public int countNum;
        /// <summary>
        /// Starts at 0 and is set by none of the readers above; only UpInfoDate copies it.
        /// </summary>
        public int haveNum;
        public float continuedTime;

        public GatherInfo()
        {
            this.id = 0;
            this.scenceId = 0;
            this.m_nPosX = 0;
            this.m_nPosY = 0;
            this.countNum = 0;
            this.haveNum = 0;
            this.continuedTime = 0f;
        }

        /// <summary>
        /// Copies every field except continuedTime.
        /// </summary>
        public void UpInfoDate(GatherInfo data)
        {
            this.id = data.id;
            this.scenceId = data.scenceId;
            this.m_nPosX = data.m_nPosX;
            this.m_nPosY = data.m_nPosY;
            this.countNum = data.countNum;
            this.haveNum = data.haveNum;
        }
    }

    public class CollectInfo
    {
        public int itemId;
        public int countNum;
        public int haveNum;

        public CollectInfo()
        {
            this.itemId = 0;
            this.countNum = 0;
            this.haveNum = 0;
        }

        public void UpInfoDate(CollectInfo data)
        {
            this.itemId = data.itemId;
            this.countNum = data.countNum;
            this.haveNum = data.haveNum;
        }
    }

    public class SearchInfo
    {
        public int scenceID;
        public int m_nPosX;
        public int m_nPosY;
        public int radius;
        public int stayTime;
        public bool state;
        public byte placeID;
        public List<string> searchNameList = new List<string>();

        public SearchInfo()
        {
            this.scenceID = 0;
            this.m_nPosX = 0;
            this.m_nPosY = 0;
            this.radius = 0;
            this.state = false;
            this.placeID = 0;
            this.searchNameList.Clear();
        }

        /// <summary>
        /// Leaves stayTime and state unchanged, and shares data's searchNameList rather than
        /// copying its items.
        /// </summary>
        public void UpInfoDate(SearchInfo data)
        {
            this.scenceID = data.scenceID;
            this.m_nPosX = data.m_nPosX;
            this.m_nPosY = data.m_nPosY;
            this.radius = data.radius;
            this.placeID = data.placeID;
            this.searchNameList = data.searchNameList;
        }
    }

    public class KillMonsterInfo
    {
        public int m_nModeId;
        public int scenceId;
        public int countNum;
        public int level;
        public int m_nPosX;
        public int m_nPosY;
        public int haveKilledNum;

        public KillMonsterInfo()
        {
            this.m_nModeId = 0;
            this.scenceId = 0;
            this.countNum = 0;
            this.m_nPosX = 0;
            this.m_nPosY = 0;
            this.level = 0;
            this.haveKilledNum = 0;
        }

        /// <summary>
        /// Copies every field except level, so an aggregated target's level is not carried over.
        /// </summary>
        public void UpInfoDate(KillMonsterInfo data)
        {
            this.m_nModeId = data.m_nModeId;
            this.scenceId = data.scenceId;
            this.countNum = data.countNum;
            this.m_nPosX = data.m_nPosX;
            this.m_nPosY = data.m_nPosY;
            this.haveKilledNum = data.haveKilledNum;
        }
    }

    public class ConvoyInfo
    {
        public int m_nModeId;
        public bool state;

        public ConvoyInfo()
        {
            this.m_nModeId = 0;
            this.state = false;
        }

        public void UpInfoDate(ConvoyInfo data)
        {
            this.m_nModeId = data.m_nModeId;
            this.state = data.state;
        }
    }

    public class QuestionInfo
    {
        public byte mulit;
        public string title;
        public string name;
        public byte questionId;
        public bool state;
        public List<AnswerInfo> AnswerList = new List<AnswerInfo>();

        public QuestionInfo()
        {
            this.mulit = 0;
            this.title = string.Empty;
            this.name = string.Empty;
            this.questionId = 0;
            this.state = false;
        }
    }

    public class AnswerInfo
    {
        public int id;
        public string content;
        public string actionStr;

        public AnswerInfo()
        {
            this.id = -1;
            this.content = string.Empty;
            this.actionStr = string.Empty;
        }
    }

    public class DropInfo
    {
        public int monsterId;
        public int itemId;
        public int rate;
        public int senceId;
        public int m_nPosX;
        public int m_nPosY;
        public int countNum;
        public int haveNum;

        public DropInfo()
        {
            this.monsterId = 0;
            this.itemId = 0;
            this.rate = 0;
            this.senceId = 0;
            this.m_nPosX = 0;
            this.m_nPosY = 0;
            this.countNum = 0;
            this.haveNum = 0;
        }

        public void UpInfoDate(DropInfo data)
        {
            this.monsterId = data.monsterId;
            this.itemId = data.itemId;
            this.rate = data.rate;
            this.senceId = data.senceId;
            this.m_nPosX = data.m_nPosX;
            this.m_nPosY = data.m_nPosY;
            this.countNum = data.countNum;
            this.haveNum = data.haveNum;
        }
    }

    public class ConditionInfo
    {
        public int OptType;
        public string valStr;

        public ConditionInfo()
        {
            this.OptType = 0;
            this.valStr = string.Empty;
        }
    }

    /// <summary>
    /// trackInfo is not initialised here and stays null until assigned.
    /// </summary>
    public class TaskTrackInfo
    {
        public string acceptNpcInfo;
        public string deliverNpcInfo;
        public StringBuilder trackInfo;
    }
}
