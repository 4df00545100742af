/*
 * Shows a seven-day package window. Init wires the click listeners, adds a drag component to
 * photoControl, and marks each day's toggle from SevenDayPackageManager.sevenPackSever. It then
 * picks a day and shows that day's reward items and its big-pack preview. The preview depends on
 * the configured type: picture only, a loaded mount model, the player's actor spawned with a
 * package dress, or a loaded wing model. SetModelTrans chooses the visible anchor and points
 * dragging at it. The selected toggle's name is parsed as its 1-based day, and this value is
 * shared by the click, receive and server-push handlers. Clean releases the models its flags
 * record and nulls sevenDayData, which the deferred selection and animation callbacks check before
 * they touch the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class SevenDayPackageWindow : UIWindow
{

    /// <summary>
    /// Picks the anchor that SetModelTrans shows. Photo hides all three model anchors and turns off
    /// click raycasting.
    /// </summary>
    public enum CreateModelType
    {
        Mount,
        Player,
        Wing,
        Photo,
    }

    private SevenDayPackageWindowData sevenDayData;
    /// <summary>
    /// The currently selected day toggle. Its GameObject name must parse as the day number,
    /// 1-based, because every handler finds the day by int.Parse on it.
    /// </summary>
    private GameObject selectObj;
    /// <summary>
    /// Holds the path of the last mount load, or in meirenPath the last wing load. Clean uses it to
    /// unload that asset bundle.
    /// </summary>
    private StringBuilder mountPath;
    private StringBuilder meirenPath;

    private DragPhotoContorl dragControl;

    /// <summary>
    /// True while a mount, player or wing preview is shown, so that VTick tests clicks against the
    /// model.
    /// </summary>
    private bool neeRayCast = false;
    /// <summary>
    /// Time of the last accepted model click. VTick ignores clicks that come within 1.5 s of it.
    /// </summary>
    private float time;
    /// <summary>
    /// Time of the last accepted receive click, used for a 0.5 s debounce.
    /// </summary>
    private float timeBtn;

    private MelroLix.ARpg.Game.Actor photoActor;

    /// <summary>
    /// Holds the most recently scheduled shader swap. Each first-time model play overwrites it.
    /// </summary>
    System.Action OnChangeShaderAction;

    #region override
    /// <summary>
    /// Needs toggleListObjs to have at least one element, because index 0 is the fallback selection
    /// when SetToggleListData picks nothing.
    /// </summary>
    public override void Init(Window data)
    {
        base.Init();
        sevenDayData = (SevenDayPackageWindowData)data;
        InitListen();
        dragControl = sevenDayData.photoControl.gameObject.AddComponent<DragPhotoContorl>();

        SetToggleListData();

        if (selectObj == null)
        {
            selectObj = sevenDayData.toggleListObjs[0];

        }
        if (selectObj != null)
        {
            ShowPackInfo(int.Parse(selectObj.name));

            // The selection highlight is turned on through a deferred ZLib.Tick callback. The
            // lambda returns early if the window was cleaned in the meantime.
            System.Action action = () =>
            {
                if (sevenDayData == null)
                {
                    return;
                }
                int index = int.Parse(selectObj.name) - 1;
                sevenDayData.sevenDayToggleTemp[index].tipSelect.SetActive(true);

            };
            ZLib.Tick.AddDelayCallback(action, 1);

        }

        sevenDayData.photoControl.transform.localPosition = new Vector3(0, 0, -800);

    }


    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        if (neeRayCast)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Example: a click at 10.0 s is accepted and stored. A click at 11.2 s is ignored
                // because 1.2 < 1.5, and a click at 11.6 s is accepted. Only accepted clicks
                // update time.
                if (Time.realtimeSinceStartup - time < 1.5f)
                {
                    return;
                }
                time = Time.realtimeSinceStartup;
                Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);

                // RaycastAll returns every hit along the ray, so each collider named "hud"
                // triggers the animation of whichever anchor is active. SetModelTrans keeps at
                // most one anchor active.
                RaycastHit[] ct = Physics.RaycastAll(ray);

                for (int i = 0; i < ct.Length; i++)
                {
                    if (ct[i].collider.name == "hud" && sevenDayData.packInfo.mountModelPos.gameObject.activeInHierarchy)
                    {
                        mountAnimationPlayStand("walk", false);
                    }

                    if (ct[i].collider.name == "hud" && sevenDayData.packInfo.wingModelPos.gameObject.activeInHierarchy)
                    {
                        PlayMeiRenAnimation("jujue", false);
                    }

                }

            }
        }
    }
    #endregion

    #region Private Function
    /// <summary>
    /// bagState 0 shows the hook (received), 1 shows the star and selects that day, and 2 hides all
    /// markers. The result depends on list order: a state-1 entry always takes the selection. A
    /// state-2 entry takes it only when surplusTime &lt;= 0 and its day is lower than the current
    /// selection, or nothing is selected yet. Example: entries day1 state 2 and day2 state 1 with
    /// surplusTime 0 end with day 2 selected, because the later state-1 entry overwrites.
    /// </summary>
    private void SetToggleListData()
    {
        if (sevenDayData == null || sevenDayData.toggleListObjs == null)
        {
            return;
        }
        List<MelroLix.ARpg.Game.SevenPackServerInfo> serverInfoStructList = MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackSever;
        for (int i = 0; i < serverInfoStructList.Count; i++)
        {
            // Days outside 1..toggleListObjs.Length are skipped. sevenDayToggleTemp is indexed
            // with the same value, so it must be at least as long.
            int index = serverInfoStructList[i].day - 1;
            if (index >= sevenDayData.toggleListObjs.Length || index < 0)
            {
                continue;
            }
            GameObject togListObj = sevenDayData.toggleListObjs[serverInfoStructList[i].day - 1];
            SevenDayPackageWindowData.SevenDayTemp data = sevenDayData.sevenDayToggleTemp[serverInfoStructList[i].day - 1];
            if (serverInfoStructList[i].bagState == 0)
            {
                data.tipSelect.SetActive(false);
                data.tipStar.SetActive(false);
                data.hookObj.SetActive(true);
            }
            if (serverInfoStructList[i].bagState == 1)
            {
                selectObj = togListObj;
                data.tipSelect.SetActive(false);
                data.tipStar.SetActive(true);
                data.hookObj.SetActive(false);
            }
            if (serverInfoStructList[i].bagState == 2)
            {
                data.tipStar.SetActive(false);
                data.tipSelect.SetActive(false);
                data.hookObj.SetActive(false);
                if (MelroLix.ARpg.Game.SevenDayPackageManager.GetInstance().surplusTime <= 0)
                {
                    if (selectObj == null)
                    {
                        selectObj = togListObj;
                    }
                    else if (int.Parse(selectObj.name) > serverInfoStructList[i].day)
                    {
                        selectObj = togListObj;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Every toggle shares this handler. Clicking the already-selected toggle does nothing. With no
    /// prior selection, the day is shown without moving any highlight. Otherwise the tipSelect
    /// highlight moves from the old day to the clicked day before its info is shown.
    /// </summary>
    private void ToggleListObjOnClick(GameObject go)
    {
        if (sevenDayData == null)
        {
            return;
        }
        if (selectObj != null && selectObj.name == go.name)
        {
            return;
        }
        else if (selectObj == null)
        {
            selectObj = go;
            ShowPackInfo(int.Parse(selectObj.name));
            return;
        }
        //-- int.Parse(LastSelect.name) 就是 数组下标+1
        int day = int.Parse(selectObj.name);
        sevenDayData.sevenDayToggleTemp[day - 1].tipSelect.SetActive(false);
        day = int.Parse(go.name);
        sevenDayData.sevenDayToggleTemp[day - 1].tipSelect.SetActive(true);

        selectObj = go;
        ShowPackInfo(day);


    }

    /// <summary>
    /// Refreshes the reward list and receive button first, then the big-pack preview for the same
    /// day.
    /// </summary>
    private void ShowPackInfo(int day)
    {
        ShowCanGetItemsInfo(day);
        ShowBigPackItemInfo(day);
    }

    /// <summary>
    /// 显示大礼包物品信息
    /// </summary>
    /// <param name="day"></param>
    private void ShowBigPackItemInfo(int day)
    {
        // Uses the first configure entry whose day matches. If none matches, the freshly
        // constructed SevenPackageInfo decides the branch.
        MelroLix.ARpg.Game.SevenPackageInfo dayInfo = new MelroLix.ARpg.Game.SevenPackageInfo();
        for (int i = 0; i < MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackConfigure.Count; i++)
        {
            if (MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackConfigure[i].day == day)
            {
                dayInfo = MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackConfigure[i];
                break;
            }
        }

        // Types 1 to 4 each have their own branch. Any other type changes neither the anchors nor
        // neeRayCast.
        if (dayInfo.type == 1)
        {
            SetModelTrans(CreateModelType.Photo, day);

        }
        if (dayInfo.type == 2)//坐骑
        {
            // SetModelTrans sets mountHaveModel to true, so only the first mount day shown calls
            // LoadMountModel. Later mount days only restart "stand" on the model already under
            // mountModelPos.
            if (sevenDayData.packInfo.mountHaveModel)
            {
                SetModelTrans(CreateModelType.Mount, day);
                mountAnimationPlayStand("stand");
                return;
            }
            SetModelTrans(CreateModelType.Mount, day);
            LoadMountModel(dayInfo.modleID);
        }
        if (dayInfo.type == 3)//人物
        {
            // Reuses the actor spawned earlier under id 99999. If that actor is gone, control
            // falls through and spawns a new one.
            if (sevenDayData.packInfo.playerHaveModel)
            {
                SetModelTrans(CreateModelType.Player, day);
                photoActor = MelroLix.ARpg.Game.ActorsManager.Instance.GetActorById(99999);
                if (photoActor != null)
                {
                    photoActor.ActorModule.VShow();
                    ((MelroLix.ARpg.Game.PlayerPawn)photoActor).PawnModule.CrossFade("stand", WrapMode.Loop, 0.3f, 1.0f);
                    return;
                }
            }

            SetModelTrans(CreateModelType.Player, day);
            AddPhotoEvent(dayInfo.modleID);
        }
        if (dayInfo.type == 4)//翅膀
        {
            if (sevenDayData.packInfo.wingHaveModel)
            {
                SetModelTrans(CreateModelType.Wing, day);
                PlayMeiRenAnimation("stand");
                return;
            }
            SetModelTrans(CreateModelType.Wing, day);
            LoadMeiRenModel(dayInfo.modleID);
        }
    }

    /// <summary>
    /// 显示可领取的物品信息
    /// </summary>
    /// <param name="day"></param>
    private void ShowCanGetItemsInfo(int day)
    {
        // Rebuilds the reward table from scratch each time. If no server entry matches the day,
        // items stays empty and bagState stays 0, so the received state is shown.
        sevenDayData.jiangLITable.DestroyChildren();
        List<MelroLix.ARpg.Game.ShowItemsInfo> items = new List<MelroLix.ARpg.Game.ShowItemsInfo>();
        int bagState = 0;
        for (int i = 0; i < MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackSever.Count; i++)
        {
            if (MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackSever[i].day == day)
            {
                items = MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackSever[i].infoList;
                bagState = MelroLix.ARpg.Game.SevenDayPackageManager.sevenPackSever[i].bagState;
                break;
            }
        }
        for (int i = 0; i < items.Count; i++)
        {
            // Each row is named by its list index. The item count comes from the server entry's
            // num.
            GameObject obj = sevenDayData.jiangLITable.AddItemToTable(i.ToString());
            itemSprite sprite = obj.GetComponent<itemSprite>();
            MelroLix.ARpg.GameInfo.ItemInfo itemInfo = new MelroLix.ARpg.GameInfo.ItemInfo(items[i].itemId);
            itemInfo.ItemNum = items[i].num;
            sprite.SetItemInfo(itemInfo);
        }
        sevenDayData.jiangLITable.Reposition();
        ShowRecevieBtnData(bagState, day);
    }

    /// <summary>
    /// 根据领取状态 显示不同的内容
    /// </summary>
    /// <param name="bagState"></param>
    /// <param name="day"></param>
    private void ShowRecevieBtnData(int bagState, int day)
    {
        
        // Exactly one of the three objects is left active for states 0 to 2. Any other state
        // leaves them as they were.
        switch (bagState)
        {
            case 0:
                sevenDayData.recevieObj.SetActive(false);
                sevenDayData.recAlreadyObj.SetActive(true);
                sevenDayData.cannotRecObj.SetActive(false);
                break;
            case 1:
                sevenDayData.recevieObj.SetActive(true);
                sevenDayData.recAlreadyObj.SetActive(false);
                sevenDayData.cannotRecObj.SetActive(false);
                break;
            case 2:
                sevenDayData.recevieObj.SetActive(false);
                sevenDayData.recAlreadyObj.SetActive(false);
                sevenDayData.cannotRecObj.SetActive(true);
                SetBtnLable(day);
                break;
        }
    }
    private void SetBtnLable(int day)
    {
        int difDay = day - MelroLix.ARpg.Game.SevenDayPackageManager.GetInstance().curDay;
        sevenDayData.canNotRecUIlabel.text = string.Empty;
    }
    #endregion

    #region Init Listen
    private void InitListen()
    {
        // The close button and the background collider share the same close handler.
        UIEventListener.Get(sevenDayData.closeObj).onClick = CloseObjOnClick;
        UIEventListener.Get(sevenDayData.recevieObj).onClick = RecevieObjOnClick;
        UIEventListener.Get(sevenDayData.colliderObj).onClick = CloseObjOnClick;

        for (int i = 0; i < sevenDayData.toggleListObjs.Length; i++)
        {
            UIEventListener.Get(sevenDayData.toggleListObjs[i]).onClick = ToggleListObjOnClick;
        }

    }

    /// <summary>
    /// 领取按钮单击
    /// </summary>
    /// <param name="go"></param>
    private void RecevieObjOnClick(GameObject go)
    {
        // Ignores clicks within 0.5 s of the last accepted one. The day comes from selectObj, so a
        // day must be selected. It is sent as a byte, and the answer arrives through
        // SetRecevieInfo.
        if (Time.realtimeSinceStartup - timeBtn < 0.5f)
        {
            return;
        }
        timeBtn = Time.realtimeSinceStartup;
        int day = int.Parse(selectObj.name);
        MelroLix.ARpg.Game.SevenDayPackageManager.GetInstance().SendGetPack((byte)day);

    }
    /// <summary>
    /// 退出按钮单击
    /// </summary>
    /// <param name="go"></param>
    private void CloseObjOnClick(GameObject go)
    {
        // Closing goes through SevenDayPackageManager rather than this window.
        MelroLix.ARpg.Game.SevenDayPackageManager.GetInstance().Close();
    }

    /// <summary>
    /// 接收到领取推送消息刷新界面
    /// </summary>
    public void SetRecevieInfo(byte day)
    {
        // day is 1-based, so it must be at least 1. The star and hook change for that day in every
        // case, but the button row changes only when that day is the one shown.
        sevenDayData.sevenDayToggleTemp[day - 1].tipStar.SetActive(false);
        int dayIndex = int.Parse(selectObj.name);
        if (dayIndex == day)
        {
            ShowRecevieBtnData(0, day);
        }
        sevenDayData.sevenDayToggleTemp[day - 1].hookObj.SetActive(true);
    }


    #endregion

    #region 显示图片
    /// <summary>
    /// Copies the current player's model, occupation and avatar parts into a pooled SpiritInfo and
    /// replaces only DressId with the package's dress. It then spawns a PlayerPawn at the origin
    /// under the fixed id 99999. The model is placed later, in OnCreatePlayerPhotoModle, when the
    /// avatar-ready callback fires. ShowBigPackItemInfo, OnCreatePlayerPhotoModle and Clean all
    /// look up the same 99999, so those uses must stay in step.
    /// </summary>
    private void AddPhotoEvent(string dressID)
    {

        // int.Parse throws on a non-numeric dress id.
        int dressid = int.Parse(dressID);
        Vector3 pos = Vector3.zero;
        MelroLix.ARpg.GameInfo.SpiritInfo info = ScriptsPoolManager.Instance().GetObject<MelroLix.ARpg.GameInfo.SpiritInfo>("f_SpiritInfo");
        info.ModelID = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.ModelID;
        info.Occupation = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Occupation;
        info.OutfitAvatarId = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.OutfitAvatarId;
        info.PantsId = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.PantsId;
        info.AvatarId = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.AvatarId;
        info.HeadWearId = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.HeadWearId;

        info.DressId = dressid;
        info.IndexID = 99999;
        info.IsPhoto = true;
        info.Type = 4;
        info.isSelf = false;
        MelroLix.ARpg.Game.PlayerPawn response = (MelroLix.ARpg.Game.PlayerPawn)MelroLix.ARpg.Game.TBaseClass.WorldPtr.SpawnActor(typeof(MelroLix.ARpg.Game.PlayerPawn), info, pos, Quaternion.identity);
        response.IsSelf = false;
        response.ActorId = 99999;
        response.SetOnChangeAvaterOKCallBack(OnCreatePlayerPhotoModle);
        response.Create(19);
    }

    private void OnCreatePlayerPhotoModle()
    {
        // If the actor cannot be found, playerHaveModel is reset so that the next visit to a
        // player day spawns again.
        photoActor = MelroLix.ARpg.Game.ActorsManager.Instance.GetActorById(99999);
        if (photoActor != null)
        {
            photoActor.ActorModule.VShow();
            ((MelroLix.ARpg.Game.PlayerPawn)photoActor).Stand(false);
            photoActor.ActorModule.transform.parent = sevenDayData.packInfo.playerModelPos;
            // 160 * 1.25 gives 200 on each axis, the same scale the wing model gets.
            photoActor.ActorModule.transform.localScale = new Vector3(160, 160, 160) * 1.25f;
            photoActor.ActorModule.transform.localPosition = Vector3.zero;
            // The arguments are raw quaternion components (x, y, z, w), not Euler angles.
            photoActor.ActorModule.transform.localRotation = new Quaternion(0, 180, 0, 0);
            // Uses the same layer number 19 that was passed to Create and that the wing model
            // uses.
            NGUITools.SetLayer(photoActor.ActorModule.transform.gameObject, 19);

        }
        else
        {
            sevenDayData.packInfo.playerHaveModel = false;
        }

    }


    /// <summary>
    /// 美人眉
    /// </summary>
    /// <param name="modelID"></param>
    private void LoadMeiRenModel(string modelID)
    {
        // Starts an asynchronous load that finishes in OnMeiRenModelOver. meirenPath is kept for
        // Clean's unload.
        int id = int.Parse(modelID);
        string path = MelroLix.ARpg.GameInfo.Table.TableManager.GetModelPathById(id);
        MelroLix.ARpg.Engine.ResourceLoad.Load(path, OnMeiRenModelOver);
        meirenPath = new StringBuilder(path);
    }

    private void OnMeiRenModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // Drops the result if the load failed or the window was cleaned before it finished.
        if (obj == null || sevenDayData == null)
        {
            return;
        }

        GameObject go = Instantiate(obj) as GameObject;
        MelroLix.ARpg.Engine.TTools.SetLayer(go.transform, 19);
        go.transform.parent = sevenDayData.packInfo.wingModelPos;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(200, 200, 200);
        go.transform.localEulerAngles = new Vector3(0, 180, 0);
        // The first play loops "stand" and schedules the shader swap.
        PlayMeiRenAnimation("stand", true, true);
    }

    private void PlayMeiRenAnimation(string animName, bool loop = true, bool isfirst = false)
    {
        // The animation lives on the "bodyctrl" child. Before the model is loaded, nothing
        // happens.
        Transform parent = MelroLix.ARpg.Engine.TTools.GetChildByName(sevenDayData.packInfo.wingModelPos, "bodyctrl");
        if (parent == null)
        {
            return;
        }
        Animation mountAnimation = parent.GetComponent<Animation>();

        // The clip's own wrap mode is always set to Loop. For a one-shot play, the component's
        // wrapMode and the scheduled callback decide the behavior.
        mountAnimation.GetClip(animName).wrapMode = WrapMode.Loop;
        if (loop)
        {
            mountAnimation.wrapMode = WrapMode.Loop;
        }
        else
        {
            mountAnimation.wrapMode = WrapMode.Default;
            // Returns to looping "stand" after the clip's length. For example, a 2.0 s "jujue"
            // switches back after 2.0 s. The callback skips this if the window was cleaned.
            float delayTime = mountAnimation.GetClip(animName).length;
            System.Action action = () =>
            {
                if (sevenDayData == null)
				{
					return; 
				}
                mountAnimation.wrapMode = WrapMode.Loop;
                mountAnimation.Play("stand");

            };
            PlayMeiRenSound();
            ZLib.Tick.AddCallback(action, delayTime);
        }
        mountAnimation.Play(animName);
        // The swap gives the photo shader only to the first child that has a renderer, after a
        // 0.01 delay.
        if (isfirst)
        {
            OnChangeShaderAction = () =>
            {
                if (parent != null)
                {
                    for (int i = 0; i < parent.childCount; i++)
                    {
                        if (parent.GetChild(i).renderer != null)
                        {
                            parent.GetChild(i).renderer.material.shader = MelroLix.ARpg.Engine.LoadRESManager.GetIns().GetShader("melrolix_hero_mobile_photo_SA");
                            break;
                        }
                    }
                }
                return;
            };
            ZLib.Tick.AddDelayCallback(OnChangeShaderAction, 0.01f);
        }
    }

    private void PlayMeiRenSound()
    {
        // Random.Range with int bounds excludes the maximum, so index is 1 to 3 and the sound ids
        // are 2006 to 2008. The sound is skipped if the table has no entry.
        int index = UnityEngine.Random.Range(1, 4); //数据表声音ID从2006开始
        MelroLix.ARpg.GameInfo.Table.Table_SoundListInfo soundInfo = MelroLix.ARpg.GameInfo.Table.TableManager.GetSoundInfo(2005 + index);
        if (soundInfo != null)
        {
            ((MelroLix.ARpg.Engine.IEngineActor)MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn.PawnModule).VPlaySound(soundInfo.filename, false);
        }
    }

    /// <summary>
    /// 坐骑
    /// </summary>
    /// <param name="modelID"></param>
    private void LoadMountModel(string modelID)
    {
        int id = int.Parse(modelID);
        string path = MelroLix.ARpg.GameInfo.Table.TableManager.GetModelPathById(id);
        // The model id is passed as the load parameter. mountPath is kept for Clean.
        MelroLix.ARpg.Engine.ResourceLoad.Load(path, OnLoadMountModelOver, null, id);
        mountPath = new StringBuilder(path);
    }

    private void OnLoadMountModelOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null || sevenDayData == null)
        {
            return;
        }

        GameObject go = Instantiate(obj) as GameObject;
        go.SetActive(true);
        go.transform.parent = sevenDayData.packInfo.mountModelPos;
        // The mount is scaled by 100, turned -146 degrees around Y, and moved with all its
        // children onto the "NGUI" layer.
        go.transform.localScale = Vector3.one * 100;
        go.transform.localRotation = Quaternion.Euler(0, -146, 0);
        go.transform.localPosition = Vector3.zero;
        MelroLix.ARpg.Engine.TTools.SetLayerModel(go.transform, UnityEngine.LayerMask.NameToLayer("NGUI"));
        mountAnimationPlayStand("stand", true, true);
    }

    /// <summary>
    /// Works like PlayMeiRenAnimation but plays no sound. The return to "stand" cross-fades, and
    /// only while the mount anchor is still active.
    /// </summary>
    private void mountAnimationPlayStand(string animName, bool loop = true, bool isfirst = false)
    {
        Transform parent = MelroLix.ARpg.Engine.TTools.GetChildByName(sevenDayData.packInfo.mountModelPos, "bodyctrl");
        if (parent == null)
        {
            return;
        }
        Animation mountAnimation = parent.GetComponent<Animation>();

        mountAnimation.GetClip(animName).wrapMode = WrapMode.Loop;
        if (loop)
        {
            mountAnimation.wrapMode = WrapMode.Loop;
        }
        else
        {
            mountAnimation.wrapMode = WrapMode.Default;
            float delayTime = mountAnimation.GetClip(animName).length;
            System.Action action = () =>
            {
                if (sevenDayData != null && sevenDayData.packInfo.mountModelPos.gameObject.activeInHierarchy)
                {
                    mountAnimation.wrapMode = WrapMode.Loop;
                    mountAnimation.CrossFade("stand");
                }
            };
            ZLib.Tick.AddDelayCallback(action, delayTime);
        }
        mountAnimation.Play(animName);
        if (isfirst)
        {

            OnChangeShaderAction = () =>
            {
                if (parent != null)
                {
                    for (int i = 0; i < parent.childCount; i++)
                    {
                        if (parent.GetChild(i).renderer != null)
                        {
                            parent.GetChild(i).renderer.material.shader = MelroLix.ARpg.Engine.LoadRESManager.GetIns().GetShader("melrolix_hero_mobile_photo_SA");
                            break;
                        }
                    }
                }
                return;
            };
            ZLib.Tick.AddDelayCallback(OnChangeShaderAction, 0.01f);
        }
    }

    /// <summary>
    /// Shows only packListObjs[day - 1]. For example, day 3 activates index 2 and hides the rest,
    /// and a day outside 1..Length hides them all.
    /// </summary>
    private void SetModelTrans(CreateModelType createModelType, int day)
    {

        for (int i = 1; i < sevenDayData.packListObjs.Length + 1; i++)
        {
            if (i == day)
            {
                sevenDayData.packListObjs[i - 1].SetActive(true);
            }
            else
            {
                sevenDayData.packListObjs[i - 1].SetActive(false);
            }
        }


        switch (createModelType)
        {
            case CreateModelType.Mount:
                neeRayCast = true;
                sevenDayData.packInfo.playerModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.wingModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.mountModelPos.gameObject.SetActive(true);
                // The have-model flag is set before any model exists, so ShowBigPackItemInfo and
                // Clean treat the anchor as filled from this point on.
                sevenDayData.packInfo.mountHaveModel = true;
                sevenDayData.packInfo.mountModelPos.localPosition = new Vector3(0, -140f, -400f);
                sevenDayData.packInfo.mountModelPos.localRotation = Quaternion.identity;
                dragControl.target = sevenDayData.packInfo.mountModelPos;
                break;
            case CreateModelType.Player:
                neeRayCast = true;
                sevenDayData.packInfo.mountModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.wingModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.playerModelPos.gameObject.SetActive(true);
                sevenDayData.packInfo.playerHaveModel = true;
                if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Occupation == 1)  //战士，调整下模型的位置
                {
                    sevenDayData.packInfo.playerModelPos.localPosition = new Vector3(0, -170f, -400);
                    sevenDayData.packInfo.playerModelPos.localScale = Vector3.one *0.85f;
                }
                // Occupations 1 to 4 each get their own offset and scale. Any other value keeps
                // the anchor's previous position and scale.
                if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Occupation == 2)
                {
                    sevenDayData.packInfo.playerModelPos.localPosition = new Vector3(0, -200f, -100);
                    sevenDayData.packInfo.playerModelPos.localScale = Vector3.one;
                }
                if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Occupation == 3)
                {
                    sevenDayData.packInfo.playerModelPos.localPosition = new Vector3(9, -150f, -100);
                    sevenDayData.packInfo.playerModelPos.localScale = Vector3.one;
                }
                if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Occupation == 4)
                {
                    sevenDayData.packInfo.playerModelPos.localPosition = new Vector3(2, -200f, -100);
                    sevenDayData.packInfo.playerModelPos.localScale = Vector3.one;
                }
                sevenDayData.packInfo.playerModelPos.localRotation = Quaternion.identity;
                dragControl.target = sevenDayData.packInfo.playerModelPos;
                break;
            case CreateModelType.Wing:
                neeRayCast = true;
                sevenDayData.packInfo.mountModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.playerModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.wingModelPos.gameObject.SetActive(true);
                sevenDayData.packInfo.wingHaveModel = true;
                sevenDayData.packInfo.wingModelPos.localPosition = new Vector3(0, -190f, -400);
                sevenDayData.packInfo.wingModelPos.localRotation = Quaternion.identity;
                dragControl.target = sevenDayData.packInfo.wingModelPos;
                break;
            case CreateModelType.Photo:
                neeRayCast = false;
                sevenDayData.packInfo.wingModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.mountModelPos.gameObject.SetActive(false);
                sevenDayData.packInfo.playerModelPos.gameObject.SetActive(false);
                break;
        }
    }

    #endregion

    /// <summary>
    /// Releases each model its flag records: the wing and mount asset bundles by their stored path,
    /// and the player actor through DelActor(4, 99999).
    /// </summary>
    public override void Clean()
    {
        if (sevenDayData.packInfo.wingHaveModel)
        {
            MelroLix.ARpg.Engine.ResourceLoad.UnLoadAssetBundle(meirenPath.ToString(), OnMeiRenModelOver);
        }
        if (sevenDayData.packInfo.playerHaveModel)
        {
            MelroLix.ARpg.Game.ActorsManager.Instance.DelActor(4, 99999);
        }
        if (sevenDayData.packInfo.mountHaveModel)
        {
            MelroLix.ARpg.Engine.ResourceLoad.UnLoadAssetBundle(mountPath.ToString(), OnLoadMountModelOver);
        }
        // Nulling the data makes pending deferred callbacks that check it return without touching
        // the UI.
        sevenDayData = null;
        base.Clean();
    }
}
