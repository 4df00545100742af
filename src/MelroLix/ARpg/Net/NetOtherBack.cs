namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Look changes and boss music (OtherNetLogic consumes them).
    /// </summary>
    public class NetOtherBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //换装
            20001,
            //战斗音乐
            16200};
        }

        //换装: sprite id as text, avatar ids, weapon
        public void Recevie20001()
        {
            Command_ChangeAvatarID_Back cmd = new Command_ChangeAvatarID_Back();
            cmd.cmd = 20001;
            cmd.spriteid = this.ReadString();
            cmd.avatar = this.ReadString();
            cmd.weapon = this.ReadInt();
            RegisterCommand(cmd);
        }

        //战斗音乐: music id as text, boss sprite id
        public void Recevie16200()
        {
            Command_PlayFightMusic cmd = new Command_PlayFightMusic();
            cmd.cmd = 16200;
            cmd.musicid = this.ReadString();
            cmd.spriteid = this.ReadInt();
            RegisterCommand(cmd);
        }
    }
}
