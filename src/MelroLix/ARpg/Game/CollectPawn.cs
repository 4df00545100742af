/*
 * Collectable scene object. Create stores the collect table row, and when the base model has
 * loaded it starts the before-collect loop and sets the quest marker. AddCaiJiEffect adds or
 * removes the marker by scanning the hero's executing collect tasks. StartCollect and StopCollect
 * switch the looping or final animation, and each replaces the stored row with the one passed in.
 * The pawn can never be attacked, and ReclaimItem drops the row when it goes back to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 采集物（草药、矿等）：按采集表播放采集前、采集中、采集后的动作；
    /// 主角有任务需要它时头顶显示任务进行中的标记。
    /// </summary>
    public class CollectPawn : Pawn
    {
        /// <summary>
        /// Model id of the in-progress quest marker, the same one NpcPawn shows.
        /// </summary>
        private const int TASK_MARK_MODEL_ID = 20004;

        private Table_CollectContent m_iConfig;

        /// <summary>
        /// 按采集表创建，config 为null时按模型编号查表
        /// </summary>
        public void Create(SpiritInfo data, Table_CollectContent config)
        {
            // The fallback lookup may also return null; PlayLoop then plays the stand animation.
            m_iConfig = config != null ? config : TableManager.GetCollectConfig(data.ModelID);
            Create((int)LayerKind.NpcUnit);
        }

        protected override void OnLoadResourceSucceedEvent(int nModuleType)
        {
            base.OnLoadResourceSucceedEvent(nModuleType);
            // Only the base module's load starts the animation and the marker.
            if (nModuleType == (int)PawnModuleType.PMT_BASE)
            {
                PlayLoop(m_iConfig != null ? m_iConfig.beforeSampling : null);
                AddCaiJiEffect();
            }
        }

        /// <summary>
        /// 主角有执行中的采集任务还需要它时显示任务标记，否则去掉
        /// </summary>
        public void AddCaiJiEffect()
        {
            // Nothing changes when the model row or the pawn module is missing.
            Table_ModelInfo mark = TableManager.GetModelInfo(TASK_MARK_MODEL_ID);
            if (PawnModule == null || mark == null)
            {
                return;
            }
            if (IsNeededByTask())
            {
                PawnModule.AddHumCom(mark.strFileName);
            }
            else
            {
                PawnModule.DelHumCom(mark.strFileName);
            }
        }

        /// <summary>
        /// 去掉任务标记
        /// </summary>
        public void RemoveEffectPer()
        {
            Table_ModelInfo mark = TableManager.GetModelInfo(TASK_MARK_MODEL_ID);
            if (PawnModule != null && mark != null)
            {
                PawnModule.DelHumCom(mark.strFileName);
            }
        }

        private bool IsNeededByTask()
        {
            // The task dictionary's values are copied into a list for the indexed loop.
            List<Table_TaskContent> tasks = new List<Table_TaskContent>(PlayerGameInfo.GetInst().THeroTaskList.Values);
            for (int i = 0; i < tasks.Count; i++)
            {
                FinishCondition condition = tasks[i].mFinishCondition;
                // Only executing tasks whose finish condition is collecting are checked.
                if (tasks[i].taskState != (int)TASKCONTENTTYPE.TASK_EXECUTE || condition == null
                    || condition.fctype != (int)FinishConditionType.CollecDone)
                {
                    continue;
                }
                for (int j = 0; j < condition.gatherThingsList.Count; j++)
                {
                    GatherInfo gather = (GatherInfo)condition.gatherThingsList[j];
                    // The pawn is needed while a gather entry has its model id and is short of its
                    // count, for example haveNum 2 of countNum 5.
                    if (gather.id == Data.ModelID && gather.haveNum < gather.countNum)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 开始被采集：循环播放采集中的动作
        /// </summary>
        public void StartCollect(Table_CollectContent config)
        {
            if (config != null)
            {
                m_iConfig = config;
                PlayLoop(config.sampling);
            }
        }

        /// <summary>
        /// 采集结束：完成时播放采集后的动作与消失特效，被打断时回到采集前的动作。
        /// </summary>
        public void StopCollect(bool finish, Table_CollectContent config)
        {
            // A null config leaves the animation and the marker as they are.
            if (config == null)
            {
                return;
            }
            m_iConfig = config;
            if (!finish)
            {
                PlayLoop(config.beforeSampling);
                return;
            }
            if (!string.IsNullOrEmpty(config.afterSampling))
            {
                // ClampForever holds the last frame after the one play.
                PlayOnce(config.afterSampling, 1f, WrapMode.ClampForever);
            }
            if (config.deadEffect > 0 && PawnModule != null)
            {
                PawnModule.VPlayEffect(config.deadEffect, PawnModule);
            }
            // After a finished collection the marker is always removed, whether it was needed or
            // not.
            RemoveEffectPer();
        }

        private void PlayLoop(string animName)
        {
            // A null or empty name falls back to the stand animation; each loop blends in over 0.3
            // seconds.
            CrossFade(string.IsNullOrEmpty(animName) ? PawnAnimationName.ANI_STAND : animName, WrapMode.Loop, 0.3f);
        }

        public override bool CanBeAttaced(bool showTip = false)
        {
            return false;
        }

        public override void ReclaimItem()
        {
            base.ReclaimItem();
            // The row is dropped so a pawn reused from the pool does not keep an old collect table
            // row.
            m_iConfig = null;
        }
    }
}
