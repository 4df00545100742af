namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A sprite stopped at a tile, as Recevie11112 reads it.
    /// </summary>
    public class Command_ServerSpriteStopBack : CommandSys
    {
        public int spriteid;
        public short PlayerPosX;
        public short PlayerPosY;
    }
}
