namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 键值对数据，如魔能：key 为镶嵌类型，val 为数值
    /// </summary>
    public class ProData
    {
        public int key;
        public float val;
    }
}
