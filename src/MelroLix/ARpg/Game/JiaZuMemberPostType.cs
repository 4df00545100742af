namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Post of a family member (duty): 1 leader, 2 vice leader, 3 elite, 4 member.
    /// </summary>
    public enum JiaZuMemberPostType
    {
        ZuZhang = 1,    //族长
        FuZuZhang = 2,  //副族长
        DiXi = 3,       //嫡系精英
        ChengYuan = 4,  //普通成员
    }
}
