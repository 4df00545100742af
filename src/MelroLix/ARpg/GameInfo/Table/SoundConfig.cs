/*
 * Holds one sound entry parsed from a model's soundconf text.
 */
namespace MelroLix.ARpg.GameInfo.Table
{
    public class SoundConfig
    {
        public string ani;
        public int soundid;
        public float fdelay;
        public float frepeat;
        public int onlyme;
    }
}
