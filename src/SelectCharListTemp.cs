using UnityEngine;

/// <summary>
/// A role slot of the role select screen: the role it holds (id, job) and its normal and selected
/// sprites. An empty slot has id -1.
/// </summary>
public class SelectCharListTemp : MonoBehaviour
{
    public UILabel NameAndLevel;
    public UISprite NormalJobSprite;
    public UISprite NormalBgSprite;
    public UISprite NormalBg1Sprite;
    public UISprite SelectedJobSprite;
    public UISprite SelectedBgSprite;
    public UISprite SelectedBg1Sprite;

    public int id = -1;         //角色id
    public int jobID;           //职业 Occupation
    public bool delete;         //已删除
}
