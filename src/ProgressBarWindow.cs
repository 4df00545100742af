/*
 * Fills a bar according to real time elapsed since StartProgress and tells the manager when it is
 * full.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

public class ProgressBarWindow : UIWindow
{
    public ProgressBarWindowManager m_iHost;
    public float m_fProgressTime;   //进度条上的时间
    public float m_fTotalTime;      //进度条时间总长度
    private bool bStart = false;
    /// <summary>
    /// Realtime start mark, so changes to Time.timeScale do not stretch or shrink the bar.
    /// </summary>
    private float startTime;

    public ProgressBarWindowData progressBarData;

    public ProgressBarWindow()
    {
    }

    public override void Init(Window data)
    {
        base.Init();
        progressBarData = (ProgressBarWindowData)data;

    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        if (bStart)
        {
            // Fraction of the duration elapsed; for example, 1.5 s into a 2 s bar gives 0.75. At 1
            // or above the bar is pinned full and the manager closes the window.
            float bar = (Time.realtimeSinceStartup - startTime) / m_fTotalTime;

            if (bar >= 1)
            {
                bStart = false;

                progressBarData.m_aBar.fillAmount = 1;

                TimeOverEvent();
            }
            else
            {
                progressBarData.m_aBar.fillAmount = bar;
            }

        }
    }

    private void TimeOverEvent()
    {
        bStart = false;

        ProgressBarWindowManager.GetInstance().TimeOverEvent();
    }

    //开始进度
    public void StartProgress(float fTime)
    {
        // Calling again part-way resets the start mark, so the bar begins again from empty.
        m_fTotalTime = fTime;
        m_fProgressTime = 0;
        bStart = true;
        startTime = Time.realtimeSinceStartup;
    }
}
