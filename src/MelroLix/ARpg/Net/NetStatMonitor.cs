using UnityEngine;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Measures the heartbeat round trip: SendTime when 40301 goes out, GetTime when 40302
    /// comes back. DelayCalculation switches the measuring on once the player is in the game.
    /// </summary>
    public class NetStatMonitor
    {
        private static NetStatMonitor g_inst = null;

        public bool DelayCalculation = false;
        /// <summary>
        /// Last measured round trip in milliseconds, -1 while none is known.
        /// </summary>
        public int Delay = -1;
        private float m_fSendTime = -1;

        public static NetStatMonitor GetInst()
        {
            if (g_inst == null)
            {
                g_inst = new NetStatMonitor();
            }
            return g_inst;
        }

        public void SendTime()
        {
            m_fSendTime = Time.realtimeSinceStartup;
        }

        public void GetTime()
        {
            // A reply without a pending send, or before measuring is on, changes nothing.
            if (!DelayCalculation || m_fSendTime < 0)
            {
                return;
            }
            Delay = (int)((Time.realtimeSinceStartup - m_fSendTime) * 1000);
            m_fSendTime = -1;
        }

        public void Clear()
        {
            DelayCalculation = false;
            Delay = -1;
            m_fSendTime = -1;
        }
    }
}
