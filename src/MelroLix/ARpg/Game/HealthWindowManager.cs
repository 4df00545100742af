/*
 * Drives the floating health-bar window. A singleton made by GetInst loads the window resource,
 * and LoadResObjOk builds a HealthWindow over the attached HealthWindowData once it arrives. Bars
 * are looked up by actor index in hbList. If a caller sets a name or slider colour for an actor
 * that has no bar yet, the colour is parked in NameColorInfoDic or SliderColorInfo, and
 * CheckNameColorInfo later applies and drops a parked name colour. Bars requested before the
 * window exists are queued in WaitList, and three engine commands, registered and removed in
 * matching pairs, update HP, re-add revived bars and remove bars.
 */
namespace MelroLix.ARpg.Game
{
    using System;
    using System.Collections.Generic;
    using MelroLix.ARpg.GameInfo;
    using MelroLix.ARpg.Lib;
    using UnityEngine;

    public class HealthWindowManager : BaseUIWindowManager
    {
        /// <summary>
        /// Null until LoadResObjOk creates it, and set back to null by Close.
        /// </summary>
        private HealthWindow window;
        public HealthWindowData data;
        /// <summary>
        /// Optional hook that ClearAllHealth calls for every bar before emptying hbList.
        /// </summary>
        public static RecycleItemDelegate OnRecycleItem;
        public Dictionary<int, int> friendType = new Dictionary<int, int>();
        public int shalu = -1;
        /// <summary>
        /// GetHealthBar looks bars up here by indexID, which callers pass as an actor's IndexID.
        /// </summary>
        public HealthBarList<HealthBar> hbList = new HealthBarList<HealthBar>();
        /// <summary>
        /// Actors asked for while the window was not loaded, each with its tag and colour.
        /// </summary>
        private List<PawnInfo> waitList = new List<PawnInfo>();
        /// <summary>
        /// Parked name colours for actors that had no bar when the colour was set, keyed by actor
        /// index.
        /// </summary>
        private Dictionary<int, NameColorInfo> nameColorInfo = new Dictionary<int, NameColorInfo>();
        /// <summary>
        /// Parked slider icon id per actor index, stored by SetPlayerSliderColor when the actor has
        /// no bar; a later call for the same index overwrites the earlier id.
        /// </summary>
        public Dictionary<int, int> SliderColorInfo = new Dictionary<int, int>();

        /// <summary>
        /// While the window is not loaded, the actor, tag and colour are queued on the singleton's
        /// WaitList and the method returns; isResetAdd is not kept in the queue. fontColor defaults
        /// to a Color with all components zero.
        /// </summary>
        public void AddHealthBar(Actor p, string tag, Color fontColor = new Color(), bool isResetAdd = false)
        {
            if (window == null)
            {
                PawnInfo item = new PawnInfo();
                item.pawn = p;
                item.tag = tag;
                item.color = fontColor;
                GetInst().WaitList.Add(item);
                return;
            }
            window.AddHealthBar(p, tag, fontColor, isResetAdd);
            // Only actors other than the local player are recoloured, and only while the battle
            // flag is set. The colour index 5 matters only if the bar is missing and the colour
            // gets parked, because the path that finds a bar ignores colorIndex.
            if ((p.Data.IndexID != PlayerGameInfo.GetInst().Data.IndexID) && FengYunBangWindowManager.GetInstance().StartBattleFlag)
            {
                GetInst().SetPlayerNameOrFactionNameColor(p.Data.IndexID, NameColorTypeEnum.NAME_COLOR_RED, true, 5);
                GetInst().SetPlayerSliderColor(0x26df, p.Data.IndexID);
            }
        }

        /// <summary>
        /// Parks a state-based name colour. An existing entry is changed in place, while a new one
        /// also gets indexId. isUseColorState tells CheckNameColorInfo to replay it through the
        /// state overload.
        /// </summary>
        private void AddNameColorInfo(int index, NameColorTypeEnum colorType, bool isState, int colorIndex)
        {
            if (NameColorInfoDic.ContainsKey(index))
            {
                NameColorInfo info = NameColorInfoDic[index];
                info.colorType = colorType;
                info.state = isState;
                info.isUseColorState = true;
                info.colorIndex = colorIndex;
                NameColorInfoDic[index] = info;
            }
            else
            {
                NameColorInfo info2 = new NameColorInfo();
                info2.indexId = index;
                info2.colorType = colorType;
                info2.state = isState;
                info2.isUseColorState = true;
                info2.colorIndex = colorIndex;
                NameColorInfoDic.Add(index, info2);
            }
        }

        /// <summary>
        /// Parks a plain colour by writing only color and colorIndex. isUseColorState keeps its
        /// earlier value, which is false for a new entry.
        /// </summary>
        private void AddNameColorInfo(int index, Color color, int colorIndex)
        {
            if (NameColorInfoDic.ContainsKey(index))
            {
                // NameColorInfo is a class, so changing this reference updates the stored entry
                // without writing it back.
                NameColorInfo info = NameColorInfoDic[index];
                info.color = color;
                info.colorIndex = colorIndex;
            }
            else
            {
                NameColorInfo info2 = new NameColorInfo();
                info2.indexId = index;
                info2.color = color;
                info2.colorIndex = colorIndex;
                NameColorInfoDic.Add(index, info2);
            }
        }

        /// <summary>
        /// Replays a parked name colour with colorIndex -1, so the replay parks nothing new. It
        /// then copies a colorIndex other than -1 onto the actor's NameColor and removes the entry.
        /// Call it only once the bar exists: otherwise the replay rewrites the same entry, setting
        /// its colorIndex to -1, and the entry is then removed.
        /// </summary>
        public void CheckNameColorInfo(int index)
        {
            NameColorInfo info = IsHaveNameColorInfo(index);
            if (info != null)
            {
                if (info.isUseColorState)
                {
                    SetPlayerNameOrFactionNameColor(info.indexId, info.colorType, info.state, -1);
                }
                else
                {
                    SetPlayerNameOrFactionNameColor(info.indexId, info.color, -1);
                }
                if (info.colorIndex != -1)
                {
                    Actor actorById = ActorsManager.Instance.GetActorById(index);
                    if (actorById != null)
                    {
                        // The byte cast keeps only the low 8 bits of colorIndex.
                        actorById.Data.NameColor = (byte) info.colorIndex;
                    }
                }
                RemoveNameColorInfo(index);
            }
        }

        /// <summary>
        /// Hands every bar to OnRecycleItem when the hook is set, then empties hbList in either
        /// case.
        /// </summary>
        public void ClearAllHealth()
        {
            if (OnRecycleItem != null)
            {
                for (int i = 0; i < this.hbList.Count; i++)
                {
                    OnRecycleItem(this.hbList[i]);
                }
                this.hbList.Clear();
            }
            this.hbList.Clear();
        }

        /// <summary>
        /// Releases the Health icon resources, closes the base window and unregisters this
        /// HealthWindow. It then cleans the window and drops both the window and the data, so a
        /// later load builds new ones.
        /// </summary>
        public override void Close()
        {
            IconManager.UnLoadResources(ResourcesReferenceTypeEnum.Health);
            base.Close();
            base.RemoveWindowFromList(this.window);
            if (this.window != null)
            {
                this.window.Clean();
                this.window = null;
            }
            this.data = null;
        }

        /// <summary>
        /// Asks the window to remove the bar only when a bar with this id exists and is attached to
        /// an actor. hbList is not changed directly here.
        /// </summary>
        public void DelHealthBar(int id)
        {
            HealthBar healthBar = GetHealthBar(id);
            if ((healthBar != null) && (healthBar.sprite != null))
            {
                window.RemoveHealthBar(id);
            }
        }

        public HealthWindow GetWindow()
        {
            if (this.window == null)
            {
                return null;
            }
            return this.window;
        }

        public HealthBar GetHealthBar(int index)
        {
            return this.hbList.GetItemById(index);
        }

        public HealthWindowData GetWindowData()
        {
            if (this.data == null)
            {
                return null;
            }
            return this.data;
        }

        /// <summary>
        /// Lazy singleton stored on UIManager; VInit runs once, when it is created.
        /// </summary>
        public static HealthWindowManager GetInst()
        {
            if (UIManager.healthWindowManager == null)
            {
                UIManager.healthWindowManager = new HealthWindowManager();
                UIManager.healthWindowManager.VInit();
            }
            return UIManager.healthWindowManager;
        }

        /// <summary>
        /// Hides the family label and lets the window reposition the bar's rows; ids with no bar
        /// are ignored.
        /// </summary>
        public void HideJiaZuName(int playerID)
        {
            HealthBar healthBar = GetHealthBar(playerID);
            if (healthBar != null)
            {
                healthBar.partyLabel.gameObject.SetActive(false);
                if (window != null)
                {
                    window.ResetPlayerAttributePos(healthBar);
                }
            }
        }

        /// <summary>
        /// Returns the parked entry for this index, or null.
        /// </summary>
        private NameColorInfo IsHaveNameColorInfo(int index)
        {
            if (NameColorInfoDic.ContainsKey(index))
            {
                return NameColorInfoDic[index];
            }
            return null;
        }

        /// <summary>
        /// Runs after the window resource loads. It attaches a new HealthWindowData to the loaded
        /// object and connects it to that object's UIObject, then builds the HealthWindow only if
        /// none exists. OnOpenCallBack runs even when no object was loaded.
        /// </summary>
        protected override void LoadResObjOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (base.m_aObj != null)
            {
                UIObject component = this.m_aObj.GetComponent<UIObject>();
                this.data = this.m_aObj.AddComponent<HealthWindowData>();
                component.CreateConnection(this.data);
                if (this.window == null)
                {
                    this.window = new HealthWindow();
                    this.window.Init(this.data);
                    base.AddWindowToList(this.window);
                }
            }
            this.OnOpenCallBack();
        }

        public override void Open(CallBackDelegate openCallBack, object parameter, LoadWindowInfo info)
        {
            base.Open(openCallBack, parameter, info);
        }

        /// <summary>
        /// Handler for command 0x2d. It re-adds a bar for a revived actor, with a tag chosen by
        /// testing the pawn type in the order HumanPawn, PlayerPawn, MonsterPawn; other types get
        /// no bar.
        /// </summary>
        private void ReliveUpHB(IEngineCommandDataPtr cmd)
        {
            ReliveUpHealthBar bar = (ReliveUpHealthBar) cmd;
            if (bar != null)
            {
                if (bar.p is HumanPawn)
                {
                    AddHealthBar(bar.p, "hero", new Color(), false);
                }
                else if (bar.p is PlayerPawn)
                {
                    AddHealthBar(bar.p, "player", new Color(), false);
                }
                else if (bar.p is MonsterPawn)
                {
                    AddHealthBar(bar.p, "mob", new Color(), false);
                }
            }
        }

        /// <summary>
        /// Removes the bar and adds it back with a tag chosen by type. Only HumanPawn and
        /// PlayerPawn are re-added, so any other pawn is left without a bar.
        /// </summary>
        public void RefreshHealthBar(Pawn p)
        {
            this.DelHealthBar(p.Data.IndexID);
            if (p is HumanPawn)
            {
                this.AddHealthBar(p, "hero", new Color(), false);
            }
            else if (p is PlayerPawn)
            {
                this.AddHealthBar(p, "player", new Color(), false);
            }
        }

        /// <summary>
        /// Handler for command 0x2e; removes the bar whose id the command carries.
        /// </summary>
        private void RemoveHBar(IEngineCommandDataPtr cmd)
        {
            RemoverHealthBar bar = (RemoverHealthBar) cmd;
            this.DelHealthBar(bar.id);
        }

        private void RemoveNameColorInfo(int index)
        {
            if (NameColorInfoDic.ContainsKey(index))
            {
                NameColorInfoDic.Remove(index);
            }
        }

        /// <summary>
        /// friendType 0 hides the relation icon, 1 and 2 show one of two sprites, and any other
        /// value leaves the icon as it is. The name row is laid out again whenever the window
        /// exists. The parameter hides the field with the same name.
        /// </summary>
        public void SetFriendIcon(int hbID, int friendType)
        {
            HealthBar healthBar = GetHealthBar(hbID);
            if (healthBar != null)
            {
                if (healthBar.friendSpr != null)
                {
                    if (friendType == 0)
                    {
                        healthBar.friendSpr.gameObject.SetActive(false);
                    }
                    else if (friendType == 1)
                    {
                        healthBar.friendSpr.spriteName = "场景图标-好友";
                        healthBar.friendSpr.gameObject.SetActive(true);
                    }
                    else if (friendType == 2)
                    {
                        healthBar.friendSpr.spriteName = "场景图标-仇人";
                        healthBar.friendSpr.gameObject.SetActive(true);
                    }
                }
                if (window != null)
                {
                    window.SetNameRowPos2(healthBar);
                }
            }
        }

        /// <summary>
        /// Shows the family icon only when the bar's actor and the local player share a Gangname
        /// that is not empty, so two empty names do not count as a match. If any object checked
        /// here is null, nothing changes, not even the layout.
        /// </summary>
        public void SetJiaZuIcon(HealthBar bar)
        {
            if (((bar != null) && (bar.sprite != null)) && ((bar.sprite.Data != null) && (ActorsManager.Instance.SelfPawn != null)) && (ActorsManager.Instance.SelfPawn.Data != null) && (bar.jiaZuSpr != null))
            {
                if (string.Equals(bar.sprite.Data.Gangname, ActorsManager.Instance.SelfPawn.Data.Gangname) && (!string.IsNullOrEmpty(bar.sprite.Data.Gangname) && !string.IsNullOrEmpty(ActorsManager.Instance.SelfPawn.Data.Gangname)))
                {
                    bar.jiaZuSpr.gameObject.SetActive(true);
                    bar.jiaZuSpr.spriteName = "场景图标-家族";
                }
                else
                {
                    bar.jiaZuSpr.gameObject.SetActive(false);
                }
                if (window != null)
                {
                    window.SetNameRowPos2(bar);
                }
            }
        }

        /// <summary>
        /// With no bar, the state is parked for CheckNameColorInfo. With a bar, the state is
        /// toggled on the bar's colour helper and the colour the helper then returns is applied.
        /// colorIndex is used only when parking.
        /// </summary>
        public void SetPlayerNameOrFactionNameColor(int index, NameColorTypeEnum colorType, bool isState, int colorIndex = -1)
        {
            HealthBar bar = GetHealthBar(index);
            if (bar == null)
            {
                AddNameColorInfo(index, colorType, isState, colorIndex);
            }
            else
            {
                bar.nameColor.SetColorTypeState(colorType, isState);
                Color color = bar.nameColor.GetColor();
                this.SetPlayerNameOrFactionNameColor(bar, color);
            }
        }

        /// <summary>
        /// Same split for a plain colour: park it when there is no bar, or apply it at once.
        /// </summary>
        public void SetPlayerNameOrFactionNameColor(int index, Color color, int colorIndex = -1)
        {
            HealthBar bar = GetHealthBar(index);
            if (bar == null)
            {
                AddNameColorInfo(index, color, colorIndex);
            }
            else
            {
                this.SetPlayerNameOrFactionNameColor(bar, color);
            }
        }

        /// <summary>
        /// Colours the name label and, if present, the guild label. The guild label is shown only
        /// for a gang member (GangID other than -1), judged from the local player's data when this
        /// is the local player's bar, and otherwise from the bar's actor if it is a PlayerPawn. The
        /// label's visibility changes only once the base window reports LoadOver.
        /// </summary>
        private void SetPlayerNameOrFactionNameColor(HealthBar dep, Color color)
        {
            if (dep != null)
            {
                if (dep.gonghuiLbl != null)
                {
                    dep.gonghuiLbl.color = color;
                }
                dep.nameLbl.color = color;
                bool flag = false;
                if (((ActorsManager.Instance.SelfPawn != null) && (ActorsManager.Instance.SelfPawn.Data != null)) && (dep.indexID == ActorsManager.Instance.SelfPawn.Data.IndexID))
                {
                    if (ActorsManager.Instance.SelfPawn.Data.GangID != -1)
                    {
                        flag = true;
                    }
                }
                else
                {
                    PlayerPawn pawn = dep.sprite as PlayerPawn;
                    if ((pawn != null) && (pawn.Data.GangID != -1))
                    {
                        flag = true;
                    }
                }
                if (base.LoadOver && (dep.gonghuiLbl != null))
                {
                    dep.gonghuiLbl.gameObject.SetActive(flag);
                }
            }
        }

        /// <summary>
        /// Applies the icon id to the bar's HP foreground sprite, or parks it by index when there
        /// is no bar yet.
        /// </summary>
        public void SetPlayerSliderColor(int id, int index)
        {
            HealthBar healthBar = GetHealthBar(index);
            if (healthBar == null)
            {
                if (!SliderColorInfo.ContainsKey(index))
                {
                    SliderColorInfo.Add(index, id);
                }
                else
                {
                    SliderColorInfo[index] = id;
                }
            }
            else
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Health, healthBar.hpFgSpr, id, false);
            }
        }

        /// <summary>
        /// Overload for a bar already in hand; a null bar is ignored.
        /// </summary>
        public void SetPlayerSliderColor(int id, HealthBar dep)
        {
            if (dep != null)
            {
                IconManager.SetIcon(ResourcesReferenceTypeEnum.Health, dep.hpFgSpr, id, false);
            }
        }

        private void SetPK(HealthBar dep)
        {
        }

        /// <summary>
        /// Chooses the icon from Shaluzhi: zero and positive values show two different sprites, and
        /// negative values hide the icon. The bar, its actor data and the window must all be
        /// non-null. The row is laid out again in every branch.
        /// </summary>
        public void SetShaLuIcon(HealthBar bar)
        {
            if (bar.sprite.Data.Shaluzhi == 0)
            {
                bar.redNameSpr.gameObject.SetActive(true);
                bar.redNameSpr.spriteName = "场景图标-善恶";
                this.window.SetNameRowPos2(bar);
            }
            else if (bar.sprite.Data.Shaluzhi > 0)
            {
                bar.redNameSpr.gameObject.SetActive(true);
                bar.redNameSpr.spriteName = "场景图标-红名";
                this.window.SetNameRowPos2(bar);
            }
            else
            {
                bar.redNameSpr.gameObject.SetActive(false);
                this.window.SetNameRowPos2(bar);
            }
        }

        /// <summary>
        /// Wraps the family name in angle brackets, so "Ab" is shown as "&lt;Ab&gt;", then lays out
        /// the bar's rows again.
        /// </summary>
        public void ShowJiaZuName(int playerID, string jiazuName)
        {
            HealthBar healthBar = GetHealthBar(playerID);
            if (healthBar != null)
            {
                healthBar.partyLabel.text = string.Format("<{0}>", jiazuName);
                healthBar.partyLabel.gameObject.SetActive(true);
                if (window != null)
                {
                    window.ResetPlayerAttributePos(healthBar);
                }
            }
        }

        /// <summary>
        /// Shows or hides every bar along with the window and resets each bar's tempRep to 5. When
        /// showing, bars tagged npc also get their name table refreshed. Null entries are skipped.
        /// </summary>
        public override void ShowAndHide(bool bFlag)
        {
            base.ShowAndHide(bFlag);
            HealthBarList<HealthBar> list = this.hbList;
            for (int i = 0; i < list.Count; i++)
            {
                HealthBar hbar = list[i];
                if (hbar != null)
                {
                    hbar.go.SetActive(bFlag);
                    hbar.tempRep = 5;
                    if (bFlag)
                    {
                        if (hbar.spriteTag == "npc")
                        {
                            this.window.RefreshNameTable(hbar.mainTable, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the window resource path, a UI depth of -20 and the window type.
        /// </summary>
        public override void VInit()
        {
            base.VInit();
            this.strWindowName = "UI/HealthWinow";
            this.nUIdepth = -20;
            this.WindowType = UIWindowType.HEALTH;
        }

        /// <summary>
        /// Passes the bar for this index to SetPK; ids with no bar do nothing.
        /// </summary>
        public void UpdatePK(int indexId)
        {
            HealthBar healthBar = GetHealthBar(indexId);
            if (healthBar != null)
            {
                this.SetPK(healthBar);
            }
        }

        /// <summary>
        /// Handler for command 0x2c. It copies CurrHP from the command onto the data of the bar's
        /// actor, finding the bar through the window rather than through hbList. The command is
        /// ignored while the window is not loaded.
        /// </summary>
        private void UpdateBlood(IEngineCommandDataPtr cmd)
        {
            if (this.window != null)
            {
                RefreshHealthBar bar = (RefreshHealthBar) cmd;
                if ((bar != null) && (bar.data != null))
                {
                    HealthBar healthBar = this.window.GetHealthBar(bar.data.IndexID);
                    if (healthBar != null)
                    {
                        healthBar.sprite.Data.CurrHP = bar.data.CurrHP;
                    }
                }
            }
        }

        /// <summary>
        /// Registers the three handlers under command ids 0x2c, 0x2d and 0x2e; the removal method
        /// must use the same ids for each handler.
        /// </summary>
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.UpdateBlood), 0x2c);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.ReliveUpHB), 0x2d);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(this.RemoveHBar), 0x2e);
        }

        /// <summary>
        /// Unregisters the same three handlers. A new delegate over the same instance method
        /// compares equal to the one registered, so the registered handlers are matched.
        /// </summary>
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.UpdateBlood), 0x2c);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.ReliveUpHB), 0x2d);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(this.RemoveHBar), 0x2e);
        }

        /// <summary>
        /// The setter replaces the whole queue.
        /// </summary>
        public List<PawnInfo> WaitList
        {
            get
            {
                return this.waitList;
            }
            set
            {
                this.waitList = value;
            }
        }

        public Dictionary<int, NameColorInfo> NameColorInfoDic
        {
            get
            {
                return this.nameColorInfo;
            }
        }

        /// <summary>
        /// A parked name colour. isUseColorState chooses between the colorType and state pair and
        /// the plain color. colorIndex -1 means there is no colour index to store on the actor.
        /// </summary>
        public class NameColorInfo
        {
            public Color color;
            public int colorIndex;
            public bool isUseColorState;
            public int indexId;
            public NameColorTypeEnum colorType;
            public bool state;
        }

        /// <summary>
        /// One queued AddHealthBar request.
        /// </summary>
        public class PawnInfo
        {
            public Actor pawn;
            public Color color;
            public string tag;
        }

        /// <summary>
        /// Signature of the OnRecycleItem hook.
        /// </summary>
        public delegate void RecycleItemDelegate(HealthBar bar);

    }
}
