/*
 * Handles the 3v3 battle countdown push: a countTime from 1 to 6 is shown through
 * KuaFuWindowManager.ShowCountTime with false, and a countTime above 7 with true.
 */
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
    public class Command_3V3BattleCountDownTime16070: CommandSys
    {
        public int countTime;

        public override void DataProcessing()
        {
            base.DataProcessing();

            if (countTime > 0 && countTime < 7)
            {
                KuaFuWindowManager.GetInst().ShowCountTime(countTime,false);
            }
            else if (countTime > 7)
            {
                KuaFuWindowManager.GetInst().ShowCountTime(countTime,true);
            }
        }
    }
}
