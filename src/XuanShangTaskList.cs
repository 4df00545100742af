/// <summary>
/// One bounty task of the task list (65046): id, quality, experience and DouQi.
/// </summary>
public class XuanShangTaskList
{
    public int id;
    public byte pinZhi;
    public int exp;
    public int dq;
}
