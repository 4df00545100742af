using UnityEngine;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 常用技能 头像
    /// </summary>
    public class NearCommonSkill
    {
        public GameObject skillBtnObj;//技能按钮
        public bool isUsed;//是否使用
    }
}
