/*
 * Lazily created singleton whose TipNoUseItem shows notice 10007007 only when timerA.IsOK() is
 * true, starting the timer with 5.0f just before showing it.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

public class SystemMessageTools
{
    private static SystemMessageTools instance;
    private SafeTimer timerA = new SafeTimer();

    public static SystemMessageTools GetInst()
    {
        if (instance == null)
        {
            instance = new SystemMessageTools();
        }
        return instance;
    }

    public void TipNoUseItem()
    {
        if (timerA.IsOK())
        {
            timerA.Start(5.0f);
            SystemMessageManager.GetInst().Msg(10007007, (byte)SystemMessageManager.MsgChannel.Notice);
        }      
    }
}
