using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Instance zone (分区) replies: the turn table's state, handed to TurnTableWindowManager. No
    /// logic class takes a command from them. The message id is chosen, as no caller pins it.
    /// </summary>
    public class NetInstZoneBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //转盘状态
            24032};
        }

        //转盘状态: the spins left, then the role whose turn it is
        public void Recevie24032()
        {
            int surplusTime = this.ReadInt();
            int actionId = this.ReadInt();
            TurnTableWindowManager.GetInst().openTurnWindow(surplusTime, actionId);
        }
    }
}
