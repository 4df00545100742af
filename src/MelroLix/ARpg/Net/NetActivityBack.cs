/*
 * Each RecevieNNNN method reads one server reply field by field, builds a command object and hands
 * it to RegisterCommand. The stream is consumed strictly in sequence, so the order of Read calls
 * has to match the server's layout exactly; a single misplaced read shifts every later field. The
 * general replies go through NewBack and fill dataList by position, so the order of Add calls is
 * also part of the contract with whoever indexes dataList. ReadActivityList, ReadInstanceTemp and
 * ReadIntList hold the layouts that more than one reply shares.
 */
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Activity and instance replies (UIActivityNetLogic consumes them). The general ones put
    /// their values boxed and their records into Command_ActivityBack.dataList in the order read;
    /// the QiuMoXuJing ones have commands of their own.
    /// </summary>
    public class NetActivityBack : TNetBack
    {
        /// <summary>
        /// Every id returned here has a matching Recevie method in this class, named after that id.
        /// </summary>
        public override int[] RegistMsg()
        {
            return new int[]{
            //活动列表
            28002,
            28004,
            //副本收益
            24055,
            //副本次数列表
            24019,
            //副本最佳成绩
            24020,
            //副本次数
            24022,
            //进入副本
            24027,
            //区魔虚境
            24083,
            24084,
            24085,
            24086,
            24089,
            24090,
            24092};
        }

        //活动列表: the activities, then the sort index array last
        public void Recevie28002()
        {
            // 28002 and 28004 have the same layout, so both go through ReadActivityList and differ
            // only in the command id.
            RegisterCommand(ReadActivityList(28002));
        }

        public void Recevie28004()
        {
            RegisterCommand(ReadActivityList(28004));
        }

        //副本收益: [0] InstanceTempGiftVo
        public void Recevie24055()
        {
            Command_ActivityBack cmd = NewBack(24055);
            InstanceTempGiftVo vo = new InstanceTempGiftVo();
            // The fields are read as id, gift flag, copper, dq and exp, followed by an item count.
            vo.sId = this.ReadInt();
            vo.sIsGift = this.ReadBool();
            vo.sCopper = this.ReadInt();
            vo.sDq = this.ReadInt();
            vo.sExp = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                // An item is its table id and count.
                InstanceTempGiftVo.GiftItem gift = new InstanceTempGiftVo.GiftItem();
                // The table id is read first and builds the ItemInfo, then the next int is the
                // stack count. With a count of 2, the loop reads four more ints.
                gift.itemInfo = new ItemInfo(this.ReadInt());
                gift.itemInfo.ItemNum = this.ReadInt();
                vo.sItemList.Add(gift);
            }
            cmd.dataList.Add(vo);
            RegisterCommand(cmd);
        }

        //副本次数列表: the InstanceTempVo of each instance
        public void Recevie24019()
        {
            Command_ActivityBack cmd = NewBack(24019);
            // A count of 0 leaves dataList empty, and the command is still registered.
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                cmd.dataList.Add(ReadInstanceTemp());
            }
            RegisterCommand(cmd);
        }

        //副本最佳成绩: [0] int instance group, [1] InstanceBestVo
        public void Recevie24020()
        {
            Command_ActivityBack cmd = NewBack(24020);
            // The group int is added before the record so that it sits at index 0 and the
            // InstanceBestVo at index 1.
            cmd.dataList.Add(this.ReadInt());
            InstanceBestVo vo = new InstanceBestVo();
            vo.id = this.ReadInt();
            vo.complete = this.ReadBool();
            vo.ceng = this.ReadInt();
            cmd.dataList.Add(vo);
            RegisterCommand(cmd);
        }

        //副本次数: [0] InstanceTempVo
        public void Recevie24022()
        {
            Command_ActivityBack cmd = NewBack(24022);
            cmd.dataList.Add(ReadInstanceTemp());
            RegisterCommand(cmd);
        }

        //进入副本: [0] int instance id, [1] bool whether the player goes in now
        public void Recevie24027()
        {
            Command_ActivityBack cmd = NewBack(24027);
            // The Add order mirrors the wire order: the id at index 0 and the enter flag at index
            // 1.
            cmd.dataList.Add(this.ReadInt());
            cmd.dataList.Add(this.ReadBool());
            RegisterCommand(cmd);
        }

        //区魔虚境平台: pass, time, then the platforms
        public void Recevie24083()
        {
            Command_QiuMoXuJingPlatformInfoBack cmd = new Command_QiuMoXuJingPlatformInfoBack();
            cmd.cmd = 24083;
            cmd.currPass = this.ReadInt();
            // The time comes as a long, unlike the surrounding int fields, so it must be read with
            // ReadLong to keep the stream aligned.
            cmd.currTime = this.ReadLong();
            ReadIntList(cmd.platformList);
            RegisterCommand(cmd);
        }

        //区魔虚境当前关卡奖励
        public void Recevie24084()
        {
            Command_QiuMoXuJingCurrElementBack cmd = new Command_QiuMoXuJingCurrElementBack();
            cmd.cmd = 24084;
            ReadIntList(cmd.elementList);
            RegisterCommand(cmd);
        }

        //区魔虚境小奖励: money, then the item ids
        public void Recevie24085()
        {
            Command_QiuMoXuJingRewardMoneyBack cmd = new Command_QiuMoXuJingRewardMoneyBack();
            cmd.cmd = 24085;
            cmd.moneyNum = this.ReadInt();
            ReadIntList(cmd.itemIdList);
            RegisterCommand(cmd);
        }

        //区魔虚境大奖励: the item ids
        public void Recevie24086()
        {
            Command_QiuMoXuJingRewardItemBack cmd = new Command_QiuMoXuJingRewardItemBack();
            cmd.cmd = 24086;
            ReadIntList(cmd.itemIdList);
            RegisterCommand(cmd);
        }

        //满血buff
        public void Recevie24089()
        {
            Command_QiuMoXuJingMaxBloodInFoBack cmd = new Command_QiuMoXuJingMaxBloodInFoBack();
            cmd.cmd = 24089;
            cmd.buy_count = this.ReadInt();
            cmd.max_count = this.ReadInt();
            cmd.price = this.ReadInt();
            RegisterCommand(cmd);
        }

        //打开宝箱
        public void Recevie24090()
        {
            Command_QiuMoXuJingOpenBoxBack cmd = new Command_QiuMoXuJingOpenBoxBack();
            cmd.cmd = 24090;
            cmd.box_price = this.ReadInt();
            RegisterCommand(cmd);
        }

        //宝箱结果: item id and count of each
        public void Recevie24092()
        {
            Command_QiuMoXuJingBoxResultBack cmd = new Command_QiuMoXuJingBoxResultBack();
            cmd.cmd = 24092;
            // Each entry is two ints, so a count of 3 consumes six ints after the count itself.
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                BoxResultInfo info = new BoxResultInfo();
                info.item_id = this.ReadInt();
                info.item_count = this.ReadInt();
                cmd.boxInfo.Add(info);
            }
            RegisterCommand(cmd);
        }

        /// <summary>
        /// Only sets the reply id; each caller fills dataList itself.
        /// </summary>
        private Command_ActivityBack NewBack(int id)
        {
            Command_ActivityBack cmd = new Command_ActivityBack();
            cmd.cmd = id;
            return cmd;
        }

        /// <summary>
        /// A count of ActivityTempVo (id, state, progress, limit), then a count and the sort index
        /// array, which goes last into dataList.
        /// </summary>
        private Command_ActivityBack ReadActivityList(int id)
        {
            Command_ActivityBack cmd = NewBack(id);
            // Each activity is four ints: id, state, current progress and limit.
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                ActivityTempVo vo = new ActivityTempVo();
                vo.id = this.ReadInt();
                vo.state = this.ReadInt();
                vo.now = this.ReadInt();
                vo.max = this.ReadInt();
                cmd.dataList.Add(vo);
            }
            // The array is sized from the stream. A sort count of 0 still adds an empty array, so
            // the sort array is always the last element. For example, two activities and a sort
            // count of 3 give dataList = [vo, vo, int[3]].
            int[] sortIndexList = new int[this.ReadInt()];
            for (int i = 0; i < sortIndexList.Length; i++)
            {
                sortIndexList[i] = this.ReadInt();
            }
            cmd.dataList.Add(sortIndexList);
            return cmd;
        }

        /// <summary>
        /// Shared by 24019, once per entry, and by 24022, once, so both read four ints and a bool
        /// in the same order.
        /// </summary>
        private InstanceTempVo ReadInstanceTemp()
        {
            InstanceTempVo vo = new InstanceTempVo();
            vo.zid = this.ReadInt();
            vo.weekIn = this.ReadInt();
            vo.dayIn = this.ReadInt();
            vo.getNum = this.ReadInt();
            vo.isHasData = this.ReadBool();
            return vo;
        }

        /// <summary>
        /// Appends to the given list rather than replacing it, and a count of 0 or less adds
        /// nothing.
        /// </summary>
        private void ReadIntList(List<int> list)
        {
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                list.Add(this.ReadInt());
            }
        }
    }
}
