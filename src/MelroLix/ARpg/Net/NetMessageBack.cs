using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Tip messages (UITipMessageNetLogic and GameLogin consume them).
    /// </summary>
    public class NetMessageBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //提示消息
            12013};
        }

        //提示消息: position, channel, tip id, argument count, time text, then the arguments
        public void Recevie12013()
        {
            OnTipMessageBack_12013 cmd = new OnTipMessageBack_12013();
            cmd.cmd = 12013;
            cmd.iPos = this.ReadByte();
            cmd.iChannel = this.ReadByte();
            cmd.iError = this.ReadInt();
            cmd.iMessageCount = this.ReadInt();
            cmd.sTime = this.ReadString();
            for (int i = 0; i < cmd.iMessageCount; i++)
            {
                cmd.vMessageList.Add(this.ReadString());
            }
            RegisterCommand(cmd);
        }
    }
}
