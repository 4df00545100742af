/*
 * Builds the photo-task effect objects under the anchor transforms in PhotoTaskWindowData and
 * switches which of three sets is visible. Init starts a chain of asset-bundle loads: model 20085
 * first, its callback starts 20088, and that callback starts 20086. Each model id is also passed
 * as the load parameter, so the shared callback LoadPhootEffOk can tell which set arrived. Each
 * set gets one clone per anchor. The Show methods turn one set on and the other two off, skipping
 * sets that have not loaded, and UnLoadPhotoEff releases the bundles whose names were kept.
 */
using System;
using System.Text;
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Engine;

public class PhotoTaskWindow : UIWindow
{
    private PhotoTaskWindowData windowData;
    /// <summary>
    /// Clones for each effect set, one per anchor; each array stays null until its bundle has
    /// loaded.
    /// </summary>
    private GameObject[] photoRuObjs;
    private GameObject[] photoChuObjs;
    private GameObject[] photoTingObjs;
    /// <summary>
    /// Bundle names kept for UnLoadPhotoEff; null means that bundle has nothing to release.
    /// </summary>
    private StringBuilder photoRuStr;
    private StringBuilder photoChuStr;
    private StringBuilder photoTingStr;
    /// <summary>
    /// Records that the ting set was requested, so the set can be shown when its bundle arrives
    /// later.
    /// </summary>
    private bool showPhotoTing;

    public override void Init(Window data)
    {
        base.Init();
        windowData = (PhotoTaskWindowData)data;
        LoadPhotoEff();
    }

    void LoadPhotoEff()
    {
        // The chain starts only if the table has this model; otherwise none of the three sets ever
        // loads.
        Table_ModelInfo tableInfo = TableManager.GetModelInfo(20085);
        if (tableInfo != null)
        {
            photoRuStr = new StringBuilder(tableInfo._filename);
            ResourceLoad.Load(tableInfo._filename, LoadPhootEffOk, null, 20085, ResourceLoad.LoadResEnum.ASSETBUNDLE);
        }
    }

    void LoadPhootEffOk(String path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // Stops callbacks that arrive after UnLoadPhotoEff has cleared windowData, and stops loads
        // that failed.
        if (obj == null || windowData == null)
        {
            return;
        }
        // The parameter is the model id passed to ResourceLoad.Load, boxed as an int; an id with
        // no case falls through and does nothing.
        int flag = (int)parameter;
        switch (flag)
        {
            case 20086:
                photoChuObjs = new GameObject[4];
                for (int i = 0; i < windowData.photoObjsPos.Length; i++)
                {
                    // Each clone is parented to its anchor and reset to identity rotation, zero
                    // local position and a scale of 320 on every axis; chu clones start hidden.
                    GameObject photoChuObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                    photoChuObj.transform.parent = windowData.photoObjsPos[i];
                    photoChuObjs[i] = photoChuObj;
                    photoChuObj.SetActive(false);
                    photoChuObj.transform.localRotation = Quaternion.identity;
                    photoChuObj.transform.localScale = new Vector3(320, 320, 320);
                    photoChuObj.transform.localPosition = Vector3.zero;
                }
                break;
            case 20085:
                photoRuObjs = new GameObject[4];
                for (int i = 0; i < windowData.photoObjsPos.Length; i++)
                {
                    GameObject photoRuObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                    photoRuObj.transform.parent = windowData.photoObjsPos[i];
                    photoRuObjs[i] = photoRuObj;
                    // Ru clones start visible, so this set shows as soon as it loads.
                    photoRuObj.SetActive(true);
                    photoRuObj.transform.localRotation = Quaternion.identity;
                    photoRuObj.transform.localScale = new Vector3(320, 320, 320);
                    photoRuObj.transform.localPosition = Vector3.zero;
                }

                // Starting the ting load only after ru makes the sets arrive in the order ru,
                // ting, chu.
                Table_ModelInfo tableInfoTing = TableManager.GetModelInfo(20088);
                if (tableInfoTing != null)
                {
                    photoTingStr = new StringBuilder(tableInfoTing._filename);
                    ResourceLoad.Load(tableInfoTing._filename, LoadPhootEffOk, null, 20088, ResourceLoad.LoadResEnum.ASSETBUNDLE);
                }
                break;
            case 20088:
                photoTingObjs = new GameObject[4];
                for (int i = 0; i < windowData.photoObjsPos.Length; i++)
                {
                    GameObject photoTingObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                    photoTingObj.transform.parent = windowData.photoObjsPos[i];
                    photoTingObjs[i] = photoTingObj;
                    photoTingObj.SetActive(false);
                    photoTingObj.transform.localRotation = Quaternion.identity;
                    photoTingObj.transform.localScale = new Vector3(320, 320, 320);
                    photoTingObj.transform.localPosition = Vector3.zero;
                }
                // The chu load starts from here, which makes chu the last set in the chain.
                Table_ModelInfo tableInfoChu = TableManager.GetModelInfo(20086);
                if (tableInfoChu != null)
                {
                    photoChuStr = new StringBuilder(tableInfoChu._filename);
                    ResourceLoad.Load(tableInfoChu._filename, LoadPhootEffOk, null, 20086, ResourceLoad.LoadResEnum.ASSETBUNDLE);
                }

                // Replays a ShowPhotoTingWindow call made before this set existed.
                if (showPhotoTing)
                {
                    ShowPhotoTingWindow();
                }
                break;
        }
    }

    public void SetSpriteAlpah(float alpha)
    {

    }

    /// <summary>
    /// Releases each bundle whose name was kept; clearing windowData makes any load still pending
    /// stop at the guard in LoadPhootEffOk.
    /// </summary>
    public void UnLoadPhotoEff()
    {
        if (photoRuStr != null)
        {
            ResourceLoad.UnLoadAssetBundle(photoRuStr.ToString(), LoadPhootEffOk);
            photoRuStr = null;
        }

        if (photoChuStr != null)
        {
            ResourceLoad.UnLoadAssetBundle(photoChuStr.ToString(), LoadPhootEffOk);
            photoChuStr = null;
        }

        if (photoTingStr != null)
        {
            ResourceLoad.UnLoadAssetBundle(photoTingStr.ToString(), LoadPhootEffOk);
            photoTingStr = null;
        }
        windowData = null;
    }

    /// <summary>
    /// Clears the pending-ting flag; nothing else happens until the chu set exists, because the
    /// loop length comes from that array.
    /// </summary>
    public void ShowPhotoRuWindow()
    {
        showPhotoTing = false;
        if (photoChuObjs == null)
        {
            return;
        }

        for (int i = 0; i < photoChuObjs.Length; i++)
        {
            if (photoChuObjs != null)
            {
                photoChuObjs[i].SetActive(false);
            }

            if (photoRuObjs != null)
            {
                photoRuObjs[i].SetActive(true);
            }

            if (photoTingObjs != null)
            {
                photoTingObjs[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Loops a fixed 4 times, changing each set only if it has loaded.
    /// </summary>
    public void ShowPhotoTingWindow()
    {
        showPhotoTing = true;
        for (int i = 0; i < 4; i++)
        {
            if (photoChuObjs != null)
            {
                photoChuObjs[i].SetActive(false);
            }

            if (photoRuObjs != null)
            {
                photoRuObjs[i].SetActive(false);
            }

            if (photoTingObjs != null)
            {
                photoTingObjs[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Middle step of the close sequence in PhotoTaskWindowManager: shows chu and hides ru and
    /// ting.
    /// </summary>
    public void ShowPhotoChuWindow()
    {
        for (int i = 0; i < 4; i++)
        {
            if (photoChuObjs != null)
            {
                photoChuObjs[i].SetActive(true);
            }

            if (photoRuObjs != null)
            {
                photoRuObjs[i].SetActive(false);
            }

            if (photoTingObjs != null)
            {
                photoTingObjs[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Changes only one named child in each ting and ru clone; missing children are skipped and the
    /// chu set is not touched.
    /// </summary>
    public void ShowAndHidePhoto( bool bFlag )
    {      
        for (int i = 0; i < 4; i++)
        {
            if (photoTingObjs != null)
            {
                Transform photoTiming = photoTingObjs[i].transform.FindChild("pingmutexiao_mengjing_2/zuoshang");
                if (photoTiming != null)
                {
                    photoTiming.gameObject.SetActive(bFlag);
                }
            }

            if (photoRuObjs != null)
            {
                Transform photoRu = photoRuObjs[i].transform.FindChild("pingmutexiao_mengjing_1/zuoshang");
                if (photoRu != null)
                {
                    photoRu.gameObject.SetActive(bFlag);
                }
            }
        }
             
    }
}
