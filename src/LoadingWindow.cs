/*
 * Drives the loading screen: a progress bar, a status label, status tips and an update prompt. The
 * prompt has download and cancel buttons for either a new version (state 0) or new resources
 * (state 1). ShowUpdateWindow or SetCallBack stores the update action, and one Onclick handler
 * serves every button by comparing the sender. Cancelling does not skip the update: it shows a tip
 * and arms a tap on the background, which then runs the stored action.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;


public class LoadingWindow : UIWindow
{
    private LoadingWindowData m_iWindowData;
    private Action updateCallBack;
    
    public LoadingWindow()
    {
    }

    public override void Init(Window data)
    {
        // The data must be assigned first, because DefaultView and InitEvents read every widget
        // through m_iWindowData.
        this.m_iWindowData = (LoadingWindowData)data;
        DefaultView();
        base.Init();
        InitEvents();
    }


    private void InitEvents()
    {
        // All four prompt buttons share Onclick, which tells them apart by reference.
        UIEventListener.Get(m_iWindowData.down_newver).onClick += Onclick;
        UIEventListener.Get(m_iWindowData.cancel_newver).onClick += Onclick;    
        UIEventListener.Get(m_iWindowData.down_newres).onClick += Onclick;
        UIEventListener.Get(m_iWindowData.cancel_newres).onClick += Onclick;    
    }

    private void Onclick(GameObject go)
    {
        if (Object.Equals(go, m_iWindowData.down_newver))
        {
            if (updateCallBack != null)
            {
                updateCallBack();
            }
        }
        else if(Object.Equals(go, m_iWindowData.cancel_newver))
        {
            SetTipsText(StringUtil.GetText("Cập nhật xong mới có thể vào, \nnhấp ngẫu nhiên trên màn hình để cập nhật"));   
            // After a version cancel, tapping the background becomes the way to start the update.
            UIEventListener.Get(m_iWindowData.GameBg).onClick += Onclick;
        }
        else if(Object.Equals(go, m_iWindowData.down_newres))
        {
            if (updateCallBack != null)
            {
                // Reports event 8 through LoginHelper before running the update. The resource
                // cancel below reports event 9.
                LoginHelper.GetInstace().Dadian(8);
                updateCallBack();
            }
        }
        else if(Object.Equals(go, m_iWindowData.cancel_newres))
        {
            SetTipsText(StringUtil.GetText("Cập nhật xong mới có thể vào, \nnhấp ngẫu nhiên trên màn hình để cập nhật"));   
            LoginHelper.GetInstace().Dadian(9);
            AddListener();    
        }
        else if(Object.Equals(go, m_iWindowData.GameBg))
        {
            //只有不更新时添加了此监听
            UIEventListener.Get(m_iWindowData.GameBg).onClick -= Onclick;
            // The handler is removed before the update starts, so further background taps do not
            // run it again.
            SetTipsText(StringUtil.GetText("Đang cập nhật, vui lòng chờ..."));
            updateCallBack();    
        }
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    public void AddListener()
    {
        UIEventListener.Get(m_iWindowData.GameBg).onClick += Onclick;
    }

    /// <summary>
    /// 设置进度条
    /// </summary>
    /// <param name="fProgress">0 - 1的值</param>
    public void SetProgress(float fProgress)
    {
        // Expects a value from 0 to 1, as the slider's range.
        m_iWindowData.m_iSlider.value = fProgress;
    }

    /// <summary>
    /// 设置文字
    /// </summary>
    /// <param name="strText"></param>
    public void SetText(string strText)
    {
        m_iWindowData.m_iLabel.text = strText;
    }

    /// <summary>
    /// 默认的状态(正常加载)
    /// </summary>
    public void DefaultView()
    {
        //关闭所有提示，显示进度条和文字
        m_iWindowData.userConfirm.SetActive(false);
        m_iWindowData.stateTipsGo.SetActive(false);
        m_iWindowData.m_iSlider.gameObject.SetActive(true);
        m_iWindowData.m_iLabel.gameObject.SetActive(true);
        m_iWindowData.firstTips.gameObject.SetActive(false);
        m_iWindowData.loadingTips.gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置一个有关状态信息的提示，比如检查更新版本等
    /// （显示此内容时，自动关闭Slider）
    /// </summary>
    /// <param name="strText"></param>
    public void SetTipsText(string strText)
    {
        // Each toggle is guarded by activeInHierarchy, so only objects in the wrong state change.
        // The result is that the confirm panel and slider are hidden and the tips are shown.
        if (m_iWindowData.userConfirm.activeInHierarchy)
        {
            m_iWindowData.userConfirm.SetActive(false);
        }

        if (!m_iWindowData.stateTipsGo.activeInHierarchy)
        {
            m_iWindowData.stateTipsGo.SetActive(true);
        }

        if (m_iWindowData.m_iSlider.gameObject.activeInHierarchy)
        {
            m_iWindowData.m_iSlider.gameObject.SetActive(false);
        }
        m_iWindowData.tips.text = strText;
    }

    public void ShowUpdateWindow(int state, Action call, string str)
    {
        // The action is replaced on every call. Both download buttons and the background tap run
        // whatever action was stored last.
        updateCallBack = call;
        if (m_iWindowData.stateTipsGo.activeInHierarchy)
        {
            m_iWindowData.stateTipsGo.SetActive(false);
        }

        if (!m_iWindowData.userConfirm.activeInHierarchy)
        {
            m_iWindowData.userConfirm.SetActive(true);
        }
        // A state other than 0 or 1 shows the confirm panel with whichever prompt was active
        // before.
        if (state == 0)
        {
            m_iWindowData.updateVerTxt.text = str;
            m_iWindowData.newverT.SetActive(true);
            m_iWindowData.newresT.SetActive(false);                
        }
        else if (state == 1)
        {
            m_iWindowData.updateResTxt.text = str;
            m_iWindowData.newverT.SetActive(false);
            m_iWindowData.newresT.SetActive(true);                
        }
    }

    public void setUnZip()
    {
        // The unpack view shows the slider with initTips and firstTips and hides the normal label.
        // SetRodomTxt later replaces the initTips text.
        m_iWindowData.m_iSlider.gameObject.SetActive(true);
        m_iWindowData.initTips.gameObject.SetActive(true);
        m_iWindowData.initTips.text = StringUtil.GetText("Tạo mới dữ liệu...");
        m_iWindowData.firstTips.gameObject.SetActive(true);
        m_iWindowData.m_iLabel.gameObject.SetActive(false);
    }

    public void hideMidTips()
    {
        if (m_iWindowData.stateTipsGo.activeInHierarchy)
        {
            m_iWindowData.stateTipsGo.SetActive(false);
        }
    }

    public void setVersion(string cur, string last)
    {
        // Both labels are a localized prefix followed by the version string as passed in.
        m_iWindowData.curr_ver.text = StringUtil.GetText("Hiện tại: ") + cur;
        m_iWindowData.newest_ver.text = StringUtil.GetText("Mới nhất: ") + last;
    }

    public void SetCallBack(Action a)
    {
        // Stores the action and arms the background tap without showing the confirm prompt.
        updateCallBack = a;
        AddListener();
    }

    public void SetRodomTxt(string p)
    {
        // Only this method and AddTipsGoPic check for missing window data before using it.
        if (m_iWindowData != null)
        {
            m_iWindowData.initTips.text = p;    
        }
    }

    public void AddTipsGoPic(bool b)
    {
        if (m_iWindowData != null)
        {
            m_iWindowData.go1.SetActive(b);    
        }
    }
}
