namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Deaths and revivals of the sprites in view (DeathReliveNetLogic consumes them); the revive
    /// window's data comes with 14010 (NetSceneBack). 11012 is in FuncManager's important list.
    /// </summary>
    public class NetDeathReliveBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //精灵死亡或复活
            11012};
        }

        //精灵死亡或复活: sprite id, 0 death or 1 revival, then the tile it revives on
        public void Recevie11012()
        {
            Command_SpriteDeath cmd = new Command_SpriteDeath();
            cmd.cmd = 11012;
            cmd.id = this.ReadInt();
            cmd.dieorlive = this.ReadByte();
            cmd.pos = new UnityEngine.Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
            RegisterCommand(cmd);
        }
    }
}
