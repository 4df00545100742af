using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// A soul mark (魂印) on a piece of equipment: its name, the soul fight node it needs and the
/// properties it adds.
/// </summary>
public class SmritiInfo
{
    public string atrriName;                            //名称
    public int soulFight;                               //需求的斗魂节点
    public List<PropInfo> attriList = new List<PropInfo>();
}
