/*
 * Applies seven XuanShang server replies. Each one is a Command_xuanShangData whose al list
 * carries values by position. The data reply fills the XuanShangTaskInfo singleton, the open reply
 * passes four values straight to the window manager, and the refresh reply appends task entries.
 * The star and save replies keep the window manager's starInfo and saveInfo dictionaries, keyed by
 * star id and save rid, in step with the server. The two update replies then tell the window
 * through rev65050 or rev65051, with 0 for removed, 1 for changed and 2 for added.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    public class UIXuanShangNetLogic : TLogicBase
    {
        public UIXuanShangNetLogic()
        {

        }

        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            switch (msCommandSys.cmd)
            {
                case 65041:   //回复悬赏悬赏数据
                    rev65041(msCommandSys);
                    return true;
                case 65045:    //回复打开悬赏界面
                    rev65045(msCommandSys);
                    return true;
                case 65046:     //回复悬赏刷新
                    rev65046(msCommandSys);
                    return true;
                case 65048: //回复悬赏星级数据
                    rev65048(msCommandSys);
                    return true;
                case 65049:    //回复悬赏收藏数据
                    rev65049(msCommandSys);
                    return true;
                case 65050:     //回复更新悬赏星级
                    rev65050(msCommandSys);
                    return true;
                case 65051:     //回复更新悬赏收藏
                    rev65051(msCommandSys);
                    return true;
                default:
                    return false;
            }
        }


        //打开悬赏数据
        private void rev65041(CommandSys cmd)
        {
            Command_xuanShangData messageBack = (Command_xuanShangData)cmd;
            // Positions 0 to 7 are id, pinZhi, useYB, useItemNum, exp, dq, nextExp and nextDQ.
            // Each value goes through ToString and int.Parse, so it must print as an integer.
            XuanShangTaskInfo.GetInstance().id = int.Parse(messageBack.al[0].ToString());
            XuanShangTaskInfo.GetInstance().pinZhi = (byte)(int.Parse(messageBack.al[1].ToString()));
            XuanShangTaskInfo.GetInstance().useYB = int.Parse(messageBack.al[2].ToString());
            XuanShangTaskInfo.GetInstance().useItemNum = int.Parse(messageBack.al[3].ToString());
            XuanShangTaskInfo.GetInstance().exp = int.Parse(messageBack.al[4].ToString());
            XuanShangTaskInfo.GetInstance().dq = int.Parse(messageBack.al[5].ToString());
            XuanShangTaskInfo.GetInstance().nextExp = int.Parse(messageBack.al[6].ToString());
            XuanShangTaskInfo.GetInstance().nextDQ = int.Parse(messageBack.al[7].ToString());

            // The window is told only after all eight fields are written.
            XuanShangWindowManage.GetInstance().rev65041();
        }

        //打开悬赏界面
        private void rev65045(CommandSys cmd)
        {
            Command_xuanShangData messageBack = (Command_xuanShangData)cmd;

            // Positions 0 and 1 are cast to byte; positions 2 and 3 stay int.
            XuanShangWindowManage.GetInstance().rev65045((byte)(int.Parse(messageBack.al[0].ToString())),(byte)(int.Parse(messageBack.al[1].ToString())), int.Parse(messageBack.al[2].ToString()), int.Parse(messageBack.al[3].ToString()));
        }

        //悬赏任务刷新
        private void rev65046(CommandSys cmd)
        {
            Command_xuanShangData messageBack = (Command_xuanShangData)cmd;
            for (int i = 0; i < messageBack.al.Count; i++)
            {
                // Entries are appended to whatever the list already holds. An element that is not
                // a XuanShangTaskList is added as null.
                XuanShangWindowManage.GetInstance().xuanShangTaskList.Add(messageBack.al[i] as XuanShangTaskList);
            }
        }

        //接受悬赏星级数据
        private void rev65048(CommandSys cmd)
        {
            Command_xuanShangData messageBack = (Command_xuanShangData)cmd;
            for (int i = 0; i < messageBack.al.Count; i++)
            {
                XuanShangStarInfo _starInfo = messageBack.al[i] as XuanShangStarInfo;
                // Upsert by id: a known id is overwritten and a new one is added. This path does
                // not notify the window.
                if (XuanShangWindowManage.GetInstance().starInfo.ContainsKey(_starInfo.id))
                {
                    XuanShangWindowManage.GetInstance().starInfo[_starInfo.id] = _starInfo;
                }
                else
                {
                    XuanShangWindowManage.GetInstance().starInfo.Add(_starInfo.id, _starInfo);
                }
            }
        }

        //接受悬赏收藏数据
        private void rev65049(CommandSys cmd)
        {
            Command_xuanShangData messageBack = (Command_xuanShangData)cmd;
            // Position 0 is a count value, not an entry. Entries start at position 1, so a list of
            // one element only sets lostThankNum.
            XuanShangWindowManage.GetInstance().lostThankNum = int.Parse(messageBack.al[0].ToString());
            if (messageBack.al.Count > 1)
            {
                for (int i = 1; i < messageBack.al.Count; i++)
                {
                    XuanShangSaveInfo _saveInfo = messageBack.al[i] as XuanShangSaveInfo;
                    if (XuanShangWindowManage.GetInstance().saveInfo.ContainsKey(_saveInfo.rid))
                    {
                        XuanShangWindowManage.GetInstance().saveInfo[_saveInfo.rid] = _saveInfo;
                    }
                    else
                    {
                        XuanShangWindowManage.GetInstance().saveInfo.Add(_saveInfo.rid, _saveInfo);
                    }
                }
            }
        }
        //更新悬赏星级
        private void rev65050(CommandSys cmd)
        {
            Command_xuanShangData messageBack = (Command_xuanShangData)cmd;
            XuanShangStarInfo _starInfo = messageBack.al[1] as XuanShangStarInfo;
            // Position 0 is the operation: 2 removes the entry at position 1 by its id, and any
            // other value replaces or adds it. Removing an unknown id neither changes the
            // dictionary nor notifies the window.
            if (int.Parse(messageBack.al[0].ToString()) == 2)
            {
                if (XuanShangWindowManage.GetInstance().starInfo.ContainsKey(_starInfo.id))
                {
                    XuanShangWindowManage.GetInstance().starInfo.Remove(_starInfo.id);
                    XuanShangWindowManage.GetInstance().rev65050(0, _starInfo.id);
                }
            }
            else 
            {
                if (XuanShangWindowManage.GetInstance().starInfo.ContainsKey(_starInfo.id))
                {
                    XuanShangWindowManage.GetInstance().starInfo[_starInfo.id] = _starInfo;
                    XuanShangWindowManage.GetInstance().rev65050(1, _starInfo.id);
                }
                else
                {
                    XuanShangWindowManage.GetInstance().starInfo.Add(_starInfo.id, _starInfo);
                    XuanShangWindowManage.GetInstance().rev65050(2, _starInfo.id);
                }
            }
        }
        //更新悬赏收藏
        private void rev65051(CommandSys cmd)
        {
            Command_xuanShangData messageBack = (Command_xuanShangData)cmd;
            // Position 1 is the operation and position 2 the rid. 2 removes the entry; anything
            // else updates or adds it using positions 3 to 9.
            if (int.Parse(messageBack.al[1].ToString()) == 2)
            {
                if (XuanShangWindowManage.GetInstance().saveInfo.ContainsKey(int.Parse(messageBack.al[2].ToString())))
                {
                    XuanShangWindowManage.GetInstance().saveInfo.Remove(int.Parse(messageBack.al[2].ToString()));
                    XuanShangWindowManage.GetInstance().rev65051(0, int.Parse(messageBack.al[2].ToString()));
                }
            }
            else
            {
                if (XuanShangWindowManage.GetInstance().saveInfo.ContainsKey(int.Parse(messageBack.al[2].ToString())))
                {
                    // The stored object is changed in place, so anything already holding it sees
                    // the new values.
                    XuanShangSaveInfo _info = XuanShangWindowManage.GetInstance().saveInfo[int.Parse(messageBack.al[2].ToString())];
                    // These casts unbox, so each element must already be a boxed value of exactly
                    // that type, for example a byte at position 3. A boxed int there throws.
                    _info.type = (byte)messageBack.al[3];
                    _info.upStar = (byte)messageBack.al[4];
                    _info.roleID = (int)messageBack.al[5];
                    _info.name = (string)messageBack.al[6];
                    _info.lv = (int)messageBack.al[7];
                    _info.desc = (string)messageBack.al[8];
                    _info.isThank = (byte)messageBack.al[9];
                    XuanShangWindowManage.GetInstance().rev65051(1, int.Parse(messageBack.al[2].ToString()));
                }
                else
                {
                    XuanShangSaveInfo _info = new XuanShangSaveInfo();
                    // Here the rid is unboxed as an int rather than parsed, so position 2 must be
                    // a boxed int.
                    _info.rid = (int)messageBack.al[2];
                    _info.type = (byte)messageBack.al[3];
                    _info.upStar = (byte)messageBack.al[4];
                    _info.roleID = (int)messageBack.al[5];
                    _info.name = (string)messageBack.al[6];
                    _info.lv = (int)messageBack.al[7];
                    _info.desc = (string)messageBack.al[8];
                    _info.isThank = (byte)messageBack.al[9];
                    XuanShangWindowManage.GetInstance().saveInfo.Add(_info.rid,_info);
                    XuanShangWindowManage.GetInstance().rev65051(2, _info.rid);
                }
            }
        }
    }
}
