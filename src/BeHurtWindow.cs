/*
 * Drives a hurt flash effect. On Init it loads an effect prefab from an asset bundle named in the
 * model table and places one copy under each anchor in the window data. SetMatAlpha is called
 * repeatedly to pulse a red tint on the effect materials, and after 54 calls it asks the manager
 * to close. UnLoadPhotoEff releases the bundle and drops the data, so any later callbacks do
 * nothing.
 */
using UnityEngine;
using System.Text;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;

public class BeHurtWindow : UIWindow 
{
    private BeHurtWindowData windowData;
    private GameObject[] photoRuObjs;
    /// <summary>
    /// Bundle filename kept so that UnLoadPhotoEff can release the same bundle.
    /// </summary>
    private StringBuilder photoRuStr;

    private Material[] effMats;
    private float matAlpha;
    private float addAlpha = 0.2f;
    private Color effColor = new Color(1f, 0f, 0f, 0f);
    private int times;

    public BeHurtWindow(){}

    public override void Init(Window data)
    {
        base.Init();
        windowData = (BeHurtWindowData)data;

        LoadPhotoEff();
    }

    private void LoadPhotoEff()
    {
        Table_ModelInfo t = TableManager.GetModelInfo(20065);
        if (t != null)
        {
            photoRuStr = new StringBuilder(t._filename);
            ResourceLoad.Load(t._filename, LoadPhootEffOk, null, 20065, ResourceLoad.LoadResEnum.ASSETBUNDLE, false);
        }
    }

    private void LoadPhootEffOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || windowData == null)
        {
            return;
        }

        photoRuObjs = new GameObject[4];
        effMats = new Material[4];

        // Each instance is parented under its anchor, and its local transform is then reset and
        // scaled up by 320.
        for (int i = 0; i < windowData.hurtObjsPos.Length; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
            go.transform.parent = windowData.hurtObjsPos[i];
            photoRuObjs[i] = go;
            go.SetActive(true);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = new Vector3(320, 320, 320);
            go.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Alpha moves in steps of 0.2, and the step flips sign once the value leaves 0..1. So the
    /// alpha rises past 1 by up to one step, then falls past 0 by up to one step, and repeats.
    /// </summary>
    public void SetMatAlpha()
    {
        if (windowData == null)
        {
            return;
        }
        times++;
        if (matAlpha > 1 || matAlpha < 0)
        {
            addAlpha = -addAlpha;
        }
        matAlpha += addAlpha;
        effColor.a = matAlpha;

        for (int i = 0; i < effMats.Length; i++)
        {
            effMats[i].SetColor("_TintColor", effColor);
        }

        // After 54 calls the effect ends by closing through the manager.
        if (times >= 54)
        {
            BeHurtWindowManager.GetInstance().Close();
        }
    }
    
    public void UnLoadPhotoEff()
    {
        if (photoRuStr != null)
        {
            ResourceLoad.UnLoadAssetBundle(photoRuStr.ToString(), LoadPhootEffOk, false);
            photoRuStr = null;
        }
        // Cleared so that LoadPhootEffOk and SetMatAlpha return early after unloading.
        windowData = null;
    }
}
