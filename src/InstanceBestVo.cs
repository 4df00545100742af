/// <summary>
/// Progress of one instance of an instance group (24020): whether it was completed and the last
/// floor (ceng) reached, which the sweep cost is read from.
/// </summary>
public class InstanceBestVo
{
    public int id;
    public bool complete;
    public int ceng;
}
