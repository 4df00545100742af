/*
 * Represents an item dropped on the ground as an actor. Create stores the drop info and loads the
 * model that the model table names for dropItem.ModelID. IsPickUpRequested and CanReach are flags
 * set from outside. ReclaimItem runs the base reclaim, clears the drop info and sets the two flags
 * back to false and true.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 简单物件：地上的掉落物品。只有一个模型（掉落特效），没有动作与状态，走近后请求拾取。
    /// </summary>
    public class SimpleActor : Actor
    {
        private DropItemInfo m_iDropItem;
        private bool m_bPickUpRequested = false;
        private bool m_bCanReach = true;

        /// <summary>
        /// 掉落物品信息
        /// </summary>
        public DropItemInfo DropItem
        {
            get { return m_iDropItem; }
        }

        /// <summary>
        /// 已发出拾取请求，服务器回复失败前不再请求
        /// </summary>
        public bool IsPickUpRequested
        {
            get { return m_bPickUpRequested; }
            set { m_bPickUpRequested = value; }
        }

        /// <summary>
        /// 主角能否走到（寻路失败时标记为false）
        /// </summary>
        public bool CanReach
        {
            get { return m_bCanReach; }
            set { m_bCanReach = value; }
        }

        /// <summary>
        /// 记录掉落信息并加载掉落物的模型（dropItem.ModelID 指向模型表）。
        /// </summary>
        public void Create(SpiritInfo data, DropItemInfo dropItem)
        {
            // The drop info is stored before the checks, so DropItem stays set even when no model
            // can be loaded.
            m_iDropItem = dropItem;
            if (ActorModule == null || dropItem == null)
            {
                return;
            }
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(dropItem.ModelID);
            if (modelInfo == null)
            {
                return;
            }
            // The callback is registered before the load starts, so it is already in place
            // whenever the resource arrives.
            ActorModule.SetLoadResCallBack(OnLoadResourceSucceedEvent);
            ActorModule.LoadResUrl = modelInfo.strFileName;
            ActorModule.VLoadResource(modelInfo.strFileName, false);
        }

        public override void ReclaimItem()
        {
            base.ReclaimItem();
            m_iDropItem = null;
            m_bPickUpRequested = false;
            m_bCanReach = true;
        }
    }
}
