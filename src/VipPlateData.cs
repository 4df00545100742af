using UnityEngine;

/// <summary>
/// One VIP level plate of the VIP window: its level, the look of a reached level and the
/// selection sign.
/// </summary>
public class VipPlateData : MonoBehaviour
{
    public int VipLevel;
    public GameObject activateSign;
    public GameObject selectedSign;

    /// <summary>
    /// Shows whether the player has reached this plate's level.
    /// </summary>
    public void IsActivate(bool isActivate)
    {
        activateSign.SetActive(isActivate);
    }

    /// <summary>
    /// Shows whether this plate is the one selected.
    /// </summary>
    public void IsSelected(bool isSelected)
    {
        selectedSign.SetActive(isSelected);
    }
}
