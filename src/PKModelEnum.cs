/// <summary>
/// PK mode of the player, as the server sends it and as the mode change request carries it.
/// </summary>
public enum PKModelEnum
{
    Peace = 0,          //和平
    GoodAndEvil = 1,    //善恶
    Slaughter = 2,      //屠杀
}
