namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The stall found by a stall search (Recevie100018).
    /// </summary>
    public class Command_100018 : CommandSys
    {
        public BaiTanOneTanWeiInfo info = new BaiTanOneTanWeiInfo();
    }
}
