using MelroLix.ARpg.Game;

/// <summary>
/// Reports the guides the player went through or skipped and the systems unlocked, as records of
/// SendRecordDataManager: a guide as GUIDE_RECORD plus its type (value 1 when skipped), an
/// unlock as UNLOCK_RECORD plus its module.
/// </summary>
public class GuideRecord
{
    private const int GUIDE_RECORD = 20000;
    private const int UNLOCK_RECORD = 30000;

    private static GuideRecord instance;

    public static GuideRecord GetInstance()
    {
        if (instance == null)
        {
            instance = new GuideRecord();
        }
        return instance;
    }

    public void SendGuideRescord(YinDaoWindowManager.GUIDE_TYPE guideType, bool isSkip = false)
    {
        SendRecordDataManager.GetInst().OnSendRecordData(GUIDE_RECORD + (int)guideType, isSkip ? 1 : 0);
    }

    public void SendUnlockNewSystemRescord(UnlockNewSystemPromptWindowManager.Modules module)
    {
        SendRecordDataManager.GetInst().OnSendRecordData(UNLOCK_RECORD + (int)module);
    }
}
