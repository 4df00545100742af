namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// A sprite's new look (Recevie20001): the sprite id as text, the avatar ids
    /// "head,dress,pants" and the weapon.
    /// </summary>
    public class Command_ChangeAvatarID_Back : CommandSys
    {
        public string spriteid;
        public string avatar;
        public int weapon;
    }
}
