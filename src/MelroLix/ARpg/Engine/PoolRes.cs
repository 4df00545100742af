/*
 * Holds the limit, preload and cull settings for one type of pool, copied field by field onto each
 * PrefabPool in ObjectPoolManager.
 */
namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// PoolRes.cs 不同类型下的对象限制创建情况
    /// </summary>
    public class PoolRes
    {
        //超过这个数量的销毁时不删除
        public bool limitFIFO = false;
        //销毁后当前创建的对象数大于设置数量就释放掉 默认为0
        public int cullAbove = 0;

        /// 下面作用
        //是否eneble，初始化的时候实例化一个
        public int preloadAmount = 1;
        //是否限制预制体实例化数量，默认为true 
        public bool limitInstances = true;
        //限制多少数量，默认为1
        public int limitAmount = 1;
        //自动增加limitAmount,如果需要将自动增加的数赋值给autoGrowthLimitAmount。 
        public bool autoGrowthLimitAmount = true;
        /// <summary>
        /// Copied to the pool together with autoGrowthLimitAmount.
        /// </summary>
        public int autoGrowthLANum = 1;
        //自动销毁可存在的对象 
        public bool cullDespawned = true;
        //销毁预制体的定时时间 
        public int cullDelay = 30;
        //每次销毁预制体时需要调用几次Destory方法 
        public int cullMaxPerPass = 5;
    }
}
