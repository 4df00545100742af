/// <summary>
/// Actor type given to the role previews of the login screens.
/// </summary>
public enum DOUYI_INFOTYPE
{
    DOUYIINFO_MY = 2,
}
