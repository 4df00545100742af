/*
 * Plain data; ItemInfo sums fValue over every entry that shares an nKey.
 */
namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 一条属性：属性键（编号同 ResourcesManager.GetPropertyName）、数值和可达到的上限增量
    /// </summary>
    public class PropInfo
    {
        public int nKey;
        public float fValue;
        public float fMaxValue;
    }
}
