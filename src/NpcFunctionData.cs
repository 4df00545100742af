using UnityEngine;

/// <summary>
/// One function button of the NPC dialog: its label, the NPC and the function (shop type).
/// </summary>
public class NpcFunctionData : MonoBehaviour
{
    public new UILabel name;
    public int npcID;
    public byte shopType;
}
