/*
 * Specializes Pawn for NPCs that give and receive quests. After its base model module loads, the
 * NPC idles, applies buffs and its skin, then scans the player's current tasks for those this NPC
 * accepts or receives, storing them in npcTaskList. From those tasks' states it picks one marker
 * state and attaches at most one of three marker model components to the pawn module, removing the
 * others. Releasing the pawn removes all three markers, and reclaiming it clears the task list and
 * marker state.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game {
    public class NpcPawn : Pawn
    {
        /// <summary>
        /// Holds tasks from the player's list whose accept or deliver NPC lists include this NPC,
        /// keyed by questId, and is rebuilt on each UpdateTaskState call.
        /// </summary>
        public Dictionary<int, Table_TaskContent> npcTaskList = new Dictionary<int, Table_TaskContent>();

        /// <summary>
        /// Current marker state as an NpcTaskState value cast to int; it is -1 before the first
        /// UpdateTaskState and after ReclaimItem.
        /// </summary>
        private int m_nCurNpcState = -1;
        /// <summary>
        /// Marker model ids looked up in the model table, in the order LoadTaskEffect uses: index 0
        /// for AcceptFlag, 1 for IngFlag, 2 for FormerFlag.
        /// </summary>
        private int[] effIdArray = new int[] { 20006, 20004, 20005 };

        public NpcPawn()
        {

        }

        int curNpcState
        {
            get
            {
                return m_nCurNpcState;
            }
            set
            {
                if (m_nCurNpcState != value)
                {
                    m_nCurNpcState = value;
                }
            }
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }
        /// <summary>
        /// Always registers on the NpcUnit layer; the argument and its MonsterUnit default are not
        /// used.
        /// </summary>
        public override void Create(int layer = (int)LayerKind.MonsterUnit)
        {
            base.Create((int)LayerKind.NpcUnit);
        }

        protected override void ChangeAvater()
        {
            if (CanChangeAvatar())
            {
                Table_ModelInfo bodyModelMeta = this.Data.bodyModelMeta;
                //整体
                SimpleChangeSkin(bodyModelMeta.zhiye, bodyModelMeta.equip, bodyModelMeta.bones);
                PawnModule.ChangeAvatarOK();
            }
            else
            {
            }
        }

        protected override void OnLoadResourceSucceedEvent(int nModuleType)
        {
            base.OnLoadResourceSucceedEvent(nModuleType);
            if (nModuleType == (int)PawnModuleType.PMT_BASE)
            {
                // Unlike monsters, NPCs do not pick an animation from their state here; they
                // always loop the stand clip.
                CrossFade(PawnAnimationName.ANI_STAND, WrapMode.Loop, 0.3f);
            }
            Data.buffsInfo.CreateBuffEffect(Data.IndexID);
            ChangeAvater();
            // Task markers are refreshed on every module load, so a reloaded model gets its marker
            // back.
            UpdateTaskState();
        }

        public override void VRelease()
        {
            Table_ModelInfo meta = null;
            // All three marker components are removed whether or not one is attached, and this
            // happens before the base release runs.
            if (this.PawnModule != null)
            {
                for (int i = 0; i < effIdArray.Length; i++)
                {
                    meta = TableManager.GetModelInfo(effIdArray[i]);
                    if (meta != null)
                    {
                        this.PawnModule.DelHumCom(meta.strFileName);
                    }
                }
            }

            base.VRelease();
        }

        public void UpdateTaskState()
        {
            // An NPC with no entry in the NPC table keeps its previous task list and marker.
            Table_NpcContent nc = TableManager.GetNpcConfig(this.Data.ModelID);
            if (nc == null)
            {
                return;
            }
            npcTaskList.Clear();
            List<Table_TaskContent> heroTaskLst = new List<Table_TaskContent>(PlayerGameInfo.GetInst().THeroTaskList.Values);
            for (int i = 0; i < heroTaskLst.Count; i++)
            {
                Table_TaskContent heroTask = heroTaskLst[i];
                bool addFlag = false;
                for (int j = 0; j < heroTask.acceptNpcList.Count; j++)
                {
                    NpcInfo npcInfo = heroTask.acceptNpcList[j];
                    if (nc.id == npcInfo.NpcId)
                    {
                        addFlag = true;
                        break;
                    }
                }

                for (int j = 0; j < heroTask.deliverNpcList.Count; j++)
                {
                    NpcInfo npcInfo = heroTask.deliverNpcList[j];
                    if (nc.id == npcInfo.NpcId)
                    {
                        addFlag = true;
                        break;
                    }
                }

                // A task that names this NPC as both accepter and deliverer is still added only
                // once; questIds must differ across the player's tasks, because Dictionary.Add
                // throws on a repeated key.
                if (addFlag)
                {
                    npcTaskList.Add(heroTask.questId, heroTask);
                }
            }

            // Once any task sets a flag to 1, it stays set; each break only ends the scan of that
            // task's NPC list.
            int FormerFlag = 0;
            int AcceptFlag = 0;
            int IngFlag = 0;
            List<Table_TaskContent> list = new List<Table_TaskContent>(npcTaskList.Values);
            for (int taskIndex = 0; taskIndex < list.Count; taskIndex++)
            {
                Table_TaskContent task = list[taskIndex];
                List<NpcInfo> acceptNpcsAry = task.acceptNpcList;
                for (int i = 0; i < acceptNpcsAry.Count; i++)
                {
                    NpcInfo npcInfo = acceptNpcsAry[i];
                    if (npcInfo.NpcId == nc.id)
                    {

                        // Accepting counts only for tasks in WAIT_ALL. Delivering counts as in
                        // progress for WAIT_PROCESS or PROCESS_FAILED, and as ready to hand in for
                        // WAIT_COMMIT.
                        if (task.taskState == (int)TaskState.WAIT_ALL)
                        {
                            AcceptFlag = 1;
                            break;
                        }
                    }
                }
                List<NpcInfo> deliverNpcsAry = new List<NpcInfo>(task.deliverNpcList);
                for (int i = 0; i < deliverNpcsAry.Count; i++)
                {
                    NpcInfo npcInfo = deliverNpcsAry[i];
                    if (npcInfo.NpcId == nc.id)
                    {
                        if (task.taskState == (int)TaskState.WAIT_PROCESS || task.taskState == (int)TaskState.PROCESS_FAILED)
                        {
                            IngFlag = 1;
                            break;
                        }
                        else if (task.taskState == (int)TaskState.WAIT_COMMIT)
                        {
                            FormerFlag = 1;
                            break;
                        }
                    }
                }
            }
            // FormerFlag takes priority over AcceptFlag, which takes priority over IngFlag: if one
            // task here is in WAIT_ALL and another here waits for commit, the NPC shows the
            // FormerFlag marker, effIdArray[2].
            if (FormerFlag == 1)
            {
                curNpcState = (int)NpcTaskState.FormerFlag;
                AcceptFlag = 0;
                IngFlag = 0;
            }
            else if (AcceptFlag == 1)
            {
                curNpcState = (int)NpcTaskState.AcceptFlag;
                FormerFlag = 0;
                IngFlag = 0;
            }
            else if (IngFlag == 1)
            {
                curNpcState = (int)NpcTaskState.IngFlag;
                FormerFlag = 0;
                AcceptFlag = 0;
            }
            else
            {
                curNpcState = (int)NpcTaskState.None;
            }
            LoadTaskEffect(curNpcState);
        }

        void LoadTaskEffect(int npcState)
        {
            // The value -1 matches no entry in effIdArray, so TalkFlag, None, MaxFlag and unknown
            // states remove every marker.
            int curEffId = -1;
            switch (npcState)
            {
                case (int)NpcTaskState.AcceptFlag:
                    curEffId = effIdArray[0];
                    break;
                case (int)NpcTaskState.IngFlag:
                    curEffId = effIdArray[1];
                    break;
                case (int)NpcTaskState.FormerFlag:
                    curEffId = effIdArray[2];
                    break;
                case (int)NpcTaskState.TalkFlag:
                    break;
                case (int)NpcTaskState.None:
                case (int)NpcTaskState.MaxFlag:
                    break;
                default:
                    break;
            }

            Table_ModelInfo meta = null;
            // With no pawn module, nothing is attached or removed; ids without a model table entry
            // are skipped.
            if (this.PawnModule != null)
            {
                for (int i = 0; i < effIdArray.Length; i++)
                {
                    meta = TableManager.GetModelInfo(effIdArray[i]);
                    if (meta != null)
                    {
                        // Adding the chosen marker and removing the other two keeps at most one
                        // marker on the pawn.
                        if (curEffId == effIdArray[i])
                        {
                            this.PawnModule.AddHumCom(meta.strFileName);
                        }
                        else
                        {
                            this.PawnModule.DelHumCom(meta.strFileName);
                        }
                    }
                }
            }
        }

        public override void ReclaimItem()
        {
            base.ReclaimItem();
            // Every field is reset to its initial value, so a reclaimed instance starts like a
            // newly constructed one.
            if (null == npcTaskList)
            {
                npcTaskList = new Dictionary<int, Table_TaskContent>();
            }
            else
            {
                npcTaskList.Clear();
            }
            m_nCurNpcState = -1;
            effIdArray = new int[] { 20006, 20004, 20005 };
        }
    }

}
