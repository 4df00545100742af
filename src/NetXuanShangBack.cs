/*
 * Parses the server replies for the XuanShang feature and the loop-task windows. Eight of the
 * handlers copy their fields, in wire order, into the ArrayList of a new Command_xuanShangData
 * tagged with the message ID, and hand it to RegisterCommand, which passes it to FuncManager. The
 * entries carry no names, so they can only be told apart by position, and the order of the Add
 * calls matters. The 65102, 65104 and 65106 handlers instead write straight into
 * LoopTaskWindowManager or LoopTaskRewardManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NetXuanShangBack : MelroLix.ARpg.Net.TNetBack {
    public NetXuanShangBack() { }

    public override int[] RegistMsg() {
        // Every ID listed has a matching public Recevie method, so all eleven are registered.
        return new int[] { 65041, 65045, 65046, 65047, 65048, 65049, 65050, 65051, 65102, 65104, 65106 };	//发布悬赏结果 ; //拒绝帮忙结果 ; //悬赏任务 ; //刷新悬赏任务 ; //悬赏明星 ; //已发布悬赏列表 ; //悬赏明星详情 ; //帮助悬赏明星结果 ; //悬赏(互动)任务协议 ; //悬赏任务奖励协议 ; //悬赏任务失败
    }

    public void Recevie65041() {//发布悬赏结果
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65041;
        // ReadByte values are stored as boxed bytes and ReadInt values as boxed ints, so a
        // consumer must unbox each entry to the type read here.
        cmd.al.Add(ReadInt());								//悬赏id,  悬赏ID
        cmd.al.Add(ReadByte());								//悬赏结果,  1 成功 2,悬赏数量上限 3 ,字符有非法
        cmd.al.Add(ReadInt());								//已经发布的数量
        cmd.al.Add(ReadInt());								//悬赏数量上
        cmd.al.Add(ReadInt());                                //已经触发行为数
        cmd.al.Add(ReadInt());                                //悬赏任务次数限制阈值
        cmd.al.Add(ReadInt());                                //每次帮助任务数量
        cmd.al.Add(ReadInt());                                //悬赏明星CD

        RegisterCommand(cmd);
    }

    public void Recevie65045() {//拒绝帮忙结果
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65045;
        cmd.al.Add(ReadByte());								//悬赏任务类型
        cmd.al.Add(ReadByte());								//拒绝结果
        cmd.al.Add(ReadInt());                              //可接任务数量
        cmd.al.Add(ReadInt());                              //悬赏明星CD

        RegisterCommand(cmd);
    }

    public void Recevie65046() {//悬赏任务
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65046;
        // Only the task records go into al, not the count. A count of zero or less leaves al
        // empty.
        int count = ReadInt();
        for (int i = 0; i < count; i++) {
            XuanShangTaskList xst = new XuanShangTaskList();
            xst.id = ReadInt();								    //悬赏任务ID
            xst.pinZhi = ReadByte();							//悬赏任务品质
            xst.exp = ReadInt();								//悬赏任务经验
            xst.dq = ReadInt();								    //悬赏任务斗气
            cmd.al.Add(xst);
        }
        RegisterCommand(cmd);
    }

    public void Recevie65047() {//刷新悬赏任务
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65047;
        // This reply has no payload; the command carries only its ID.
        RegisterCommand(cmd);
    }

    public void Recevie65048() {//悬赏明星
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65048;
        int count = ReadInt();
        for (int i = 0; i < count; i++) {
            XuanShangStarInfo xss = new XuanShangStarInfo();
            xss.id = ReadInt();								    //悬赏明星ID
            xss.name = ReadString();							//悬赏明星名称
            xss.lv = ReadInt();								    //悬赏明星等级
            xss.starLV = ReadByte();							//悬赏明星亮星级别
            cmd.al.Add(xss);
        }
        RegisterCommand(cmd);
    }

    public void Recevie65049() {//已发布悬赏列表
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65049;
        // al[0] is the limit int, followed by one XuanShangSaveInfo per record. The loop runs from
        // 1 to count, which gives count iterations.
        cmd.al.Add(ReadInt());								//悬赏发布限制
        int count = ReadInt();

        for (int i = 1; i <= count; i++) {
            XuanShangSaveInfo xuanShangSaveInfo = new XuanShangSaveInfo();
            xuanShangSaveInfo.rid = ReadInt();					//悬赏ID
            xuanShangSaveInfo.type = ReadByte();					//悬赏发布状态状态
            xuanShangSaveInfo.upStar = ReadByte();					//悬赏明星
            xuanShangSaveInfo.roleID = ReadInt();					//角色ID

            xuanShangSaveInfo.name = ReadString();					//角色名字
            xuanShangSaveInfo.lv = ReadInt();					//悬赏明星等级
            xuanShangSaveInfo.desc = ReadString();					//悬赏描述
            xuanShangSaveInfo.isThank = ReadByte();                 //是否感谢 0 未感谢 1 已感谢
            cmd.al.Add(xuanShangSaveInfo);
        }

        RegisterCommand(cmd);
    }

    public void Recevie65050() {//悬赏明星详情
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65050;
        // Entry 0 is the flag byte and entry 1 the XuanShangStarInfo. The name, level and star
        // fields follow in the message only when the flag is 1; otherwise only the id is present.
        cmd.al.Add(ReadByte());								// 1存在，2不存在

        XuanShangStarInfo xss = new XuanShangStarInfo();
        xss.id = ReadInt();								    //悬赏明星ID

        cmd.al.Add(xss);

        // The boxed byte is turned into text and parsed back so it can be compared with 1.
        if (int.Parse(cmd.al[0].ToString()) == 1) {
            xss.name = ReadString();							//悬赏明星名称
            xss.lv = ReadInt();								    //悬赏明星等级
            xss.starLV = ReadByte();							//悬赏明星亮星级别
        }

        RegisterCommand(cmd);
    }

    public void Recevie65051() {//帮助悬赏明星结果
        Command_xuanShangData cmd = new Command_xuanShangData();
        cmd.cmd = 65051;
        cmd.al.Add(ReadInt());								//悬赏ID
        cmd.al.Add(ReadByte());								//状态  1 成功 2 物品不足，3 状态已经改变
        cmd.al.Add(ReadInt());                              //帮助次数

        // On status 1, seven more fields follow and al ends with ten entries. On any other status,
        // al holds just the id, status and help count.
        if (int.Parse(cmd.al[1].ToString()) == 1) {
            cmd.al.Add(ReadByte());							//新状态
            cmd.al.Add(ReadByte());							//悬赏明星亮星级别
            cmd.al.Add(ReadInt());							//悬赏明星等级
            cmd.al.Add(ReadString());							//悬赏描述
            cmd.al.Add(ReadInt());							//悬赏明星
            cmd.al.Add(ReadString());							//悬赏描述
            cmd.al.Add(ReadByte());                                 //是否感谢 0 未感谢 1 已感谢
        }

        RegisterCommand(cmd);
    }
    public void Recevie65102() {   //悬赏(互动)任务协议
        // Each field is written straight into the LoopTaskWindowManager singleton in wire order,
        // and UpdateUI at the end redraws from it.
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().CurCaseID = ReadInt();
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().CurCaseIsAccept = ReadBool();
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().AlreadyCaseNum = ReadInt();
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().TotalCaseNum = ReadInt();
        int bigRewardListCount = ReadInt();
        // Both reward lists are cleared before filling, so a count of zero leaves them empty
        // rather than stale. Normal rewards carry only an item id.
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().bigRewardList.Clear();
        for (int i = 0; i < bigRewardListCount; i++)
        {
            int bigCaseID = ReadInt();
            MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().bigRewardList.Add(bigCaseID);
        }
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().BigCaseNum = ReadInt();
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().IsCanGetBigReward = ReadBool();

        int normalRewardListCount = ReadInt();
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().normalRewardList.Clear();
        for (int i = 0; i < normalRewardListCount; i++)
        {
            LoopTaskItemInfo item = new LoopTaskItemInfo();
            item.itemId = ReadInt();
            MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().normalRewardList.Add(item);
        }

        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().CurCaseOccTime = new System.Text.StringBuilder(ReadString());

        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().completeTaskList.Clear();
        int completeTaskListCount = ReadInt();
        for (int i = 0; i < completeTaskListCount; i++)
        {
            LoopTaskState state = new LoopTaskState();
            state.taskID = ReadInt();
            // The bool is stored inverted. The loop stops after adding the first task whose
            // taskIsOver is false, leaving later entries unread. Nothing after this loop reads
            // from the reader, so no field of this handler is shifted.
            state.taskIsOver = !ReadBool();
            MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().completeTaskList.Add(state);
            if (state.taskIsOver == false)
                break;
        }


        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().UpdateUI();

    }

    public void Recevie65104() { //悬赏任务奖励协议
        // Four totals come first, then itemRewardCount id and count pairs and a state string, all
        // passed to SetRewardData in one call.
        int expRewardCount = ReadInt();
        int yuanBaoRewardCount = ReadInt();
        int douRewardCount = ReadInt();
        int itemRewardCount = ReadInt();
        List<LoopTaskItemInfo> rewardList = new List<LoopTaskItemInfo>();
        for (int i = 0; i < itemRewardCount; i++)
        {
            LoopTaskItemInfo item = new LoopTaskItemInfo();
            item.itemId = ReadInt();
            item.itemNum = ReadInt();
            rewardList.Add(item);
        }
        string caseState = ReadString();
        MelroLix.ARpg.Game.LoopTaskRewardManager.GetInstance().SetRewardData(rewardList, expRewardCount, yuanBaoRewardCount, douRewardCount, caseState);
    }

    public void Recevie65106() { //悬赏任务失败
        // This reply has no payload; it only sets IsHaveCase.
        MelroLix.ARpg.Game.LoopTaskWindowManager.GetInstance().IsHaveCase = true;
    }

}

/// <summary>
/// Carries a reply as an untyped, ordered list of fields, plus the command ID set by the handler
/// that built it.
/// </summary>
public class Command_xuanShangData : MelroLix.ARpg.Net.CommandSys {
    public ArrayList al = new ArrayList();
    public Command_xuanShangData() { }
}
