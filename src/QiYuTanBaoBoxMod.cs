using UnityEngine;

/// <summary>
/// One treasure box: its id, the keys the player has and the keys it needs, its look by colour,
/// the key look, the key count and the opened mark.
/// </summary>
public class QiYuTanBaoBoxMod : MonoBehaviour
{
    public int id;
    public int keyNum;
    public int useKeyNum;
    public GameObject[] boxType;
    public GameObject[] keyType;
    public UILabel num;
    public GameObject isOver;
}
