/// <summary>
/// State of one login award (or growth fund) row: 0 not reached, 1 can be received, 2 received.
/// </summary>
public class DebarkAwardInfo
{
    public byte Type;
}
