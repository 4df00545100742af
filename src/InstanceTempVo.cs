using System.Collections.Generic;

/// <summary>
/// Entry counts of one instance group (zid) and the progress of its instances by instance id
/// (24019, 24022). isHasData is set once the server's counts have arrived.
/// </summary>
public class InstanceTempVo
{
    public int zid;
    public int weekIn;
    public int dayIn;
    public int getNum;
    public bool isHasData;
    public Dictionary<int, InstanceBestVo> fbList = new Dictionary<int, InstanceBestVo>();
}
