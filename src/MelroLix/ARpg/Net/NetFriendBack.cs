/*
 * Turns each friends reply from the server into a Command_FriendBack and passes it to
 * RegisterCommand. For each message id, a Recevie method of that number reads the fields in wire
 * order and boxes each one into dataList at a fixed position. Consumers read dataList by index, so
 * moving or adding a read shifts every later index. NewBack stamps the id so the replies can be
 * told apart. ReadFriendAndEnemy holds the one entry layout that 21001, 21005 and 21030 share, so
 * a change to it moves all three.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Friends replies (UIGoodFriendNetLogic consumes them). Each puts its values boxed into
    /// Command_FriendBack.dataList in the order read.
    /// </summary>
    public class NetFriendBack : TNetBack
    {
        /// <summary>
        /// Every id listed here has a Recevie method of the same number below. A new id needs one
        /// too, and its reads must follow the server's field order, because the fields carry no
        /// tags and are read one after another.
        /// </summary>
        public override int[] RegistMsg()
        {
            return new int[]{
            //好友上下线
            21000,
            //好友和仇人列表
            21001,
            //新增好友或仇人
            21005,
            //删除好友或仇人
            21007,
            //搜索玩家
            21012,
            21017,
            //被加为好友
            21030,
            21032,
            21033,
            //玩家详细信息
            21035,
            //未领取的斗气
            21038,
            //领取斗气成功
            21040,
            //赠送和领取斗气的剩余次数
            21041};
        }

        //好友上下线: [0] byte 0 online, [1] int player id
        public void Recevie21000()
        {
            Command_FriendBack cmd = NewBack(21000);
            cmd.dataList.Add(this.ReadByte());
            cmd.dataList.Add(this.ReadInt());
            RegisterCommand(cmd);
        }

        //好友和仇人列表: [0] byte list type, [1] short page, [2] int total, [3] short page count,
        //[4] int entry count, [5] the entries
        public void Recevie21001()
        {
            Command_FriendBack cmd = NewBack(21001);
            cmd.dataList.Add(this.ReadByte());
            cmd.dataList.Add(this.ReadShort());
            cmd.dataList.Add(this.ReadInt());
            cmd.dataList.Add(this.ReadShort());
            // The count is stored at [4] and also drives the loop, so for a count of zero or more
            // [4] equals the size of the list at [5]. For example, a count of 3 gives [4]=3 and a
            // three-entry list, while a count of 0 or less leaves the list empty.
            int count = this.ReadInt();
            cmd.dataList.Add(count);
            List<GoodFriendFriendAndEnemyVo> list = new List<GoodFriendFriendAndEnemyVo>();
            for (int i = 0; i < count; i++)
            {
                list.Add(ReadFriendAndEnemy());
            }
            cmd.dataList.Add(list);
            RegisterCommand(cmd);
        }

        //新增好友或仇人: [0] the entry
        public void Recevie21005()
        {
            Command_FriendBack cmd = NewBack(21005);
            cmd.dataList.Add(ReadFriendAndEnemy());
            RegisterCommand(cmd);
        }

        //删除好友或仇人: [0] byte list type, [1] int player id
        public void Recevie21007()
        {
            Command_FriendBack cmd = NewBack(21007);
            cmd.dataList.Add(this.ReadByte());
            cmd.dataList.Add(this.ReadInt());
            RegisterCommand(cmd);
        }

        //搜索玩家: [0] int count, [1] the players found
        public void Recevie21012()
        {
            Command_FriendBack cmd = NewBack(21012);
            // Search results have their own layout (job byte, short level, int line) rather than
            // ReadFriendAndEnemy's ten fields. As in 21001, the count at [0] matches the list size
            // at [1] when it is not negative.
            int count = this.ReadInt();
            cmd.dataList.Add(count);
            List<GoodFriendSearchVo> list = new List<GoodFriendSearchVo>();
            for (int i = 0; i < count; i++)
            {
                GoodFriendSearchVo vo = new GoodFriendSearchVo();
                vo.id = this.ReadInt();
                vo.name = this.ReadString();
                vo.job = this.ReadByte();
                vo.lv = this.ReadShort();
                vo.line = this.ReadInt();
                list.Add(vo);
            }
            cmd.dataList.Add(list);
            RegisterCommand(cmd);
        }

        /// <summary>
        /// 21017, 21032, 21033 and 21040 read no payload: the command's id alone is the message,
        /// and its dataList stays empty, so consumers must not index into it.
        /// </summary>
        public void Recevie21017()
        {
            RegisterCommand(NewBack(21017));
        }

        //被加为好友: [0] the player who added us
        public void Recevie21030()
        {
            Command_FriendBack cmd = NewBack(21030);
            cmd.dataList.Add(ReadFriendAndEnemy());
            RegisterCommand(cmd);
        }

        public void Recevie21032()
        {
            RegisterCommand(NewBack(21032));
        }

        public void Recevie21033()
        {
            RegisterCommand(NewBack(21033));
        }

        //玩家详细信息: [0] int player id, [1] the details
        public void Recevie21035()
        {
            Command_FriendBack cmd = NewBack(21035);
            cmd.dataList.Add(this.ReadInt());
            GoodFriendPlayerDataVo vo = new GoodFriendPlayerDataVo();
            // The details are read in this order, and line is a string here, unlike the int line
            // of search results.
            vo.fighrNum = this.ReadInt();
            vo.home = this.ReadString();
            vo.line = this.ReadString();
            vo.mapDate = this.ReadString();
            cmd.dataList.Add(vo);
            RegisterCommand(cmd);
        }

        //未领取的斗气: [0] int count, [1] the ids of the friends who gave
        public void Recevie21038()
        {
            Command_FriendBack cmd = NewBack(21038);
            // Two counts arrive. The first is stored at [0] as sent, and only the second sizes the
            // id list at [1], so the two values may differ.
            int count = this.ReadInt();
            cmd.dataList.Add(count);
            int idCount = this.ReadInt();
            List<int> ids = new List<int>();
            for (int i = 0; i < idCount; i++)
            {
                ids.Add(this.ReadInt());
            }
            cmd.dataList.Add(ids);
            RegisterCommand(cmd);
        }

        public void Recevie21040()
        {
            RegisterCommand(NewBack(21040));
        }

        //赠送和领取斗气的剩余次数: [0] int gives left, [1] int accepts left
        public void Recevie21041()
        {
            Command_FriendBack cmd = NewBack(21041);
            cmd.dataList.Add(this.ReadInt());
            cmd.dataList.Add(this.ReadInt());
            RegisterCommand(cmd);
        }

        /// <summary>
        /// Sets only the id; each caller then fills dataList itself in wire order.
        /// </summary>
        private Command_FriendBack NewBack(int id)
        {
            Command_FriendBack cmd = new Command_FriendBack();
            cmd.cmd = id;
            return cmd;
        }

        /// <summary>
        /// Reads ten fields in a fixed order. Reading one too many or too few shifts every later
        /// field of the reply, including the following entries of a 21001 list.
        /// </summary>
        private GoodFriendFriendAndEnemyVo ReadFriendAndEnemy()
        {
            GoodFriendFriendAndEnemyVo vo = new GoodFriendFriendAndEnemyVo();
            vo.id = this.ReadInt();
            vo.name = this.ReadString();
            vo.jobType = this.ReadByte();
            vo.lv = this.ReadShort();
            vo.isFriend = this.ReadBool();
            vo.isLine = this.ReadBool();
            vo.lineId = this.ReadInt();
            vo.mapName = this.ReadString();
            vo.douqiGiveStatus = this.ReadByte();
            vo.douqiAcceptStatus = this.ReadByte();
            return vo;
        }
    }
}
