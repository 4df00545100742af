namespace MelroLix.ARpg.Lib
{
    /// <summary>
    /// Base of the engine commands: carries the time stamp it was created with.
    /// </summary>
    public class BaseComandData : IEngineCommandDataPtr
    {
        protected float m_fTimeStamp;

        public BaseComandData(float timeStamp)
        {
            m_fTimeStamp = timeStamp;
        }

        public override float VGetTimeStamp()
        {
            return m_fTimeStamp;
        }
    }
}
