namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The battle music to play for a boss fight (Recevie16200): the music id as text and the
    /// boss sprite.
    /// </summary>
    public class Command_PlayFightMusic : CommandSys
    {
        public string musicid;
        public int spriteid;
    }
}
