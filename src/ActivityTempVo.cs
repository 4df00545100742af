/// <summary>
/// One daily activity as the activity list reply (28002, 28004) gives it: its state (1 locked,
/// 3 finished) and how often it was entered of how often it may be.
/// </summary>
public class ActivityTempVo
{
    public int id;
    public int state;
    public int now;
    public int max;
}
