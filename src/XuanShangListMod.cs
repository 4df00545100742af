using UnityEngine;

/// <summary>
/// One row of the bounty star list and of the published bounty list: the bounty or star id and
/// the role id, the labels, the star row, the full mark and the row's button.
/// </summary>
public class XuanShangListMod : MonoBehaviour
{
    public int id;
    public int id2;
    public new UILabel name;
    public UILabel desc;
    public UILabel starLV;
    public GameObject starList;
    public GameObject full;
    public GameObject btn;
}
