using System;
using UnityEngine;
using MelroLix.ARpg.Engine;

/// <summary>
/// One buff icon of the main window (the player's buffs or the target's): the buff it shows and
/// whose it is, its icon, stack count and the cooldown mask. Started with StartCD, the mask shows
/// the part of the buff time left; when the time is up the buff row is rebuilt through
/// UpdateBuffUIEvent (if isCanDestroy). The buff tip also shows the buff's name, description and
/// the time left.
/// </summary>
public class BuffInfoData : MonoBehaviour
{
    public UISprite bgSpt;
    public UISprite cdSpt;
    public UILabel overlayNumLbl;
    public UILabel buffNameLbl;
    public UILabel buffDesLbl;
    public UILabel buffDTimeLbl;

    public int cachedActorId;
    public int cachedBuffId;
    public long cachedTotalTime;
    public long cachedRemainTime;
    public float cachedStartTime;
    public bool isCanDestroy;
    public Action UpdateBuffUIEvent;

    private bool isCD;

    public void StartCD()
    {
        isCD = true;
        cdSpt.gameObject.SetActive(true);
        UpdateCD();
    }

    public void StopCD()
    {
        isCD = false;
    }

    void Update()
    {
        if (isCD)
        {
            UpdateCD();
        }
    }

    /// <summary>
    /// The buff's time is in seconds, counted from cachedStartTime (realtimeSinceStartup).
    /// </summary>
    private void UpdateCD()
    {
        float left = cachedRemainTime - (Time.realtimeSinceStartup - cachedStartTime);
        if (left <= 0f || cachedTotalTime <= 0)
        {
            StopCD();
            cdSpt.fillAmount = 0f;
            if (isCanDestroy && UpdateBuffUIEvent != null)
            {
                UpdateBuffUIEvent();
            }
            return;
        }
        cdSpt.fillAmount = left / cachedTotalTime;
        if (buffDTimeLbl != null)
        {
            buffDTimeLbl.text = TTools.GetHMS((long)left, 1);
        }
    }
}
