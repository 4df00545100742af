/*
 * Applies the cross-server panel data decoded by Recevie130007 to the KuaFuWindowManager
 * singleton, stores the reward list there, then refreshes the panel and main view.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// 命令码=130007 跨服UI信息
    /// </summary>
    public class Command_KuaFuUIData_Back_130007 : CommandSys
    {
        public List<KuaFuRewardData> list;
        public KuaFuUIData data;
        public override void DataProcessing()
        {
            base.DataProcessing();
            // UIData is replaced only when both the new data and the manager's existing UIData are
            // non-null; otherwise the old value stays and the refresh calls below still run.
            if (data!=null && KuaFuWindowManager.GetInst().UIData!=null)
            {
                KuaFuWindowManager.GetInst().UIData = data;
            }
            KuaFuWindowManager.GetInst().SetUIDataInwindow();
            KuaFuWindowManager.GetInst().RewardDataList = list;            
            KuaFuWindowManager.GetInst().UpdateUIPanel();
            KuaFuWindowManager.GetInst().MainViewDataRefresh();
        }
    }
}
