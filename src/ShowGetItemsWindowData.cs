using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the popup listing newly obtained rewards.
/// </summary>
public class ShowGetItemsWindowData : Window
{
    public GameObject OkBtn;
    public GameObject quitBtn;
    public GameObject rewardListTable;
    public List<GameObject> RewardListObj;
    public GameObject DescriptionLab;
    public GameObject titleOffsetObj;
    public GameObject titleEffObj;
    public GameObject itemEffOnModel;
}
