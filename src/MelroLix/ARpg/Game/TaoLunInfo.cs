namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One comment of the instance discussion: its id, the role that wrote it and whether that
    /// role is a friend or in the family, the text and its likes; delId is the comment a delete
    /// reply removes.
    /// </summary>
    public class TaoLunInfo
    {
        public string id;
        public string delId;
        public int roleId;
        public string roleName;
        public bool isFriend;
        public bool isFamily;
        public string content;
        public int likeNum;
    }
}
