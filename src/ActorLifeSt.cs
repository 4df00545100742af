/// <summary>
/// Values of SpiritInfo.LifeState (an int).
/// </summary>
public class ActorLifeSt
{
    public const int DEATH = 1;
}
