/// <summary>
/// Map ids (Table_MapInfo.mID) on which the main window hides the VIP entry.
/// </summary>
public class ActivityMapID
{
    public const int SECTION_FOUR_NORMAL = 5004;    //武功殿
    public const int SECTION_FOUR_NORMAL_NU = 5005; //交流区
}
