namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A family member (or an applicant) as the server sends it.
    /// </summary>
    public class JiaZuMemberInfo
    {
        public int roleId;
        public string roleName;
        public int level;
        public int occupationId;    //职业
        public byte duty;           //职位 JiaZuMemberPostType
        public int combatPower;     //战斗力
        public int totalHonor;      //当前贡献
        public int historyHonor;    //历史贡献
        public bool isOnLine;

        /// <summary>
        /// Whether this member leads the family.
        /// </summary>
        public bool IsShaikh()
        {
            return duty == (byte)JiaZuMemberPostType.ZuZhang;
        }
    }
}
