using System;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// One received message as the logic classes see it: cmd is the message code that a
    /// TNetBack handler set, par an optional text argument (Recevie6, Recevie10004). Handlers
    /// subclass it with the fields they read.
    /// </summary>
    public class CommandSys
    {
        public int cmd;
        public string par;

        /// <summary>
        /// Whether waiting for this message may time out; Command_GetHeroData waits for ever.
        /// </summary>
        public virtual Boolean bTimeOut()
        {
            return true;
        }

        /// <summary>
        /// Work a command does on its own as soon as its handler has read it (the cross-server
        /// commands of NetKuaFuBack override it).
        /// </summary>
        public virtual void DataProcessing()
        {
        }
    }
}
