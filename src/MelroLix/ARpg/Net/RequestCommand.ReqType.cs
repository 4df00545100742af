namespace MelroLix.ARpg.Net{
	public partial class RequestCommand{
		/// <summary>
		/// Request codes of the scene and movement messages that LandBattleNetLogic sends. Each
		/// is the first int added, so it becomes requestID.
		/// </summary>
		public static class ReqType{
			public const int ChangeLine=10109;		//切线, answered by 10110
			public const int TransScene=11006;		//传送, answered by 11007
			public const int LandBattleTransScene=11008;
			public const int LandBattleTransSceneRM=11009;
			public const int MoveTo=11105;			//移动, answered by 11106
			public const int SendJumpOver=11107;
			public const int MoveStop=11111;		//停止移动, answered by 11112
			public const int UseSkill=17006;		//使用技能, answered by 17007
		}
	}
}
