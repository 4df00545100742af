using UnityEngine;

/// <summary>
/// One mount of the mount transformation (幻化) list: the mount id, its model and whether it is
/// the chosen one.
/// </summary>
public class mountHuanhuaData : MonoBehaviour
{
    public int mountId;
    public GameObject mountModel;
    public bool isSelect;

    /// <summary>
    /// Makes this mount the chosen one and shows its model.
    /// </summary>
    public void SelectThisModel()
    {
        isSelect = true;
        if (mountModel != null)
        {
            mountModel.SetActive(true);
        }
    }

    public void CancelThisModel()
    {
        isSelect = false;
    }
}
