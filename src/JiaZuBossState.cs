/// <summary>
/// State of one boss plate of the family boss event.
/// </summary>
public enum JiaZuBossState
{
    LOCK = 0,       //未解锁
    UNLOCK = 1,     //已解锁
    CHALLENGE = 2,  //挑战中
    KILLED = 3,     //已击杀
}
