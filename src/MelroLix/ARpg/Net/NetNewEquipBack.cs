namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// New items and better equipment the player got: each is queued for the left notice window
    /// (LeftNoticeWindowManager), which shows them one by one.
    /// </summary>
    public class NetNewEquipBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //获得新物品或更好的装备
            16030};
        }

        //获得新物品或更好的装备: the NewItemAndEquipInfoBack fields in order
        public void Recevie16030()
        {
            NewItemAndEquipInfoBack info = new NewItemAndEquipInfoBack();
            info.type = this.ReadInt();
            info.modelID = this.ReadInt();
            info.position = this.ReadInt();
            info.uniqueID = this.ReadString();
            info.zhanLiChange = this.ReadInt();
            LeftNoticeWindowManager.GetInst().itemsList.Add(info);
            LeftNoticeWindowManager.GetInst().ShowNotices();
        }
    }
}
