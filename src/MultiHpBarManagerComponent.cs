using System;
using System.Collections.Generic;

/// <summary>
/// A boss hit point bar drawn in layers: each layer holds an equal share of the hit points, the
/// first layer the lowest share, and the layers above the current hit points are empty.
/// </summary>
[Serializable]
public class MultiHpBarManagerComponent
{
    public List<UISprite> hpBarList;

    /// <summary>
    /// Fills the layers for hit points at percent (0 to 1) of the total.
    /// </summary>
    public void SetCurrentPercent(float percent)
    {
        if (hpBarList == null || hpBarList.Count == 0)
        {
            return;
        }
        float share = 1f / hpBarList.Count;
        for (int i = 0; i < hpBarList.Count; i++)
        {
            float fill = (percent - i * share) / share;
            hpBarList[i].fillAmount = fill < 0f ? 0f : (fill > 1f ? 1f : fill);
        }
    }
}
