/*
 * Handles only reply 69101. Each HongYanServerInfo in it is merged into
 * HongYanWindowManager.infoData by id, replacing any entry with the same id, and then six integer
 * values from the reply's list are passed to rev69101.
 */
namespace MelroLix.ARpg.Game
{
    using Net;
    using System;
    using System.Collections.Generic;

    public class UIHongYanNetLogic : TLogicBase
    {
        public UIHongYanNetLogic()
        {
        }

        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            if (msCommandSys.cmd != 69101)
            {
                return false;
            }
            this.rev69101(msCommandSys);
            return true;
        }

        private void rev69101(CommandSys cmd)
        {
            // Slot 0 holds the info list, and slots 1 to 5 hold boxed ints that are read below.
            object[] al = ((Command_xuanShangData) cmd).al.ToArray();
            List<HongYanServerInfo> list = al[0] as List<HongYanServerInfo>;
            int num = 0;
            while (num < list.Count)
            {
                HongYanServerInfo info = list[num];
                if (HongYanWindowManager.GetInstance().infoData.ContainsKey(info.id))
                {
                    HongYanWindowManager.GetInstance().infoData[info.id] = info;
                }
                else
                {
                    HongYanWindowManager.GetInstance().infoData.Add(info.id, info);
                }
                num++;
            }
            // The arguments are, in order, slots 5, 1, 4 and 2, then an id, then slot 3. The id is
            // that of the only info when the list has exactly one entry and 0 otherwise; a list of
            // three entries passes 0.
            HongYanWindowManager.GetInstance().rev69101((int) al[5], (int) al[1], (int) al[4], (int) al[2], (list.Count != 1) ? 0 : list[0].id, (int) al[3]);
        }
    }
}
