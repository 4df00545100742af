/*
 * Owns the effect overlay window and the asset bundles its effects are loaded from.
 * PlayEffectWindow records each loaded effect's file name in effInfo, and Close or Clean unloads
 * every recorded bundle and empties the map. The Show methods forward a numeric effect type to the
 * window and do nothing until LoadResObjOk has created it. These type numbers must match the ones
 * PlayEffectWindow.VTick fades and closes.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;

public class PlayEffectManager : BaseUIWindowManager {
    private PlayEffectWindow effectWindow;
    private playEffectWindowData data;

    /// <summary>
    /// Maps model id to file name and is filled by PlayEffectWindow.LoadEffects; each id is
    /// recorded once.
    /// </summary>
    public Dictionary<int, string> effInfo = new Dictionary<int, string>();

    public PlayEffectManager()
    {
    }

    /// <summary>
    /// Lazily created singleton stored on UIManager.playEffectManager, with VInit run once on
    /// creation.
    /// </summary>
    public static PlayEffectManager GetInstance()
    {
        if (UIManager.playEffectManager == null)
        {
            UIManager.playEffectManager = new PlayEffectManager();
            UIManager.playEffectManager.VInit();
        }

        return UIManager.playEffectManager;
    }
    public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter = null, LoadWindowInfo info = null)
    {
        base.Open(openCallBack, parameter, info);
    }
    public override void VInit()
    {
        base.VInit();
        strWindowName = "UI/PlayeffectWindow";
        LoadDiKuangWindow = false;
        nUIdepth = 12;
        FullScreen = false;
        CanShowFullScreen = true;
        WindowType = UIWindowType.PLAY_EFFECT;
    }
    /// <summary>
    /// When hiding, running effects are stopped and the window's play timer is reset before the
    /// base hides it; showing passes straight through.
    /// </summary>
    public override void ShowAndHide(bool bFlag)
    {
        if (effectWindow != null && (!bFlag))
        {
            effectWindow.CloseEffectWindow();
        }
        base.ShowAndHide(bFlag);
    }

    protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        base.LoadResObjOk(path, obj, parameter, isPoolRes);

        if (null != m_aObj)
        {
            effectWindow = new PlayEffectWindow();
            data = UIObject.AddAndCreateConnection<playEffectWindowData>(m_aObj, null);
            tm = data;
            effectWindow.Init(data);
            AddWindowToList(effectWindow);
            NGUITools.SetLayer(m_aObj, 19); //把新手引导层下移,因为场景特效不受摄像机影响,层次比较高,
        }

        OnOpenCallBack();
    }
    public override void Close()
    {
        // Bundles are unloaded before the window is removed and cleaned; effectWindow is then
        // nulled so the Show methods are no-ops until the next load.
        clearEffects();

        RemoveWindowFromList(effectWindow);

        base.Close();

        if (effectWindow != null)
        {
            effectWindow.Clean();
            effectWindow = null;
        }
        data = null;
    }

    public override void Clean()
    {
        if (effectWindow != null)
        { effectWindow.Clean(); }

        clearEffects();

        base.Clean();
    }

    private void clearEffects()
    {
        if(effInfo.Count > 0)
        {
            // Values are copied to a list before unloading, and the map is cleared afterwards, so
            // a later LoadEffects records its ids again. An empty map does nothing.
            List<string> effList = new List<string>(effInfo.Values);
            int count = effList.Count;
            for (int i = 0; i < count; i++)
            {
                ResourceLoad.UnLoadAssetBundle(effList[i], null, true);
            }
            effInfo.Clear();
        }        
    }

    public void ShowLevelUpEff()
    {
        if (effectWindow != null)
        {
            effectWindow.SetPlayEffectType(9);
        }
    }
   
    public void ShowSucceEffect()
    {
        if (effectWindow != null)
        {
            // Type 1 is also the type CloseSuccessEffect closes.
            effectWindow.SetPlayEffectType(1);
        }
    }
    public void CloseSuccessEffect()
    {
        if (effectWindow != null)
        {
            effectWindow.CloseTypeEffect(1);
        }
    }
    public void ShowFailureEffect()
    {
        if (effectWindow != null)
        {
            effectWindow.SetPlayEffectType(2);
        }
    }
    public void Show3V3SuccessEffect()
    {
        if (effectWindow != null)
        {
            effectWindow.SetPlayEffectType(7);
        }
    }
    public void Show3V3FailedEffect()
    {
        if (effectWindow != null)
        {
            effectWindow.SetPlayEffectType(8);
        }
    }

    public void ShowAcceptEffect()
    {
        if (effectWindow != null)
        {
            effectWindow.SetPlayEffectType(3);
            // The sound plays only when the window exists, together with type 3.
            SoundManager.Play(1519, WindowSoundSource.MainWindow, true);
        }
    }

    public void ShowCompleteEffect()
    {
        if (effectWindow != null)
        {
            effectWindow.SetPlayEffectType(4);
            SoundManager.Play(1520, WindowSoundSource.MainWindow, true);
        }
    }
}
