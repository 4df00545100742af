using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Fighting-soul (斗魂) replies; UIDouHunNetLogic consumes them.
    /// </summary>
    public class NetDouHunBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //斗魂初始化
            69002,
            //节点升级
            69004,
            //境界突破
            69007,
            //模块是否开启
            69010,
            //突破特效
            69011,
            //斗魂属性
            69029};
        }

        //斗魂初始化: realm, node and level reached, whether everything is completed, whether the
        //realm can be broken through
        public void Recevie69002()
        {
            Command_DouHun_Init_Back_69002 cmd = new Command_DouHun_Init_Back_69002();
            cmd.cmd = 69002;
            cmd.info.nodeLevelInfo = new DouHunWindowManager.NodeLevelInfo();
            cmd.info.nodeLevelInfo.realmId = this.ReadInt();
            cmd.info.nodeLevelInfo.nodeId = this.ReadInt();
            cmd.info.nodeLevelInfo.nodeLevel = this.ReadInt();
            cmd.info.allCompleted = this.ReadBool();
            cmd.info.canBreach = this.ReadBool();
            RegisterCommand(cmd);
        }

        //节点升级: 0, or the tip message id of the failure
        public void Recevie69004()
        {
            Command_DouHun_NodeUp_Back_69004 cmd = new Command_DouHun_NodeUp_Back_69004();
            cmd.cmd = 69004;
            cmd.mSuccess = this.ReadInt();
            RegisterCommand(cmd);
        }

        //境界突破: 0, or the tip message id of the failure
        public void Recevie69007()
        {
            Command_DouHun_Breach_Back_69007 cmd = new Command_DouHun_Breach_Back_69007();
            cmd.cmd = 69007;
            cmd.mSuccess = this.ReadInt();
            RegisterCommand(cmd);
        }

        //模块是否开启
        public void Recevie69010()
        {
            Command_DouHun_Have_Opened_Back_69010 cmd = new Command_DouHun_Have_Opened_Back_69010();
            cmd.cmd = 69010;
            cmd.mIsOpened = this.ReadBool();
            RegisterCommand(cmd);
        }

        //突破特效: the actor that broke through
        public void Recevie69011()
        {
            Command_DouHun_Breach_Back_69011 cmd = new Command_DouHun_Breach_Back_69011();
            cmd.cmd = 69011;
            cmd.mId = this.ReadInt();
            RegisterCommand(cmd);
        }

        //斗魂属性: a count, then key and value of each attribute
        public void Recevie69029()
        {
            Command_DouHun_Prop_Back_69029 cmd = new Command_DouHun_Prop_Back_69029();
            cmd.cmd = 69029;
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                DouHunWindowManager.DouHunPropInfo prop = new DouHunWindowManager.DouHunPropInfo();
                prop.key = this.ReadInt();
                prop.propValue = this.ReadInt();
                cmd.list.Add(prop);
            }
            RegisterCommand(cmd);
        }
    }
}
