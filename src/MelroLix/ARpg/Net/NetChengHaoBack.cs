using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Title (称号) replies (UIChengHaoNetLogic consumes them). All four carry ChengHao_50000: the
    /// worn title, then a count of titles.
    /// </summary>
    public class NetChengHaoBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            (int)ProtoIndexDown.ServerChengHaoInit,
            (int)ProtoIndexDown.ServerChengHaoGet,
            (int)ProtoIndexDown.ServerChengHaoDel,
            (int)ProtoIndexDown.ChengHaoOpenOrClose};
        }

        //称号列表
        public void Recevie50000()
        {
            RegisterCommand(ReadChengHao(50000));
        }

        //获得称号
        public void Recevie50001()
        {
            RegisterCommand(ReadChengHao(50001));
        }

        //失去称号
        public void Recevie50002()
        {
            RegisterCommand(ReadChengHao(50002));
        }

        //穿戴或卸下称号
        public void Recevie50004()
        {
            RegisterCommand(ReadChengHao(50004));
        }

        /// <summary>
        /// The worn title id and a count of titles. A title is its id (the table row gives name,
        /// quality and the like), whether it is worn, the seconds it lasts and its properties
        /// (a count, then id, key, add type and value of each).
        /// </summary>
        private ChengHao_50000 ReadChengHao(int id)
        {
            ChengHao_50000 cmd = new ChengHao_50000();
            cmd.cmd = id;
            cmd.id = this.ReadInt();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                Table_ChengHaoInfo info = new Table_ChengHaoInfo();
                info.id = this.ReadInt();
                Table_ChengHaoInfo row = TableManager.GetChengHaoInfo(info.id);
                if (row != null)
                {
                    info.name = row.name;
                    info.quality = row.quality;
                    info.description = row.description;
                    info.show_type = row.show_type;
                    info.time_type = row.time_type;
                    info.icon_id = row.icon_id;
                    info.show_title = row.show_title;
                }
                info.isActivity = this.ReadBool();
                info.startTime = Time.realtimeSinceStartup;
                info.leftTime = this.ReadFloat();
                int propCount = this.ReadInt();
                for (int j = 0; j < propCount; j++)
                {
                    Table_ChengHaoInfoProperties prop = new Table_ChengHaoInfoProperties();
                    prop.tid = this.ReadInt();
                    prop.key = this.ReadByte();
                    prop.addType = this.ReadByte();
                    prop.value = this.ReadInt();
                    info.properties.Add(prop);
                }
                cmd.listChengHao.Add(info);
            }
            return cmd;
        }
    }
}
