namespace MelroLix.ARpg.Net{
	public partial class RequestCommand{
		/// <summary>
		/// Request codes of the backpack window (NBackPackWindowManager).
		/// </summary>
		public enum ECommand{
			CMD_EXPANDBACKPACKGRID=ProtoIndexUp.CSendExpandCellBack,	//扩充格子, answered by 16015
			CMD_BACKGRIDTIDY=16017,		//背包整理, answered by 16011 (16016 is the strengthen request)
		}
	}
}
