using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The prompt that offers newly obtained equipment and newly activated skills. New entries
    /// queue up; the prompt shows the first while any is queued.
    /// </summary>
    public class NewEquipWindowManager : BaseUIWindowManager
    {
        private static NewEquipWindowManager instance;

        private List<NewEquipYinDaoVo> newEquipList = new List<NewEquipYinDaoVo>();
        private List<NewSkillYinDaoVo> newSkillList = new List<NewSkillYinDaoVo>();

        public static NewEquipWindowManager GetInstance()
        {
            if (instance == null)
            {
                instance = new NewEquipWindowManager();
                instance.VInit();
            }
            return instance;
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/NewEquipWindow";
            CanShowFullScreen = true;
        }

        /// <summary>
        /// Queues equipment not queued yet (by uuid) and shows the prompt.
        /// </summary>
        public void AddNewEquip(List<NewEquipYinDaoVo> vos)
        {
            for (int i = 0; i < vos.Count; i++)
            {
                if (!newEquipList.Exists(v => v.uuid == vos[i].uuid))
                {
                    newEquipList.Add(vos[i]);
                }
            }
            ShowPrompt();
        }

        /// <summary>
        /// Queues a newly activated skill not queued yet and shows the prompt.
        /// </summary>
        public void AddNEewSkill(NewSkillYinDaoVo vo)
        {
            if (!newSkillList.Exists(v => v.id == vo.id))
            {
                newSkillList.Add(vo);
            }
            ShowPrompt();
        }

        /// <summary>
        /// The backpack changed: equipment no longer in it is dropped from the queue, and the
        /// prompt closes when nothing is left.
        /// </summary>
        public void BackPackItemChange()
        {
            newEquipList.RemoveAll(v => PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByUuid(v.uuid) == null);
            if (newEquipList.Count == 0 && newSkillList.Count == 0 && IsOpen)
            {
                Close();
            }
        }

        private void ShowPrompt()
        {
            if (!IsOpen)
            {
                Open();
            }
        }
    }
}
