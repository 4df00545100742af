namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The player's sound and display settings (SetWindowManager.Info). music and musicEffect are
    /// 1 when switched off.
    /// </summary>
    public class SetEffectInfo
    {
        public byte music;
        public byte musicEffect;
        /// <summary>
        /// Screen shake switched off.
        /// </summary>
        public bool quake;
        public bool worldSpeechOnOff;
        public bool jiaZuSpeechOnOff;
        public bool teamSpeechOnOff;
    }
}
