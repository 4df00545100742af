/*
 * Shows timed full-window effects and fades them out. Init loads three model effects, whose
 * instances are parented under placeholder objects in playEffectWindowData and then hidden. If a
 * later request for a type finds the win effect missing, it reloads all three and opens that type
 * when the third load callback arrives. Each opened type is tracked in PlayType and playTime;
 * VTick fades its textures during the last second of showTime and then closes it. A PlayType of 0
 * means nothing is being timed.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;

public class PlayEffectWindow : UIWindow
{

    /// <summary>
    /// Seconds since the current type opened; reset when a type opens through SetPlayEffectType,
    /// when a type expires, or while the window is inactive.
    /// </summary>
    private float playTime = 0f;
    private int PlayType = 0;
    private playEffectWindowData windowData;
    private GameObject winEff = null;
    private GameObject loseEff = null;
    private GameObject wordEff = null;
    private GameObject levelUpEff = null;
    /// <summary>
    /// Counts load callbacks that carried a type; only Clean resets it.
    /// </summary>
    private int effectCount = 0;

    /// <summary>
    /// Total display time in seconds; the last second of it is the fade.
    /// </summary>
    private float showTime = 3f;

    public PlayEffectWindow()
    {

    }

    public void SetPlayEffectType(int type)
    {
        // While the level-up object is showing, any other type is ignored; the same type restarts.
        // If the win effect instance is missing, the type waits on a full reload instead of
        // opening now.
        if (windowData.levelUpEffObj.activeSelf && type != PlayType)
        {

            return;
        }
        if (winEff == null)
        {
            LoadAllEffects(type);
        }
        else
        {
            windowData.OpenEffect(type);
            playTime = 0f;
            PlayType = type;
        }
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }

    public override void Clean()
    {
        // Destroys each instantiated effect and resets the load counter; the placeholders in
        // windowData stay.
        if (winEff != null)
        {
            GameObject.Destroy(winEff);
            winEff = null;
        }

        if (loseEff != null)
        {
            GameObject.Destroy(loseEff);
            loseEff = null;
        }

        if (wordEff != null)
        {
            GameObject.Destroy(wordEff);
            wordEff = null;
        }
        if(levelUpEff != null)
        {
            GameObject.Destroy(levelUpEff);
            levelUpEff = null;
        }

        effectCount = 0;
        base.Clean();
    }

    public void CloseEffectWindow()
    {
        // Setting PlayType to 0 stops VTick timing, and all effects are hidden through windowData.
        playTime = 0f;
        PlayType = 0;
        windowData.CloseAllEffcet();

    }

    public override void Init(Window data)
    {
        base.Init();

        windowData = (playEffectWindowData)data;

        // Effects are loaded with no parameter here, so their callbacks never count toward opening
        // a type.
        windowData.CloseActionAll();
        LoadAllEffects();
        Open(true);
    }

    void LoadAllEffects(object parameter = null)
    {

        LoadEffects(23590, OnLoadWinEffOver, parameter);
        LoadEffects(23588, OnLoadLoseEffOver, parameter);
        LoadEffects(23589, OnLoadLevelUpEffOver, parameter);

    }

    private void CheckEffectLoadOver(object parameter)
    {
        // Each request starts three loads. For example, with type 7 passed to all three, the third
        // callback opens type 7. Only the callback that makes the count exactly three opens
        // anything, and the count is shared across requests until Clean.
        effectCount++;
        if (effectCount == 3)
        {
            int type = (int)parameter;
            OpenTypeEffect(type);
        }
    }

    /// <summary>
    /// Unlike SetPlayEffectType, this does not reset playTime and does not check the level-up
    /// guard.
    /// </summary>
    public void OpenTypeEffect(int type)
    {
        if (winEff == null)
        {
            LoadAllEffects(type);
        }
        else
        {
            windowData.OpenEffect(type);
            PlayType = type;
        }
    }

    public void CloseTypeEffect(int type)
    {
        if (null != windowData)
        {
            windowData.CloaseEffect(type);
        }
    }

    /// <summary>
    /// Ids already in effInfo are requested again but not recorded twice. An id
    /// missing from the model table is skipped without being recorded.
    /// </summary>
    void LoadEffects(int effId, AssetNode.OnLoadOver OnLoadEffOver = null, object parameter = null)
    {
        // effInfo belongs to the manager, so the manager can unload these bundles when it closes
        // or cleans.
        Table_ModelInfo tb = TableManager.GetModelInfo(effId);
        if (tb == null)
        { return; }
        if (!PlayEffectManager.GetInstance().effInfo.ContainsKey(effId))
        {
            PlayEffectManager.GetInstance().effInfo.Add(effId, tb.strFileName);
        }
        ResourceLoad.Load(tb.strFileName, OnLoadEffOver, null, parameter, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);

    }

    /// <summary>
    /// A null asset or a missing placeholder ends the callback before it counts. Any earlier
    /// instance is destroyed first, so repeated loads keep one win effect. The new instance is
    /// centered at scale one, and its placeholder is hidden until OpenEffect shows it.
    /// </summary>
    void OnLoadWinEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
            return;
        if (windowData.effect3V3SuccesObj != null)
        {
            if (winEff != null)
                GameObject.Destroy(winEff);
            winEff = UnityEngine.Object.Instantiate(obj) as GameObject;

            EngineExpand.SetParent(winEff, windowData.effect3V3SuccesObj);
            winEff.transform.localPosition = Vector3.zero;
            winEff.transform.localScale = Vector3.one;

            windowData.effect3V3SuccesObj.SetActive(false);
            if (parameter != null)
            {
                CheckEffectLoadOver(parameter);
            }
        }
    }

    /// <summary>
    /// Same handling as the win effect, for the 3v3 failed placeholder.
    /// </summary>
    void OnLoadLoseEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
            return;
        if (windowData.effect3V3FailedObj != null)
        {
            if (loseEff != null)
                GameObject.Destroy(loseEff);
            loseEff = UnityEngine.Object.Instantiate(obj) as GameObject;

            EngineExpand.SetParent(loseEff, windowData.effect3V3FailedObj);
            loseEff.transform.localPosition = Vector3.zero;
            loseEff.transform.localScale = Vector3.one;

            windowData.effect3V3FailedObj.SetActive(false);
            if (parameter != null)
            {
                CheckEffectLoadOver(parameter);
            }
        }
    }

    /// <summary>
    /// Unlike the other callbacks, its last argument is a string rather than a pool flag, and it
    /// does not destroy an earlier instance.
    /// </summary>
    void OnLoadWordEffOver(string path, UnityEngine.Object obj, object parameter, string script)
    {
        if (obj == null)
            return;

        if (windowData.wenziEffcet != null)
        {
            wordEff = UnityEngine.Object.Instantiate(obj) as GameObject;

            EngineExpand.SetParent(wordEff, windowData.wenziEffcet);
            wordEff.transform.localPosition = Vector3.zero;
            wordEff.transform.localScale = Vector3.one;

            windowData.wenziEffcet.SetActive(false);
            if (parameter != null)
            {
                CheckEffectLoadOver(parameter);
            }
        }
    }

    /// <summary>
    /// Same handling as the win effect, for the level-up placeholder.
    /// </summary>
    void OnLoadLevelUpEffOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
            return;
        if (windowData.levelUpEffObj != null)
        {
            if (levelUpEff != null)
                GameObject.Destroy(levelUpEff);
            levelUpEff = UnityEngine.Object.Instantiate(obj) as GameObject;

            EngineExpand.SetParent(levelUpEff, windowData.levelUpEffObj);
            levelUpEff.transform.localPosition = Vector3.zero;
            levelUpEff.transform.localScale = Vector3.one;

            windowData.levelUpEffObj.SetActive(false);
            if (parameter != null)
            {
                CheckEffectLoadOver(parameter);
            }
        }
    }
    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        // While the window is inactive, timing pauses and playTime restarts from zero, but
        // PlayType is kept.
        if (windowData.gameObject.activeInHierarchy)
        {
            if (PlayType != 0)
            {
                playTime += deltaTime;

                // With showTime 3 this is 3 - playTime, clamped to 0..1: 1 until 2 s, 0.5 at 2.5
                // s, and 0 from 3 s.
                float fAlpha = 1 - (playTime - (showTime - 1));

                if (fAlpha > 1f)
                {
                    fAlpha = 1f;
                }
                else if (fAlpha < 0f)
                {
                    fAlpha = 0f;
                }

                // Only types 1-4, 7 and 8 fade, and only while their object is active; type 9 has
                // no fade branch.
                if (playTime > showTime - 1)
                {
                    List<UITexture> list = null;
                    if (PlayType == 1)
                    {
                        if (windowData.SucceObj.activeSelf)
                            list = new List<UITexture>(windowData.SucceObj.transform.GetComponentsInChildren<UITexture>());

                    }
                    else if (PlayType == 2)
                    {
                        if (windowData.FailureObj.activeSelf)
                            list = new List<UITexture>(windowData.FailureObj.transform.GetComponentsInChildren<UITexture>());
                    }
                    else if (PlayType == 3)
                    {
                        if (windowData.AcceptObj.activeSelf)
                            list = new List<UITexture>(windowData.AcceptObj.transform.GetComponentsInChildren<UITexture>());
                    }
                    else if (PlayType == 4)
                    {
                        if (windowData.CompleteObj.activeSelf)
                            list = new List<UITexture>(windowData.CompleteObj.transform.GetComponentsInChildren<UITexture>());
                    }
                    else if (PlayType == 7)
                    {
                        if (windowData.success3v3BgObj.activeSelf)
                            list = new List<UITexture>(windowData.success3v3BgObj.transform.GetComponentsInChildren<UITexture>());
                    }
                    else if (PlayType == 8)
                    {
                        if (windowData.failed3v3BgObj.activeSelf)
                            list = new List<UITexture>(windowData.failed3v3BgObj.transform.GetComponentsInChildren<UITexture>());
                    }

                    if (null != list)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            list[i].alpha = fAlpha;
                        }
                    }

                }

                // After showTime, the matching type is closed (including 9) and PlayType returns
                // to 0; any other type is not closed but is still reset to 0.
                if (playTime > showTime)
                {
                    playTime = 0f;
                    if (PlayType == 1)
                    {
                        windowData.CloaseEffect(1);

                    }
                    else if (PlayType == 2)
                    {
                        windowData.CloaseEffect(2);
                    }
                    else if (PlayType == 3)
                    {
                        windowData.CloaseEffect(3);
                    }
                    else if (PlayType == 4)
                    {
                        windowData.CloaseEffect(4);
                    }
                    else if (PlayType == 7)
                    {
                        windowData.CloaseEffect(7);
                    }
                    else if (PlayType == 8)
                    {
                        windowData.CloaseEffect(8);
                    }
                    else if (PlayType == 9)
                    {
                        windowData.CloaseEffect(9);
                    }
                    PlayType = 0;
                }
            }
        }
        else
        {
            playTime = 0f;
        }
    }
}
