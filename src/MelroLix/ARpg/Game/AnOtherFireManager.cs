/*
 * Runs a full-screen fire window and batches the player's devour clicks into single server
 * requests. A lazily created instance stored on UIManager sets its window settings in VInit. When
 * the window resource loads, it builds the window object, binds data components to the loaded
 * objects and queues the open-view command. AddDevourFireList collects clicks per backpack
 * position, and VTick counts time since the last click to close the effect and then send the
 * batch. Close clears the window and data, and unloads effect bundles, icons and sounds.
 */
using System;
using UnityEngine;
using ZLib;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Lib;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{
    public class AnOtherFireManager : BaseUIWindowManager
    {
        /// <summary>
        /// Sent to the server as a byte through byte.Parse of its text, so only values 0 to 255 go
        /// through; anything else makes the parse throw OverflowException.
        /// </summary>
        public int curFireType;

        public BFirePlayAttribut CurrFireAttr;

        public List<BFireInitAttribut> bfire_List = new List<BFireInitAttribut>();
        /// <summary>
        /// SendOneKeyDevourFireItem sends its request only while this list has at least one entry.
        /// </summary>
        public List<BFire_ItemInfo> bfire_BackList = new List<BFire_ItemInfo>();

        public int fireItemBackMax = 20;

        /// <summary>
        /// Set by ShowOrHideMainCamera: true from Open, false from Close.
        /// </summary>
        public bool thisIsOpen = false;

        public AnOtherFireWindow fireWindow;
        private AnOtherFireWindowData data;

        private GrowthProcessViewData growthData;


        /// <summary>
        /// Seconds after the last devour click at which VTick closes the devour effect and starts
        /// blocking new clicks.
        /// </summary>
        private float devourEffect = 1.2f;
        /// <summary>
        /// Seconds after the last devour click at which VTick sends the batch. With 1.2 and 1.5, a
        /// single click closes the effect at about 1.2 s and sends at about 1.5 s.
        /// </summary>
        private float offsetTime = 1.5f;
        private Camera uicamera;

        /// <summary>
        /// Reset to 0 by every accepted click, so clicks spaced less than 1.2 s apart keep merging
        /// into one pending batch.
        /// </summary>
        private float tempTime = 0;
        private bool isSaveTime = false;
        /// <summary>
        /// While true, AddDevourFireList turns down every click. VTick sets it true, and in this
        /// class only SetDevouring sets it back.
        /// </summary>
        private bool isDevouring = false;

        //赋值给yifu中，不同fire的显示标识
        public Dictionary<int, string> effIndex = new Dictionary<int, string>();
        /// <summary>
        /// Pending devour batch with one entry per backpack position; _num counts the clicks on
        /// that position.
        /// </summary>
        List<BFire_SendDev> DevourFirelist = new List<BFire_SendDev>();

        public AnOtherFireManager()
            : base()
        {

        }

        public AnOtherFireWindow GetWindow()
        {
            if (fireWindow == null)
            {
                return null;
            }
            else
            {
                return fireWindow;
            }

        }

        public AnOtherFireWindowData GetWindowData()
        {
            if (data == null)
            {
                return null;
            }
            else
            {
                return data;
            }
        }

        public GrowthProcessViewData GetGrowthData()
        {
            if (growthData == null)
            {
                return null;
            }
            else
            {
                return growthData;
            }
        }

        /// <summary>
        /// VInit runs only when the shared instance is first created, so window name, depth and
        /// camera lookup happen once.
        /// </summary>
        public static AnOtherFireManager GetInstance()
        {
            if (UIManager.anOtherFireManager == null)
            {
                UIManager.anOtherFireManager = new AnOtherFireManager();
                UIManager.anOtherFireManager.VInit();
            }

            return UIManager.anOtherFireManager;
        }


        public void UpdateDevourBackPack()
        {
            if (this.fireWindow != null)
            {
                fireWindow.InitDevourBackPack();
            }
        }

        private bool m_bIsOpenFire;
        public bool IsOpenFire
        {
            get { return m_bIsOpenFire; }
            set { m_bIsOpenFire = value; }
        }

        public void InitOverShowMain()
        {
            if (fireWindow != null)
            {
                fireWindow.InitShowMain();
            }
        }

        public void RefreshFireDevourView()
        {
            if (fireWindow != null && fireWindow.DevourViewOpen == true)
            {
                fireWindow.RefreshFireDevour(false);
            }
        }

        /// <summary>
        /// Toggles each non-null object in data.cameraObjs; does nothing until the window has
        /// loaded and data is bound.
        /// </summary>
        public void ShowHideCamera(bool flag)
        {
            if (fireWindow != null)
            {
                if (data != null && data.cameraObjs != null)
                {
                    for (int i = 0; i < data.cameraObjs.Length; i++)
                    {
                        if (data.cameraObjs[i] != null)
                        {
                            data.cameraObjs[i].SetActive(flag);
                        }
                    }
                }
            }
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }

        public override void Open(BaseUIWindowManager.CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
            // Queues the show-camera command with thisIsOpen set to true; Close does the reverse.
            ShowOrHideMainCamera(true);
        }

        private void SendOpenFireView()
        {
            Send_OpenFireView cmd_OpenFireView = TEngineFactory.CreateCommand(CommandType.eCmdType_EnterOpenFireView) as Send_OpenFireView;
            cmd_OpenFireView.fireType = byte.Parse(this.curFireType.ToString());
            // Always asks for the view without changing the current fire.
            cmd_OpenFireView.changeCurrFire = 0;
            CommandManager.GetIns().VQueueCommand(cmd_OpenFireView);
        }

        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);

            // m_aObj is the loaded window object; when it is null, no window is built, but the
            // open callback below still runs.
            if (null != m_aObj)
            {
                this.fireWindow = new AnOtherFireWindow();
                data = UIObject.AddAndCreateConnection<AnOtherFireWindowData>(m_aObj);
                tm = data;
                // The template objects get their data components before fireWindow.Init, so Init
                // finds them already bound.
                UIObject.AddAndCreateConnection<itemFireSpriteData>(data.mobanFireBackPack);
                UIObject.AddAndCreateConnection<FireDevourEffectData>(data.mobanFlyAway);
                UIObject.AddAndCreateConnection<fireSkillData>(data.mobanFireSkill);
                growthData = data.fireGrowUpView.GetComponent<GrowthProcessViewData>();
                fireWindow.Init();

                // The open-view request goes out only after the window and its data exist to
                // receive the reply.
                SendOpenFireView();
                ShortCutArrowWindowManager.GetInstance().ShowOrOpen(ShortCutArrowWindowManager.FromWindow.YiHuo);


            }

            OnOpenCallBack();
        }

        public override void Close()
        {
            // The camera command is queued before the window is torn down; fireWindow and data are
            // null afterwards, so later calls through them do nothing.
            ShowOrHideMainCamera(false);

            if (fireWindow != null)
            {
                // The devour view flag is cleared before Clean, so refreshes made during teardown
                // skip the devour view.
                fireWindow.DevourViewOpen = false;
                fireWindow.Clean();
                fireWindow = null;
            }
            data = null;
            if (AnOtherFireManager.GetInstance().effIndex.Values.Count > 0)
            {
                // The bundle names are copied into a list before unloading; the dictionary is
                // cleared only after every bundle named in it has been unloaded.
                List<string> effValues = new List<string>(AnOtherFireManager.GetInstance().effIndex.Values);
                for (int i = 0; i < effValues.Count; i++)
                {
                    ResourceLoad.UnLoadAssetBundle(effValues[i]);
                }

                AnOtherFireManager.GetInstance().effIndex.Clear();
            }
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Fire);
            SoundManager.UnLoadSoundRes(WindowSoundSource.YiHuo);
            base.Close();
        }
        public override void VInit()
        {
            base.VInit();
            // Needs a scene object named Camera with a Camera component. GetOnClickItem uses it
            // for raycasts.
            uicamera = GameObject.Find("Camera").GetComponent<Camera>();
            strWindowName = "UI/FireWindow";
            nUIdepth = 0;
            FullScreen = true;
            WindowType = UIWindowType.FIRE;
        }

        public Camera GetCameraUI()
        {
            if (uicamera != null)
            {
                return uicamera;
            }
            else
            {
                return null;
            }
        }

        public void ShowOrHideMainCamera(bool flag)
        {
            // The queued command carries no value of its own; flag is only stored in thisIsOpen
            // before the command is queued.
            ShowMainCamear showCamera = TEngineFactory.CreateCommand(CommandType.eCmdType_EnterShowMainCamear) as ShowMainCamear;
            thisIsOpen = flag;
            CommandManager.GetIns().VQueueCommand(showCamera);
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
            // Worked case: one click at t=0; at t>1.2 the effect closes and isDevouring turns
            // true; at t>1.5 the timer stops and resets and the batch is sent. A second click at
            // t=1.0 would reset tempTime and push both steps later.
            if (isSaveTime)
            {
                tempTime += deltaTime;
                if (tempTime > this.devourEffect && !isDevouring)
                {
                    isDevouring = true;
                    AnOtherFireManager.GetInstance().OnDevourFireOver();
                }
                if (tempTime > this.offsetTime)
                {
                    isSaveTime = false;
                    tempTime = 0;
                    //发送吞噬火源请求
                    SendDevourFireItem();
                }
            }

            if (fireWindow != null)
            {
                fireWindow.VTick(deltaTime);
            }
        }

        public void SetDevouring(bool isDev)
        {
            this.isDevouring = isDev;
        }

        public void PlayDevAnimCalled(int iconId, Vector3 pos)
        {
            // Assumes the window is loaded; fireWindow is dereferenced without a null check.
            fireWindow.OnDevourFireEffect(iconId, pos);
        }

        //把要吞噬的火源添加到合并集合，合并传到服务器吞噬
        public bool AddDevourFireList(int pos, int num, int fireId)
        {
            // num is the item count at pos before this click; the backpack is shown with num - 1.
            // Returns false while a devour is in progress, and true once the click is recorded.
            if (!isDevouring)
            {
                SoundManager.Play(1517, WindowSoundSource.YiHuo, true);
                int i = 0;
                for (i = 0; i < DevourFirelist.Count; i++)
                {
                    BFire_SendDev tempDev = DevourFirelist[i];
                    // A repeat click on a known position raises its count and moves the entry to
                    // the end of the list instead of adding a second entry.
                    if (pos == int.Parse(tempDev._pos.ToString()))
                    {
                        tempDev._num = short.Parse((int.Parse(tempDev._num.ToString()) + 1).ToString());
                        if (num <= 0)
                        {
                            // Returns false for num 0 or below, which the caller can use to refuse
                            // the click.
                            return false;
                        }
                        tempTime = 0;
                        UpdateFireItemBack(pos, fireId, num - 1);
                        DevourFirelist.RemoveAt(i);
                        DevourFirelist.Add(tempDev);
                        return true;
                    }
                }
                // The first click on a position adds an entry with count 1. pos goes through
                // byte.Parse, so positions above 255 make it throw.
                tempTime = 0;
                BFire_SendDev newDev = new BFire_SendDev();
                newDev._pos = byte.Parse(pos.ToString());
                UpdateFireItemBack(pos, fireId, num - 1);
                newDev._num = 1;
                DevourFirelist.Add(newDev);
                // Starts the timer; repeat clicks need not set it because it is already running.
                isSaveTime = true;
                return true;
            }
            return false;
        }

        //点一次吞噬更新一次背包信息
        public void UpdateFireItemBack(int pos, int fireId, int num)
        {
            // Updates the backpack only while the devour view is open; otherwise the click is
            // recorded but not shown.
            if (fireWindow != null && fireWindow.DevourViewOpen == true)
            {
                fireWindow.UpdateFireBackPack(pos, fireId, num);
            }
        }

        //整理火源npc发送
        public void ArrangementFireBack()
        {
            BaseComandData arrangeCmd = TEngineFactory.CreateCommand(CommandType.eCmdType_EnterFireArrangement
                                                          ) as BaseComandData;
            CommandManager.GetIns().VQueueCommand(arrangeCmd);
            // Guide step that runs only under task 10150, with the guide open and guide counter 1.
            // It highlights the child named "吞噬信息", then one second later locks the screen until
            // ShowYiHuoGuideAIBtn is clicked.
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10150 &&
                YinDaoWindowManager.GetInstance().IsOpen && fireWindow != null && data != null && fireWindow.guideYiHuoNum == 1)
            {
                if (data != null && data.swallowFireWindow != null)
                {
                    YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Yi_Huo_TunShi_Condition,
                        EngineExpand.GetChildByName(data.swallowFireWindow, "吞噬信息", true), null, null, true, 0);
                }
                System.Action action = delegate
                {
                    // The window may close during the one-second delay, so it is checked again
                    // before the guide counter is moved to 2.
                    if (fireWindow != null)
                    {
                        YinDaoWindowManager.GetInstance().LockScreenOnClick(ShowYiHuoGuideAIBtn);
                        fireWindow.guideYiHuoNum = 2;
                    }
                };
                Tick.AddDelayCallback(1f, action);
            }
        }

        private void ShowYiHuoGuideAIBtn()
        {
            // Runs only at guide counter 2 and sets it to 3, so a repeated click does nothing.
            if (GetInstance().fireWindow.guideYiHuoNum != 2)
            {
                return;
            }
            GetInstance().fireWindow.guideYiHuoNum = 3;
            System.Action closeInfrared = delegate
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, data.OnCloseButton, fireWindow.OnClickeCloseWindow, null, true, 0);
            };
            // Highlights the one-key devour button; after that step, closeInfrared guides the
            // player to the close button.
            YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.Yi_Huo_TunShi_AI, data.OneKeyDevour, fireWindow.OnClickOneKeyDevour, closeInfrared, true, 0);
        }
        //单个火源生长线请求
        public void SendFireGrowUpLine(int fireId)
        {
            Send_GrowUpLine growUpLine = TEngineFactory.CreateCommand(CommandType.eCmdType_EnterFireGrowUpLine) as Send_GrowUpLine;
            growUpLine.fireTypeId = fireId;
            CommandManager.GetIns().VQueueCommand(growUpLine);
        }

        //发送更换火种性格请求
        public void SendChangeCharacter(byte characterId, bool isAutoBuy)
        {
            Send_ChangeCharacter changeCharacter = TEngineFactory.CreateCommand(CommandType.eCmdType_EnterFireChangePersonality) as Send_ChangeCharacter;
            changeCharacter.characterId = characterId;
            changeCharacter.isAutoBuy = isAutoBuy;
            CommandManager.GetIns().VQueueCommand(changeCharacter);
        }

        //发送吞噬火种请求
        public void SendDevourFireItem()
        {
            // Count goes through byte.Parse, so a batch of more than 255 positions throws.
            // Example: entries for positions 3 (count 2) and 7 (count 1) give devSize 2.
            Send_DevourFire devourFire = TEngineFactory.CreateCommand(CommandType.eCmdType_EnterDevourFire) as Send_DevourFire;
            devourFire.devSize = byte.Parse(DevourFirelist.Count.ToString());
            devourFire.devList = new List<BFire_SendDev>();
            for (int i = 0; i < DevourFirelist.Count; i++)
            {
                // Each entry is copied into a new object, and DevourFirelist is then replaced, so
                // later clicks cannot change the queued command.
                BFire_SendDev thisDev = new BFire_SendDev();
                thisDev._pos = DevourFirelist[i]._pos;
                thisDev._num = DevourFirelist[i]._num;
                devourFire.devList.Add(thisDev);
            }
            DevourFirelist.Clear();
            DevourFirelist = new List<BFire_SendDev>();
            CommandManager.GetIns().VQueueCommand(devourFire);
        }

        //一键吞噬
        public void SendOneKeyDevourFireItem()
        {
            // Does nothing on an empty backpack; otherwise closes any running devour effect before
            // queueing the one-key request.
            if (this.bfire_BackList.Count > 0)
            {
                GetInstance().OnDevourFireOver();
                Send_OneKeyDevFire devourFire = TEngineFactory.CreateCommand(CommandType.eCmdType_EnterOneKyeDevourFire) as Send_OneKeyDevFire;
                devourFire.devType = 5;
                CommandManager.GetIns().VQueueCommand(devourFire);
            }
        }

        public ItemFireScript GetOnClickItem(Vector3 mousePos)
        {
            // Returns null until both the camera and the window data exist.
            if (uicamera == null)
            {
                return null;
            }
            if (data == null)
            {
                return null;
            }
            Ray ray = uicamera.ScreenPointToRay(mousePos);
            RaycastHit hit;

            //设置射线起点Z轴在Camera的Z轴最前方
            //为了能够与打在UI物件上正确的"hit.collider.gameObject.tag"区分开
            Vector3 rayPos = ray.origin;
            // The origin is moved to 2 units past the fire item button on z, with x and y kept
            // from the screen point.
            rayPos.z = data.fireItemButton.transform.position.z + 2;
            ray.origin = rayPos;

            //设置射线方向反向，不然会射离物件
            ray.direction = ray.direction * -1;

            // Hits beyond 1000 units, and colliders without ItemFireScript, both give null.
            if (Physics.Raycast(ray, out hit, 1000))
            {
                //射线打中的物件-Tag
                GameObject obj = hit.collider.gameObject;

                if (obj.GetComponent<ItemFireScript>())
                {
                    return obj.GetComponent<ItemFireScript>();
                }
            }
            return null;
        }

        public void OnDevourFireOver()
        {
            // Called by VTick after the effect time and by the one-key devour. Does nothing once
            // the window is gone.
            if (fireWindow != null)
            {
                fireWindow.CloseDevourFireEffect();
            }
        }

        public void ReturnViewFire()
        {
            if (fireWindow != null)
            {
                fireWindow.ReturnViewFireWindow();
            }
        }
    }
}
