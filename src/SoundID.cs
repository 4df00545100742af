/// <summary>
/// Sound ids of the main window (SoundManager.Play).
/// </summary>
public class SoundID
{
    public const int SD_BUTTON_3 = 1003;    //按钮
    public const int SD_SOUND_108 = 108;
}
