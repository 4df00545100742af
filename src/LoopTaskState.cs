/// <summary>
/// Pairs a task id with whether that task is finished.
/// </summary>
public class LoopTaskState
{
    public int taskID;
    public bool taskIsOver;
}
