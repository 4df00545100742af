/*
 * Plays a cutscene driven by this object's own legacy Animation clip, and hides the game's UI
 * cameras, main camera and cached audio listener until the clip ends. Awake adds a "PlayEnd" event
 * at the end of the clip and starts it. Each Update then keeps the hidden objects off and moves
 * bound weapons and a mounted body into place. Most other methods take one '_'-separated string
 * and play model animations, spawn effects, change lights and cameras, swap equipment, mounts or
 * wings, or play sounds. Asset loads are asynchronous, and their callbacks read the shared
 * folderName, parentTrm and BindPlayerBody. PlayEnd restores everything hidden and calls
 * playEndCallBack.
 */
using UnityEngine;
using System.Collections.Generic;

using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Config;
public class PlayMovieObject : MonoBehaviour
{
    /// <summary>
    /// Signature of the callback that PlayEnd invokes once cameras and the audio listener are
    /// restored.
    /// </summary>
    public delegate void PlayEndDelegate();
    /// <summary>
    /// Set only in Awake, so getInstance returns the most recently awakened movie object.
    /// </summary>
    private static PlayMovieObject instance = null;
    public PlayEndDelegate playEndCallBack;
    /// <summary>
    /// Read only by ChangePlayerEquipe; when true, the player's outfit weapon is loaded after the
    /// body parts.
    /// </summary>
    public bool isChangeWeapone;

    // 创建模型的相机的根目录
    private Transform parentTrm = null;
    // 全部UI相机控制
    private List<Camera> uiCameraList;
    // 模型相机
    public List<Camera> modelCameraList = new List<Camera>();
    /// <summary>
    /// Models addressed by GameObject name. PlayAnimationEvent parses every non-null name here as
    /// an int, so a non-numeric name makes it throw.
    /// </summary>
    public List<GameObject> perfabsList = new List<GameObject>();
    // 灯光
    public List<Light> perLightList = new List<Light>();
    public List<AudioClip> clipList = new List<AudioClip>();
    // 游戏内的所有物体
    public List<MovieObject> objectList = new List<MovieObject>();
    // 模型的根目录
    private Transform BindPlayerBody = null;
    // 绑定拥有武器
    private List<BindWeapon> bindList = new List<BindWeapon>();
    // 主要摄像机
    private GameObject mainCamera = null;
    // 是否在播放
    private bool isPlay = false;
    /// <summary>
    /// UIRoot above NGUI's main camera; Update does nothing while this is null.
    /// </summary>
    private UIRoot root;
    // 职业名
    private string folderName = string.Empty;
    /// <summary>
    /// The "bone_rider" transform of the loaded mount; ProcessMount moves the rider body to its
    /// position every frame.
    /// </summary>
    public Transform mountPointTrm = null;
    /// <summary>
    /// Set to the rider's body when a mount loads; once non-null, Update calls ProcessMount each
    /// frame.
    /// </summary>
    public GameObject bodyPropMount;
    public Animation mountAnim, bodyAnim;
    /// <summary>
    /// Latest mount instance, set either by PlayAnimationEvent when a model already has a "Mount"
    /// child or by OnLoadMountOK.
    /// </summary>
    public GameObject mountGo;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        instance = this;
        // The Animation on this object, with a clip, is required; its clip length decides when the
        // movie ends.
        Animation ator = this.GetComponent<Animation>();
        AnimationEvent ae = new AnimationEvent();
        ae.functionName = "PlayEnd";
        ae.time = ator.clip.length;
        // The event is added to the clip asset itself, so without this check each new movie
        // instance would add another PlayEnd event to the same clip.
        if (System.Array.Find(ator.clip.events, e => e.functionName == "PlayEnd") == null)
        {
            ator.clip.AddEvent(ae);
        }
        ator.Play();

        uiCameraList = new List<Camera>();
        // Start reads cameras under root, so root has to be found here; Unity runs Awake before
        // Start.
        root = NGUITools.FindInParents<UIRoot>(UICamera.mainCamera.gameObject);
        // Stays true until PlayEnd runs, so OnDestroy can still restore the scene if the object is
        // destroyed before the end event fires.
        isPlay = true;
        // This listener is removed in OnDestroy; Update keeps the cached listener of ActorsManager
        // off meanwhile, so the scene keeps a single active listener.
        gameObject.AddComponent<AudioListener>();
        WaitWindowManager.GetInstance().WaitAnimCon(false);
    }

    void Start()
    {
        // Kept in mc and deactivated once in Update; PlayEnd reactivates it.
        mc = GameObject.Find("MainCamera");
        // GetComponentsInChildren skips inactive objects, so arr holds the UI cameras that are
        // active at Start.
        arr = root.gameObject.GetComponentsInChildren<Camera>();
        // Cameras that belong to the movie object itself.
        transAll = this.gameObject.GetComponentsInChildren<Camera>();
        // The movie survives scene loads; it ends only through PlayEnd or when it is destroyed.
        DontDestroyOnLoad(gameObject);
    }

    private Camera[] transAll;
    private Camera[] arr;
    /// <summary>
    /// update
    /// </summary>
    void Update()
    {
        if (root == null)
        {
            return;
        }

        // Walks arr backwards using index i - 1. When i is 0 the camera is null and skipped.
        // Example: Length 3 visits indexes 2, 1, 0.
        for (int i = arr.Length; i >= 0; i--)
        {
            Camera c = ((i - 1) < 0 ? null : arr[(i - 1)]);
            if (c != null)
            {
                Camera camera = c;
                // Turned off again every frame, and recorded once in uiCameraList because IndexOf
                // guards against duplicates, so PlayEnd can turn it back on.
                camera.gameObject.SetActive(false);
                if (uiCameraList.IndexOf(camera) < 0)
                {
                    uiCameraList.Add(camera);
                }
                
                bool isDynamic = true;
                for (int j = 0; j < transAll.Length; j++)
                {
                    if (transAll[j] == c)
                    {
                        isDynamic = false;
                    }
                }
                if (isDynamic)
                {
                    camera.gameObject.SetActive(false);
                    if (uiCameraList.IndexOf(camera) < 0)
                    {
                        uiCameraList.Add(camera);
                    }
                }
            }
        }

        // Runs once: after the first pass mainCamera is set. If no "MainCamera" object was found,
        // nothing is hidden.
        if (mc && mainCamera == null)
        {
            mainCamera = mc;
            mainCamera.SetActive(false);
        }

        // Kept off every frame while the movie runs; PlayEnd turns it on again.
        if (ActorsManager.Instance.CachAudioListen.gameObject.activeSelf)
        {
            ActorsManager.Instance.CachAudioListen.gameObject.SetActive(false);
        }

        
        // Weapons are not parented to bones. Each frame copies the bone's world position and
        // rotation onto the weapon. The pairs are built in OnLoadOK. Entries whose objects were
        // destroyed compare equal to null and are skipped.
        if (bindList.Count > 0)
        {
            foreach(BindWeapon bindItem in bindList)
            {
                if (bindItem.boneTrm != null && bindItem.weaponTrm != null)
                {
                    bindItem.weaponTrm.position = bindItem.boneTrm.position;
                    bindItem.weaponTrm.rotation = bindItem.boneTrm.rotation;
                }
            }
        }

        // Non-null only after a mount has loaded, so the rider body then follows the mount.
        if (bodyPropMount != null)
        {
            ProcessMount();
        }
    }

    private GameObject mc;
    /// <summary>
    /// OnDestroy
    /// </summary>
    void OnDestroy()
    {
        // PlayEnd clears isPlay, so destroying the object after the end event does not restore the
        // scene or call the callback again.
        if (isPlay)
        {
            PlayEnd();
        }
        Destroy(gameObject.GetComponent<AudioListener>());
    }
    /// <summary>
    /// Ends the movie early from outside with the same restore the end event does. It does not
    /// check isPlay and does not destroy this object.
    /// </summary>
    public void controlMovieEnd()
    {
        PlayEnd();
    }
    /// <summary>
    /// 播放动画后回调
    /// </summary>
    void PlayEnd()
    {
        isPlay = false;
        if (mainCamera)
        {
            mainCamera.SetActive(true);
        }
        // Re-enables every camera that Update hid. A camera with no child transforms is destroyed
        // instead of being kept.
        for (int i = uiCameraList.Count - 1; i >= 0; --i)
        {
            uiCameraList[i].gameObject.SetActive(true);
            if (uiCameraList[i].transform.childCount == 0)
            {
                NGUITools.Destroy(uiCameraList[i].gameObject);
            }
        } 
        // Turned back on whatever its state was before the movie.
        ActorsManager.Instance.CachAudioListen.gameObject.SetActive(true);
        if (playEndCallBack != null)
        {
            playEndCallBack();
        }
    }

    public static PlayMovieObject getInstance()
    {
        return instance;
    }



    /// <summary>
    /// Format "clip_modelId_loop[_speed]". Example "walk_3_1_1.5": clip walk, model named "3", loop
    /// wrap because field 2 is "1" (any other value means Once), speed 1.5. Fewer than three fields
    /// throws.
    /// </summary>
    private void PlayAnimationEvent(string action)
    {
        string[] actions = action.Split('_');
        string animName = actions[0];
        int id = int.Parse(actions[1]);
        float speed = 1.0f;
        WrapMode wrapMode = ((actions[2] == "1") ? WrapMode.Loop : WrapMode.Once);
        GameObject playerObject = null;
        Animation mountAnim = null;
        Animation bodyAnim = null;

        if (actions.Length > 3)
        {
            speed = float.Parse(action.Split('_')[3]);
        }
        // The loop does not break, so if several models parse to id, the last one that has a
        // "bodyctrl" child wins.
        for (int i = 0; i < perfabsList.Count; i++)
        {
            if (perfabsList[i] != null && int.Parse(perfabsList[i].name) == id)
            {
                Transform bodyCtrl = this.GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
                if (bodyCtrl != null)
                {
                    bodyAnim = bodyCtrl.GetComponent<Animation>();
                    playerObject = perfabsList[i];
                }
            }
        }
        if (playerObject != null)
        {
            // For walk or stand, a model with a "Mount" child plays the base clip on the mount's
            // bodyctrl, always looping at the given speed. The rider body switches to "mount_walk"
            // or "mount_stand". Without a mount the name stays unchanged.
            if (animName == "walk")
            {
                Transform mount = TTools.GetChildByName(playerObject.transform, "Mount");
                if (mount == null)
                {
                    animName = "walk";
                }
                else
                {
                    mountGo = mount.gameObject;
                    mountAnim = TTools.GetChildByName(mountGo.transform, "bodyctrl").gameObject.GetComponent<Animation>();
                    animName = "mount_walk";
                    mountAnim["walk"].speed = speed;
                    mountAnim["walk"].wrapMode = WrapMode.Loop;
                    mountAnim.CrossFade("walk");
                }
            }
            if (animName == "stand")
            {
                Transform mount2 = TTools.GetChildByName(playerObject.transform, "Mount");
                if (mount2 == null)
                {
                    animName = "stand";
                }
                else
                {
                    mountGo = mount2.gameObject;
                    mountAnim = TTools.GetChildByName(mountGo.transform, "bodyctrl").gameObject.GetComponent<Animation>();
                    animName = "mount_stand";
                    mountAnim["stand"].speed = speed;
                    mountAnim["stand"].wrapMode = WrapMode.Loop;
                    mountAnim.CrossFade("stand");
                }
            }
        }
        // A clip name the body lacks makes the call do nothing. The wrap mode is set on the whole
        // Animation, and the clip becomes its default clip.
        if (bodyAnim != null && bodyAnim.GetClip(animName))
        {
            bodyAnim[animName].speed = speed;
            bodyAnim.wrapMode = wrapMode;
            bodyAnim.CrossFade(animName);
            bodyAnim.clip = bodyAnim.GetClip(animName);
        }
    }

    /// <summary>
    /// Next one-based index; with 2 models listed this returns 3.
    /// </summary>
    public int GetIndexId()
    {
        return perfabsList.Count + 1;
    }
    public string GetCamearId()
    {
        // Example: with two model cameras listed this returns "camear3".
        return string.Format("camear{0}", ((int)(modelCameraList.Count + 1)).ToString());
    }
    public string GetLightName()
    {
        return string.Format("LightObj{0}", ((int)(perLightList.Count + 1)).ToString());
    }

    private void CreateEffectEvent(string effect)
    {
        // Format "effectId_modelName". The asset path is PathSuff plus the table filename with '\'
        // turned into '/', cut at the first '.'. Example: "fx\a.prefab" becomes PathSuff + "fx/a".
        int effId = int.Parse(effect.Split('_')[0]);
        string bindName = effect.Split('_')[1];
        GameObject bindGo = null;
        for (int i = 0; i < perfabsList.Count; i++)
        {
            // No break, so the last model with that name becomes the anchor passed to the load
            // callback.
            if (perfabsList[i] != null && perfabsList[i].name == bindName)
            {
                bindGo = perfabsList[i];
            }
        }
        Table_ModelInfo tmi = TableManager.GetModelInfo(effId);
        string assetName = ConstantConfig.PathSuff + tmi._filename.Replace('\\', '/');
        assetName = assetName.Split('.')[0];
        ResourceLoad.Load(assetName, effectLoadOver, null, bindGo, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    private void effectLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        GameObject bindObj = parameter as GameObject;
        GameObject effect = Instantiate(obj) as GameObject;

        if (effect != null)
        {
            // Parented to the movie object and placed at the anchor's local position and rotation,
            // not its world pose.
            effect.transform.parent = gameObject.transform;
            effect.transform.localPosition = bindObj.transform.localPosition;
            effect.transform.localRotation = bindObj.transform.localRotation;
            // The root gets the MOVIE_PLAY layer here because SetLayer only changes descendants.
            effect.layer = LayerMask.NameToLayer("MOVIE_PLAY");
            SetLayer(effect.transform);
        }
    }

    /// <summary>
    /// Depth-first over every descendant, excluding tf itself.
    /// </summary>
    private void SetLayer(Transform tf)
    {
        foreach (Transform child in tf)
        {
            child.gameObject.layer = LayerMask.NameToLayer("MOVIE_PLAY");
            if (child.childCount > 0)
            {
                SetLayer(child);
            }
        }
    }

    private void CreateTextEffectByPos(string effect)
    {
        // Format "effectId_x_y_z". The position goes through the loader as a boxed Vector3 and is
        // unboxed in OnLoadOverTextEffect.
        int effId = int.Parse(effect.Split('_')[0]);
        string transX = effect.Split('_')[1];
        string transY = effect.Split('_')[2];
        string transZ = effect.Split('_')[3];
        UnityEngine.Vector3 trans = new UnityEngine.Vector3(float.Parse(transX), float.Parse(transY), float.Parse(transZ));
        Table_ModelInfo tmi = TableManager.GetModelInfo(effId);
        string assetName = ConstantConfig.PathSuff + tmi._filename.Replace('\\', '/');
        assetName = assetName.Split('.')[0];
        ResourceLoad.Load(assetName, OnLoadOverTextEffect, null, trans, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }


    private void OnLoadOverTextEffect(string path, Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }

        GameObject effect = Instantiate(obj) as GameObject;
        effect.layer = LayerMask.NameToLayer("MOVIE_PLAY");
        SetLayer(effect.transform);

        // The parent is set before scale and position, so the 320 scale and the given position are
        // relative to the subtitle sprite's parent.
        effect.transform.parent = MovieTextSprite.getInstance().transform.parent;
        effect.transform.localScale = new UnityEngine.Vector3(320, 320, 320);
        effect.transform.localPosition = (UnityEngine.Vector3)parameter;
    }

    private void CreateEffectByBind(string effect)
    {
        // Format "effectId_modelName_boneName". The two names are joined with '_' and split again
        // in OnLoadEffect, so only their first '_'-free parts survive.
        int effId = int.Parse(effect.Split('_')[0]);
        string bindString = effect.Split('_')[1];
        string bindName = effect.Split('_')[2];
        Table_ModelInfo tmi = TableManager.GetModelInfo(effId);
        string assetName = ConstantConfig.PathSuff + tmi._filename.Replace('\\', '/');
        assetName = assetName.Split('.')[0];

        ResourceLoad.Load(assetName, OnLoadEffect, null, bindString + "_" + bindName, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    private void OnLoadEffect(string path, Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        string nameString = (string)parameter;
        string bindString = nameString.Split('_')[0];
        string bindName = nameString.Split('_')[1];
        GameObject effect = Instantiate(obj) as GameObject;
        effect.layer = LayerMask.NameToLayer("MOVIE_PLAY");
        SetLayer(effect.transform);
        // Uses the overload that receives the bundle path, so auto-destroying effects can unload
        // their bundle.
        OnLoadEffOK(bindString, effect, bindName, path);
    }

    /// <summary>
    /// Format "name_type_r:g:b:a_intensity", with 0–255 color parts. Example
    /// "LightObj1_Point_255:128:0:255_1.5" gives color (1, 0.502, 0, 1) and intensity 1.5. An
    /// unknown type leaves the type as it was but still applies color and intensity. Every light
    /// with that name is changed.
    /// </summary>
    private void ChangeLightParam(string param)
    {
        string lightName = param.Split('_')[0].ToString();
        string lightType = param.Split('_')[1].ToString();
        string[] color = param.Split('_')[2].ToString().Split(':');
        Color tempColor = new Color(float.Parse(color[0]) / 255, float.Parse(color[1]) / 255, float.Parse(color[2]) / 255, float.Parse(color[3]) / 255);
        float intensity = float.Parse(param.Split('_')[3].ToString());
        for (int i = 0; i < perLightList.Count; i++)
        {
            if (perLightList[i] != null)
            {
                if (perLightList[i].name == lightName)
                {
                    if (lightType.Equals("Directional"))
                    {
                        perLightList[i].type = LightType.Directional;
                    }
                    else if (lightType.Equals("Point"))
                    {
                        perLightList[i].type = LightType.Point;
                    }
                    else if (lightType.Equals("Spot"))
                    {
                        perLightList[i].type = LightType.Spot;
                    }
                    else if (lightType.Equals("Area"))
                    {
                        perLightList[i].type = LightType.Area;
                    }
                    perLightList[i].color = tempColor;
                    perLightList[i].intensity = intensity;
                }
            }
        }
    }
    /// <summary>
    /// The matching camera is activated and made Camera.current, and every other listed camera is
    /// deactivated. If nothing matches, all of them end up off.
    /// </summary>
    private void ChangeCamearByName(string camearName)
    {
        for (int i = 0; i < modelCameraList.Count; i++)
        {
            if (modelCameraList[i] != null)
            {
                if (modelCameraList[i].gameObject.name == camearName)
                {
                    modelCameraList[i].gameObject.SetActive(true);
                    Camera.SetupCurrent(modelCameraList[i]);
                }
                else
                {
                    modelCameraList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnLoadEffOK(string bindString, GameObject effect, string bindName, string path)
    {
        if (effect == null)
        {
            return;
        }
        GameObject obj = effect;
        // Takes the first model named bindString. The TSEffect target becomes that model's
        // descendant named bindName.
        obj.name = "eff";
        TSEffect efb = obj.GetComponentInChildren<TSEffect>();

        GameObject gs = null;
        for (int i = 0; i < perfabsList.Count; i++)
        {
            if (perfabsList[i] != null && perfabsList[i].name == bindString)
            {
                gs = perfabsList[i];
                break;
            }
        }
        if (efb)
        {
            if (TTools.GetChildByName(gs.transform, bindName))
            {
                efb.TargObject = TTools.GetChildByName(gs.transform, bindName).gameObject;
            }
            // Auto-destroying effects are destroyed one second after their fTime, and the bundle
            // loaded from path is unloaded. OnDestoryEffect holds only the latest closure, but
            // each closure is registered with the delay separately.
            if (efb.bAutoDestory)
            {
                OnDestoryEffect = delegate()
                {
                    if (efb != null)
                    {
                        efb.transform.parent = null;
                        Destroy(efb.gameObject);
                    }
                    ResourceLoad.UnLoadAssetBundle(path, OnLoadEffect, false);
                };
                ZLib.Tick.AddDelayCallback(efb.fTime + 1f, OnDestoryEffect);
            }
        }

        BindBody bindBody = obj.GetComponentInChildren<BindBody>();
        if (bindBody)
        {
            bindBody.Play();
        }

        // Parenting goes through efb.TargObject, so this path relies on the prefab carrying a
        // TSEffect whose target is set.
        obj.transform.parent = efb.TargObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(true);
        obj.transform.localScale = Vector3.one;
    }

    private void OnLoadEffOK(string bindString, GameObject effect, string bindName)
    {
        if (effect == null)
        {
            return;
        }
        GameObject obj = effect;
        obj.name = "eff";
        TSEffect efb = obj.GetComponentInChildren<TSEffect>();
        GameObject gs = null;
        for (int i = 0; i < perfabsList.Count; i++)
        {
            if (perfabsList[i].name == bindString)
            {
                gs = perfabsList[i];
                break;
            }
        }
        if (efb)
        {
            efb.TargObject = TTools.GetChildByName(gs.transform, bindName).gameObject;
        }

        BindBody bindBody = obj.GetComponentInChildren<BindBody>();
        if (bindBody)
        {
            bindBody.Play();
        }

        obj.transform.parent = efb.TargObject.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(true);
        obj.transform.localScale = Vector3.one;
    }




    private void ChangePlayerEquipe(string changeEquipe)
    {
        // folderName comes from the local player's occupation. Any other occupation leaves the
        // previous folderName in place.
        switch (PlayerGameInfo.GetInst().Data.Occupation)
        {
            case (int)EOCCUPATION.DS:
                folderName = "DS";
                break;
            case (int)EOCCUPATION.YX:
                folderName = "YX";
                break;
            case (int)EOCCUPATION.LR:
                folderName = "LR";
                break;
            case (int)EOCCUPATION.FS:
                folderName = "FS";
                break;
        }
        for (int i = 0; i < perfabsList.Count; i++)
        {
            if (perfabsList[i] != null)
            {
                if (changeEquipe == perfabsList[i].name)
                {
                    // Only the first model with that name is changed, because of the return.
                    // Example: DressId 10, HeadWearId 20, PantsId 30 give
                    // "armor_10|face_00|hair_20|leg_30".
                    BindPlayerBody = GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
                    parentTrm = BindPlayerBody;
                    this.DoChange(string.Format("armor_{0}|face_00|hair_{1}|leg_{2}", PlayerGameInfo.GetInst().Data.DressId, PlayerGameInfo.GetInst().Data.HeadWearId, PlayerGameInfo.GetInst().Data.PantsId));
                    if (isChangeWeapone)
                    {
                        ChangeWeapon(PlayerGameInfo.GetInst().Data.OutfitAvatarId);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Format "modelName_folder_level". Level 0 uses "00" for all parts. Otherwise each id is level
    /// × 10; level 3 gives "armor_30|face_00|hair_30|leg_30". If no model matches, the previous
    /// BindPlayerBody is used.
    /// </summary>
    public void ChangePlayerZhuangBei(string changeZhuangBei)
    {
        string[] changeZhuangBeiIndex = changeZhuangBei.Split('_');
        for (int j = 0; j < perfabsList.Count; j++)
        {
            if ((perfabsList[j] != null) && (perfabsList[j].name == changeZhuangBeiIndex[0]))
            {
                BindPlayerBody = this.GetPlayerBodyCtrl(perfabsList[j].transform, "bodyctrl");
                parentTrm = BindPlayerBody;
                break;
            }
        }
        string currEquipInfoStr;
        if (int.Parse(changeZhuangBeiIndex[2]) == 0)
        {
            currEquipInfoStr = "armor_00|face_00|hair_00|leg_00";
        }
        else
        {
            currEquipInfoStr = "armor_" + (int.Parse(changeZhuangBeiIndex[2]) * 10) + "|face_00|hair_" + (int.Parse(changeZhuangBeiIndex[2]) * 10) + "|leg_" + (int.Parse(changeZhuangBeiIndex[2]) * 10);
        }

        folderName = changeZhuangBeiIndex[1];
        // DoChange only starts asynchronous loads, so the new parts arrive in OnLoaded after this
        // method has returned.
        this.DoChange(currEquipInfoStr);

        BindPlayerBody.gameObject.SetActive(false);
        BindPlayerBody.gameObject.SetActive(true);
        if (BindPlayerBody.GetComponent<Animation>().GetClip("stand") != null)
        {
            BindPlayerBody.GetComponent<Animation>().Play("stand");
        }
    }

    /// <summary>
    /// Format "modelName_folder_level"; any other field count is ignored. Level 0 removes the
    /// "Weapons" sibling of bodyctrl. Example: folder DS, level 2 loads
    /// ".../wuqi/DS/20/DS_weapon_20".
    /// </summary>
    public void ChangePlayerWeapon(string changeWeapon)
    {
        string[] changeWeaponInfo = changeWeapon.Split('_');
        if (changeWeaponInfo.Length != 3)
        {
            return;
        }
        for (int j = 0; j < perfabsList.Count; j++)
        {
            if ((perfabsList[j] != null) && (perfabsList[j].name == changeWeaponInfo[0]))
            {
                BindPlayerBody = this.GetPlayerBodyCtrl(perfabsList[j].transform, "bodyctrl");
                parentTrm = BindPlayerBody;
                break;
            }
        }
        if (int.Parse(changeWeaponInfo[2]) == 0)
        {
            this.RemoveObject(BindPlayerBody.parent, "Weapons");
            return;
        }
        string resPath = ConstantConfig.PathSuff + "ArtRes/SkeletonMesh/Public/Prefab/wuqi/" + changeWeaponInfo[1] + "/" + (int.Parse(changeWeaponInfo[2]) * 10) + "/" + changeWeaponInfo[1] + "_weapon_" + (int.Parse(changeWeaponInfo[2]) * 10);
        ResourceLoad.Load(resPath, OnLoadOK, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }


    /// <summary>
    /// Format "modelName_mountId". Id 0 removes the "Mount" child of the model root. parentTrm is
    /// not touched here, only BindPlayerBody.
    /// </summary>
    public void ChangePlayerMount(string changeMount)
    {
        string[] changeMountInfo = changeMount.Split('_');

        for (int j = 0; j < perfabsList.Count; j++)
        {
            if ((perfabsList[j] != null) && (perfabsList[j].name == changeMountInfo[0]))
            {
                BindPlayerBody = this.GetPlayerBodyCtrl(perfabsList[j].transform, "bodyctrl");
                break;
            }
        }
        if (int.Parse(changeMountInfo[1]) == 0)
        {
            this.RemoveObject(BindPlayerBody.parent, "Mount");
            return;
        }
        Table_ModelInfo tmi = TableManager.GetModelInfo(int.Parse(changeMountInfo[1]));
        string resPath = ConstantConfig.PathSuff + tmi._filename.Replace('\\', '/').Replace(".prefab", string.Empty);
        ResourceLoad.Load(resPath, OnLoadMountOK, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    /// <summary>
    /// Format "modelName_wingId". Unlike mounts, wings live under bodyctrl itself, so removal looks
    /// there. The ".prefab" extension is stripped with Replace, not by cutting at '.'.
    /// </summary>
    public void ChangePlayerWing(string changeWing)
    {
        string[] changeWingInfo = changeWing.Split('_');

        for (int j = 0; j < perfabsList.Count; j++)
        {
            if ((perfabsList[j] != null) && (perfabsList[j].name == changeWingInfo[0]))
            {
                BindPlayerBody = this.GetPlayerBodyCtrl(perfabsList[j].transform, "bodyctrl");
                break;
            }
        }
        if (int.Parse(changeWingInfo[1]) == 0)
        {
            this.RemoveObject(BindPlayerBody, "Wing");
            return;
        }
        Table_ModelInfo tmi = TableManager.GetModelInfo(int.Parse(changeWingInfo[1]));
        string resPath = ConstantConfig.PathSuff + tmi._filename.Replace('\\', '/').Replace(".prefab", string.Empty);
        ResourceLoad.Load(resPath, OnLoadWingOK, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    /// <summary>
    /// folderName is set even when no model matches. The string includes a weapon entry, so
    /// DoChange also loads a "weapon" part from the same folder.
    /// </summary>
    public void ChangeEquipeByIndexId(string modelName, string bipMap, string zhiyeName, string faceID, string hairID, string armorID, string legID, string weaponID)
    {
        Transform pt = null;
        folderName = zhiyeName;
        for (int i = 0; i < perfabsList.Count; i++)
        {
            if (perfabsList[i] != null)
            {
                if (modelName == perfabsList[i].name)
                {
                    pt = this.GetPlayerBodyCtrl(perfabsList[i].transform, "bodyctrl");
                    this.parentTrm = pt;
                    string currEquipInfoStr = string.Format("armor_{0}|face_{1}|hair_{2}|leg_{3}|weapon_{4}", armorID, faceID, hairID, legID, weaponID);
                    this.DoChange(currEquipInfoStr);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Same as the overload above, but it takes the model object directly instead of searching
    /// perfabsList.
    /// </summary>
    public void ChangeEquipeByIndexId(GameObject go, string bipMap, string zhiyeName, string faceID, string hairID, string armorID, string legID, string weaponID)
    {
        Transform pt = null;
        folderName = zhiyeName;
        pt = this.GetPlayerBodyCtrl(go.transform, "bodyctrl");
        this.parentTrm = pt;
        string currEquipInfoStr = string.Format("armor_{0}|face_{1}|hair_{2}|leg_{3}|weapon_{4}", armorID, faceID, hairID, legID, weaponID);
        this.DoChange(currEquipInfoStr);
    }

    /// <summary>
    /// Case-insensitive, depth-first pre-order search that includes ts itself; the first match
    /// wins.
    /// </summary>
    public Transform GetChildByName(Transform ts, string name)
    {
        if (ts == null)
        {
            return null;
        }
        else if (ts.name.ToLower() == name.ToLower())
        {
            return ts;
        }
        else
        {
            foreach (Transform item in ts)
            {
                Transform tc = GetChildByName(item, name);
                if (tc != null)
                {
                    return tc;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Looks only at direct children, case-insensitively.
    /// </summary>
    public Transform GetBeasChildByName(Transform ts, string name)
    {
        if (ts == null)
        {
            return null;
        }

        foreach (Transform item in ts)
        {
            if (item.name.ToLower() == name.ToLower())
            {
                return item;
            }
        }

        return null;
    }

    private Transform[] GetChild(GameObject go)
    {
        // Includes go's own transform; inactive children are skipped.
        Transform[] trans = go.GetComponentsInChildren<Transform>();
        return trans;
    }

    private void CreateSubtitle(string text)
    {
        MovieTextSprite.getInstance().SetMovieText(text);
    }

    /// <summary>
    /// Takes '|'-separated entries; an entry may hold several ':'-separated items, each optionally
    /// "part!material". Callers set parentTrm and folderName first. Example: folder DS, item
    /// "armor_10" loads PathSuff + "ArtRes/SkeletonMesh/Public/Prefab/DS/DS_armor_10".
    /// </summary>
    private void DoChange(string currEquipInfoStr)
    {
        string[] splitDetail = currEquipInfoStr.Split('|');
        List<string> changeList = new List<string>();
        for (int i = 0; i < splitDetail.Length; i++)
        {
            changeList.Add(splitDetail[i]);
        }
        List<string> equipList = new List<string>();
        // Children whose middle part matches an entry's part type (see isUsed) go to equipList.
        // Others are removed from changeList only when an entry equals their full name.
        foreach (Transform child in this.parentTrm)
        {
            if (this.isUsed(child.name, splitDetail) == false)
            {
                equipList.Add(child.name);
            }
            else
            {
                changeList.Remove(child.name);
            }
        }

        for (int i = 0; i < changeList.Count; i++)
        {
            string[] changeArr = changeList[i].Split(':');
            foreach (string item in changeArr)
            {
                string[] changeName = item.Split('!');
                string meterialName = string.Empty;
                if (changeName.Length > 1)
                {
                    meterialName = changeName[1];
                }

                string resPath = string.Format("{0}ArtRes/SkeletonMesh/Public/Prefab/{1}/{2}_{3}", ConstantConfig.PathSuff, folderName, folderName, changeName[0]);
                ResourceLoad.Load(resPath, OnLoaded, null, meterialName, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
            }
        }
    }

    private void OnLoaded(string path, Object obj, object parameter, bool isPoolRes)
    {
        // A destroyed Unity object compares equal to null, so a load that finishes after the movie
        // is gone is dropped.
        if(this == null)
        {
            return;
        }


        if (obj == null)
        {
            return;
        }
        GameObject go = Instantiate(obj) as GameObject;

        string assetName = path.Replace('\\', '/');
        int stId = assetName.LastIndexOf('/');
        string filename = assetName.Substring(stId + 1, assetName.Length - stId - 1);
        filename = filename.Split('.')[0];

        // Drops the first three and last three characters: "DS_armor_10" gives "armor". A file
        // name shorter than 6 characters throws.
        string attName = filename.Substring(3, filename.Length - 6);

        if(BindPlayerBody != null)
        {
            foreach (Transform item in BindPlayerBody)
            {
                if (item.name.Length >= 6)
                {
                    // The existing part of the same type under the body is destroyed so the new
                    // one replaces it.
                    if (item.name.Substring(3, item.name.Length - 6) == attName)
                    {
                        UnityEngine.Object.Destroy(item.gameObject);
                    }
                }
            }
        }
        

        string[] cloth = filename.Split('.');
        string sourceName = cloth[0];
        Transform targetTrans = GetChildByName(go.transform, sourceName);
        if (targetTrans != null)
        {
            targetTrans.transform.parent = this.parentTrm;
            targetTrans.gameObject.layer = this.parentTrm.gameObject.layer;
            SkinnedMeshRenderer sourceRender = targetTrans.GetComponent<SkinnedMeshRenderer>();
            if (sourceRender != null)
            {
                Transform[] transArr = new Transform[sourceRender.bones.Length];
                for (int n = 0; n < sourceRender.bones.Length; n++)
                {
                    // Bones are matched by name anywhere under parentTrm. A bone with no match
                    // stays null in the new array.
                    Transform beadTran = GetChildByName(targetTrans.transform.parent, sourceRender.bones[n].name);
                    if (beadTran == null)
                    {
                        continue;
                    }

                    transArr[n] = beadTran;
                }

                if(BindPlayerBody != null)
                {
                    // DS and YX parts use the "Bip01" root bone; all others use "Bip001".
                    if (filename.Contains("DS") || filename.Contains("YX"))
                    {
                        sourceRender.rootBone = BindPlayerBody.FindChild("Bip01");
                    }
                    else
                    {
                        sourceRender.rootBone = BindPlayerBody.FindChild("Bip001");
                    }                    
                }

                sourceRender.bones = transArr;
                SkinnedCloth cld = sourceRender.GetComponent<SkinnedCloth>();
                if (cld != null)
                {
                    // Zero stops the cloth from reacting to world acceleration.
                    cld.worldAccelerationScale = 0.0f;
                }
            }
        }
        // The mesh was reparented out of go above, so only the rest of the loaded instance is
        // destroyed here.
        Object.DestroyObject(go.gameObject);
    }
    public void OnLoadMountOK(string path, Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        // Any earlier mount is removed first. The new one sits at the identity pose under the
        // model root, next to bodyctrl.
        this.RemoveObject(BindPlayerBody.parent, "Mount");
        mountGo = Instantiate(obj) as GameObject;
        mountGo.transform.parent = BindPlayerBody.parent;
        mountGo.transform.localPosition = Vector3.zero;
        mountGo.transform.localScale = Vector3.one;
        mountGo.transform.localRotation = Quaternion.identity;
        mountGo.name = "Mount";
        mountGo.layer = LayerMask.NameToLayer("MOVIE_PLAY");
        SetLayer(mountGo.transform);
        mountPointTrm = TTools.GetChildByName(mountGo.transform, "bone_rider");
        // Setting these two fields makes Update snap the body to the rider bone from now on.
        bodyPropMount = BindPlayerBody.gameObject;
    }

    public void OnLoadWingOK(string path, Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        this.RemoveObject(BindPlayerBody, "Wing");
        GameObject wing = Instantiate(obj) as GameObject;
        wing.name = "Wing";
        // The wing prefab needs a "bodyctrl" child; its animation is set to loop without autoplay.
        GameObject wingbodyGo = TTools.GetChildByName(wing.transform, "bodyctrl").gameObject;
        wing.transform.parent = BindPlayerBody;
        wing.transform.localScale = Vector3.one;
        wing.SetActive(true);

        wing.transform.localPosition = Vector3.zero;
        wing.transform.localRotation = Quaternion.identity;
        wing.layer = LayerMask.NameToLayer("MOVIE_PLAY");
        SetLayer(wing.transform);
        Transform bind = TTools.GetChildByName(BindPlayerBody, "bone_wing");
        // Each direct child of the wing's bodyctrl gets an EffectBind pointing at the body's
        // "bone_wing".
        foreach (Transform item in wingbodyGo.transform)
        {
            EffectBind effBind = item.gameObject.AddComponent<EffectBind>();
            effBind.ts = bind;
        }
        Animation anim = wingbodyGo.animation;
        anim.playAutomatically = false;
        anim.wrapMode = WrapMode.Loop;
    }

    /// <summary>
    /// Returns false when the middle of name matches some entry minus its last three characters.
    /// Example: "DS_armor_10" gives "armor", and "armor_10" gives "armor", so the result is false.
    /// A name shorter than 6 returns true.
    /// </summary>
    private bool isUsed(string name, string[] val)
    {
        foreach (string item in val)
        {
            if (name.Length < 6)
            {
                return true;
            }
            if (name.Substring(3, name.Length - 6) == item.Substring(0, item.Length - 3))
            {
                return false;
            }

        }
        return true;
    }

    /// <summary>
    /// Looks only at direct children, case-insensitively, and returns the first match or null.
    /// </summary>
    public Transform GetPlayerBodyCtrl(Transform ts, string name)
    {
        if (ts == null)
        {
            return null;
        }
        foreach (Transform item in ts)
        {
            if (item.name.ToLower() == name.ToLower())
            {
                return item;
            }
        }
        return null;
    }
    public void ProcessMount()
    {

        if (bodyPropMount == null)
        {
            return;
        }
        // With a rider bone, only the world position follows it, not the rotation. Without one,
        // the body is reset to its parent's origin.
        if (BindPlayerBody != null && mountPointTrm != null)
        {
            bodyPropMount.transform.position = mountPointTrm.position;
        }
        if (BindPlayerBody != null && mountPointTrm == null)
        {
            bodyPropMount.transform.localPosition = Vector3.zero;
            bodyPropMount.transform.localRotation = Quaternion.identity;
            bodyPropMount.transform.localScale = Vector3.one;
        }
    }

    public void RemoveObject(Transform root, string name)
    {
        // Looks only at direct children, case-insensitively, and destroys every match. Destroy is
        // deferred, so a replacement added later in the same frame is not affected.
        foreach (Transform item in root)
        {
            if (item.name.ToLower() == name.ToLower())
            {
                Object.Destroy(item.gameObject);
            }
        }
    }

    public void ChangeWeapon(int weaponID)
    {
        // The id is zero-padded: 5 gives "05", for example ".../wuqi/FS/05/FS_weapon_05".
        string path = string.Format("{0}ArtRes/SkeletonMesh/Public/Prefab/wuqi/{1}/{2}/{1}_weapon_{2}", ConstantConfig.PathSuff, folderName, weaponID.ToString("00"));
        ResourceLoad.Load(path, OnLoadOK, null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    private void OnLoadOK(string path, Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        // The old "Weapons" sibling is removed with an exact, case-sensitive name match before the
        // new one is added.
        foreach (Transform item in parentTrm.parent)
        {
            if (item.name == "Weapons")
            {
                Object.Destroy(item.gameObject);
            }
        }
        GameObject go = Instantiate(obj) as GameObject;
        go.transform.parent = parentTrm.parent;
        go.transform.localScale = Vector3.one;
        go.name = "Weapons";
        go.layer = LayerMask.NameToLayer("MOVIE_PLAY");
        SetLayer(go.transform);
        // Children of the prefab's first child are named with four '_' fields. The fourth field is
        // the bone under parentTrm that the child follows. Other names, or bones that aren't
        // found, are skipped.
        Transform tr = go.transform.GetChild(0);
        foreach (Transform item in tr)
        {
            string na = item.name;
            string[] weaponInfo = na.Split('_');
            if (weaponInfo.Length != 4)
            {
                continue;
            }

            BindWeapon bw = new BindWeapon();
            bw.boneTrm = TTools.GetChildByName(parentTrm, weaponInfo[3]);
            if (bw.boneTrm == null)
                continue;
            bw.boneName = weaponInfo[3];
            bw.weaponTrm = item;
            bindList.Add(bw);
        }
    }

    // 播放声音
    public void PlaySoundByName(string sId)
    {
        bool flag = true;
        int id = -1;
        if (sId == null)
            return;
        // "15_1" plays table sound 15 as background. Anything else is treated as an effect after
        // removing "_2", so "15_2" plays sound 15 as an effect.
        if (sId.Contains("_1"))
        {
            flag = true;
            id = int.Parse(sId.Replace("_1", string.Empty));
        }
        else
        {
            flag = false;
            id = int.Parse(sId.Replace("_2", string.Empty));
        }
        Table_SoundListInfo soundInfo = TableManager.GetSoundInfo(id);
        if (soundInfo == null)
        {
            return;
        }
        string path = string.Format("{0}{1}", ConstantConfig.PathSuff, soundInfo.filename);
        ResourceLoad.Load(path, onPlayAudioClip, null, flag, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    void onPlayAudioClip(string path, Object audioObj, object parameter, bool isPoolRes)
    {
        if (audioObj == null)
        {
            return;
        }
        bool flag = (bool)parameter;
        if (flag)
        {
            _backGroundAudio = audioObj as AudioClip;
            // Only one background sound object exists at a time; the previous one is destroyed
            // first.
            if (go != null)
            {
                Destroy(go);
            }
            go = new GameObject(_backGroundAudio.name.Replace("Clone", string.Empty));
            go.transform.parent = gameObject.transform;
            source = go.AddComponent<AudioSource>();
            if (source != null)
            {
                source.clip = _backGroundAudio;
                source.volume = 1;
                source.Play();
            }
        }
        else
        {
            _soundEffectAudio = audioObj as AudioClip;
            // Effects get a new object on every call and are not stored in the fields, so several
            // can play at once.
            GameObject go = new GameObject(_soundEffectAudio.name.Replace("Clone", string.Empty));
            go.transform.parent = gameObject.transform;
            AudioSource source = go.AddComponent<AudioSource>();
            if (source != null)
            {
                source.clip = _soundEffectAudio;
                source.volume = 1;
                source.Play();
            }
        }
    }

    private AudioClip _backGroundAudio;
    private AudioClip _soundEffectAudio;

    /// <summary>
    /// Holds the current background sound object and its AudioSource.
    /// </summary>
    private GameObject go;
    private AudioSource source;
    private GameObject prefab_audio;
    private GameObject prefab_listener;

    public bool isShowGoBtn = false;
    /// <summary>
    /// Holds the most recent auto-destroy closure created in OnLoadEffOK.
    /// </summary>
    private System.Action OnDestoryEffect;

    private void KeepOutBySprite(string str)
    {
        float tmpspeed = 0;
        // A string that doesn't parse is ignored. A speed of 0 or more starts the sprite at alpha
        // 0, and a negative speed starts it at alpha 1. Example: "-0.5" starts at 1 with speed
        // -0.5.
        if (float.TryParse(str, out tmpspeed))
        {
            if (tmpspeed >= 0)
            {
                KeepSprite.GetInst().keepSptite.alpha = 0;
            }
            else
            {
                KeepSprite.GetInst().keepSptite.alpha = 1;
            }
            KeepSprite.GetInst().speed = tmpspeed;
            KeepSprite.GetInst().keepSptite.gameObject.SetActive(true);
            KeepSprite.GetInst().isPlay = true;
        }
    }
}
