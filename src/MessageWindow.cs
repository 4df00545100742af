/*
 * Shows floating combat and stat text, such as damage, heals, experience, buff tips and attribute
 * changes, as pooled labels that pop, drift and fade over the scene. MessageManager calls
 * AddNewMessages through the delegate set in AddListenerEvent. Attribute changes are turned into
 * signed delta text and queued, health and magic gains are queued separately, and all other types
 * are shown at once. VTick drains both queues one item at a time. AddNewMessagees builds each
 * label: it takes one from the GOPool cache or clones the template, positions it, styles and
 * animates it by type, then hands it back to the pool about 3.6 seconds later.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using ZLib;

/// <summary>
/// 全局消息界面
/// </summary>
public class MessageWindow : UIWindow
{
    #region 数据成员
    /// <summary>
    /// Pool key shared by GetNewObject, which takes labels from the pool, and LastProc, which
    /// returns them.
    /// </summary>
    private string m_sCacheName = "gb_message";

    private bool isAttr = false;//是否为属性变更

    private float addBloodTimeCounter = 0;//记录加血间隔时间

    /// <summary>
    /// Created in Init and advanced each frame by VTick with the deltaTime argument.
    /// </summary>
    MelroLix.ARpg.Engine.TDelayInvok m_Invok = null;

    float smaScale = 0.15f;
    float bigScale = 0.6f;

    private int count = 0;
    private int direction = 1;

    private List<Vector3[]> list = new List<Vector3[]>();

    private List<GameObject> playerMessageList = new List<GameObject>();

    /// <summary>
    /// Membership in this list decides the routing in AddNewMessages, the 23-point font and the
    /// long rise-and-fade motion. It is also the only kind of message still shown while a
    /// full-screen window is open.
    /// </summary>
    public List<string> attrList = new List<string> {"BaoJiJianShang","BaoJiKangXing","BaoJiShangHai","BaoJiZhuanJing","FangYuLi",
        "LiLiang","MaxBlood","MaxMagic","MingZhong","MinJie","NaiLi","ShanBiZhuanJing","ZhiLi","Attack","ShanBiZhuanJing"};

    /// <summary>
    /// If any of these windows reports IsOpen, AddNewMessagees drops every message, whatever its
    /// type.
    /// </summary>
    public List<BaseUIWindowManager> unShowWindow = new List<BaseUIWindowManager>() { RoleInfoWindowManager.GetInst(), AnOtherFireManager.GetInstance() , MountWindowManager.GetInstance(),DouYiWindowManager.GetInstance()};

    /// <summary>
    /// One queued message. For attribute entries, numInt already holds the color-tagged text from
    /// SetMsgText rather than the raw number.
    /// </summary>
    public class AttrData {
        public string index;
        public string type;
        public string tag;
        public string numInt;
        public Vector3 pos;
        public Transform trans;
    }
    
    /// <summary>
    /// Holds the label template (item) and the parent transform (offsetTran) that AddNewMessagees
    /// needs; it is set in Init.
    /// </summary>
    public MessageWindowData data;
    /// <summary>
    /// Time the head of attrToShowList has been on screen. Zero means it has not been shown yet.
    /// </summary>
    private float attrTimer = 0;
    private float hpMpTimer = 0;
    private Action verticalMove;
    private Action BuffMoveAdd;
    private Action RestoreMsg;
    private Action FontSizeChange;

    #region Buff属性

    private float buffSpeed = 200;

    #endregion

    #region 状态属性

    private float verticalSpeed = 400;

    #endregion


    
    /// <summary>
    /// FIFO queues drained by VTick; only the first entry is ever shown or removed.
    /// </summary>
    public List<AttrData> attrToShowList = new List<AttrData>();
    public List<AttrData> hpMpArrangeList = new List<AttrData>();
    
    
    #endregion

    #region 初始化/终结
    public override void Init(Window dat)
    {
        // The cast throws if the window data is not a MessageWindowData. hideChildren is copied
        // before base.Init runs.
        this.data = (MessageWindowData)dat;
        this.hideChildren = data.hideChildren;
        m_Invok = new TDelayInvok();

        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    public override void Clean()
    {
        base.Clean();
    }

    #endregion

    #region Tick


    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);

        // Each queue head is shown on the frame its timer is zero, then removed once the timer
        // reaches the threshold. Attribute texts therefore appear about every 0.25 s and
        // health/magic texts about every 0.5 s. Example: three queued attribute changes appear at
        // roughly 0, 0.25 and 0.5 s. These timers advance by Time.deltaTime, not by the deltaTime
        // argument.
        if (attrToShowList.Count > 0) {
            if (attrTimer == 0) {
                AddNewMessagees(attrToShowList[0].index, attrToShowList[0].type, attrToShowList[0].tag, attrToShowList[0].numInt, attrToShowList[0].pos, attrToShowList[0].trans);
            }

            attrTimer += Time.deltaTime;

            if (attrTimer >= 0.25f) {
                attrToShowList.RemoveAt(0);
                attrTimer = 0;
            }
        }

        if (hpMpArrangeList.Count > 0) {
            if (hpMpTimer == 0) {
                AddNewMessagees(hpMpArrangeList[0].index, hpMpArrangeList[0].type, hpMpArrangeList[0].tag, hpMpArrangeList[0].numInt, hpMpArrangeList[0].pos, hpMpArrangeList[0].trans);
            }

            hpMpTimer += Time.deltaTime;

            if (hpMpTimer >= 0.5f) {
                hpMpArrangeList.RemoveAt(0);
                hpMpTimer = 0;
            }
        }


        if (m_Invok != null) {
            m_Invok.VTick(deltaTime);
        }
    }

    #endregion

    #region 其它功能函数

    /// <summary>
    /// 新消息委托...
    /// </summary>
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();

        // Plain assignment replaces any handler already stored in the delegate instead of adding
        // to it.
        MessageManager.OnAddNewMessage = AddNewMessages;

    }

    private GameObject GetNewObject()
    {
        // Reuses an idle label from the pool when one exists; otherwise it clones the template, so
        // data.item must be set before the first message.
        PoolItem gb = GOPool.Instance.GetFreeItem(m_sCacheName);

        if (gb != null)
        {
            return (gb.gb);
        }
        else
        {
            return GameObject.Instantiate(data.item) as GameObject;
        }
    }

    /// <summary>
    /// 加入属性显示队列
    /// </summary>
    public void AddAttrToList(string inDex, string type, string tag, string Numint, Vector3 pos, Transform trans){
        // SetMsgText runs here at enqueue time, so the delta is measured against the player's stat
        // as it is now, not when the text is shown. A value equal to the current stat yields an
        // empty string and is never queued.
        if (CheckIfAttr(type)) {
            AttrData data = new AttrData();
            data.index = inDex;
            data.type = type;
            data.tag = tag;
            data.numInt = SetMsgText(type, Numint);
            if (data.numInt == string.Empty){
                return;
            }
            data.pos = pos;
            data.trans = trans;
            attrToShowList.Add(data);
        }
    }

    /// <summary>
    /// Entry point wired to MessageManager.OnAddNewMessage. Attribute types go through the paced
    /// attribute queue. AddBlood and AddMagic go through their own slower queue, keeping the raw
    /// number. Everything else is built immediately.
    /// </summary>
    public void AddNewMessages(string inDex, string type, string tag, string Numint, Vector3 pos, Transform trans){
        if (CheckIfAttr(type)) {
            AddAttrToList(inDex, type, tag, Numint, pos, trans);
        } else if (type == "AddBlood" ||type == "AddMagic"){
            AttrData data = new AttrData();
            data.index = inDex;
            data.type = type;
            data.tag = tag;
            data.numInt = Numint;
            data.pos = pos;
            data.trans = trans;
            hpMpArrangeList.Add(data);
        } else {
            AddNewMessagees(inDex, type, tag, Numint, pos, trans);
        }
    }

    /// <summary>
    /// 各式消息委托...
    /// </summary>
    public void AddNewMessagees(string inDex, string type, string tag, string Numint, Vector3 pos, Transform trans)
    {
        // Without the template or the parent transform no label can be built, so the message is
        // dropped silently.
        if (this.data == null || this.data.item == null || this.data.offsetTran == null)
        {
            return;
        }

        // While a full-screen window is open, only attribute-change messages get through.
        if (UIWindowContorl.GetInstance().IsFullScreenOpened) {
            if (!CheckIfAttr(type)) {
                return;
            }
        }

        for (int i = 0; i < unShowWindow.Count;i++ ) {
            if (unShowWindow[i].IsOpen) {
                return;
            }
        }

        // TryParse leaves intNum at 0 when Numint is not an integer, so a non-numeric or
        // non-positive AddMagic value is dropped. Other types ignore intNum.
        int intNum;
        int.TryParse(Numint, out intNum);
        if (type == "AddMagic" && intNum <= 0) {
            return;
        }


        GameObject newMessage = GetNewObject();

        if (newMessage == null)
        {
            return;
        }

        newMessage.SetActive(true);
        // The name is inDex followed by type; for example, index "12" and type "harm" give
        // "12harm".
        newMessage.name = inDex + type;
        // The label inherits the template's local position, rotation and scale under offsetTran.
        // oldPos is also the base for pos1 and pos2 below.
        newMessage.transform.parent = this.data.offsetTran;

        Vector3 oldPos = this.data.item.transform.localPosition;

        newMessage.transform.localPosition = oldPos;
        newMessage.transform.localRotation = this.data.item.transform.localRotation;
        newMessage.transform.localScale = this.data.item.transform.localScale;


        UILabel ulb = newMessage.GetComponent<UILabel>();
        ulb.fontStyle = FontStyle.Normal;
        // Experience and Douqi texts use 18 and everything else starts at 23. The switch below
        // raises crict to 36 and harm/back to 30.
        if (CheckIfAttr(type)) {
            ulb.fontSize = 23;
        }else if (type == "exp" || type == "AddDouqi" || type == "SubDouqi"){
            ulb.fontSize = 18;
        }else{
            ulb.fontSize = 23;
        } 
        ulb.alpha = 1;
        ulb.applyGradient = false;
        ulb.transform.localScale = Vector3.one;

        // Pop effect: the label scales up over 0.1 s (3x for crits, 1.8x otherwise), then after
        // 0.1 s it snaps to the peak and shrinks back to 1 over 0.15 s. The snap makes the shrink
        // start from the full peak even if the first tween has not quite finished. The null check
        // relies on Unity's destroyed-object comparison, since the label may be gone by then.
        if (type == "crict") {
            newMessage.transform.localScale = Vector3.one;
            TweenScale.Begin(newMessage, 0.1f, new Vector3(3.0f, 3.0f, 3.0f));
            ZLib.Tick.AddDelayCallback(()=> { 
                if (newMessage!=null) {
                    newMessage.transform.localScale = Vector3.one *3;
                    TweenScale.Begin(newMessage, 0.15f, Vector3.one);
                }
                
            },0.1f);
        } else {
            newMessage.transform.localScale = Vector3.one;
            TweenScale.Begin(newMessage, 0.1f, new Vector3(1.8f, 1.8f, 1.8f));
            ZLib.Tick.AddDelayCallback(() => {
                if (newMessage != null) {
                    newMessage.transform.localScale = Vector3.one * 1.8f;
                    TweenScale.Begin(newMessage, 0.15f, Vector3.one);
                }
                
            }, 0.1f);
        }

        // Without a target transform, pos is taken as a screen point and its y is flipped against
        // Screen.height before MessageManager places the label. With a target, GetPosInScreen
        // first projects the target's world position.
        if (trans == null )
        {
            MessageManager.GetInst().SetControlScreenPosition(
                newMessage,
                pos.x,
                Screen.height - pos.y
                );
        }
        else
        {
            Vector3 uiPos = GetPosInScreen(trans);

            MessageManager.GetInst().SetControlScreenPosition(
               newMessage,
               uiPos.x,
               Screen.height - uiPos.y
               );
        }

        // pos1 and pos2 sit 100 and 50 units below the template; pos3 and pos4 are fixed points to
        // the left and right. Types that assign one of these in the switch lose the screen
        // position set above. Types that assign none, such as harm, crict and miss, stay over
        // their target.
        Vector3 pos1 = new Vector3(oldPos.x, oldPos.y - 100, oldPos.z);
        Vector3 pos2 = new Vector3(oldPos.x, oldPos.y - 50, oldPos.z);

        Vector3 pos3 = new Vector3(-250, -280, 0);
        Vector3 pos4 = new Vector3(250, -280, 0);

        switch (type)
        {
            case "buff":
                newMessage.transform.localPosition = pos2;
                // Numint is a buff id here. int.Parse throws on non-integer text, and a missing
                // table row leaves the label text unchanged.
                Table_BuffEffectContent buffInfo = TableManager.GetBuffInfo(int.Parse(Numint));
                if (buffInfo != null ){
                    ulb.text = string.Format("{0}", buffInfo.flow_tips);
                }
                break;
            case "MaxBlood":
                newMessage.transform.localPosition = pos1;
                // For attribute types, Numint already carries the color-tagged delta text that
                // SetMsgText built when the entry was queued.
                ulb.text = Numint;
                break;
            case "MaxMagic":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "miss":
                ulb.text = StringUtil.GetText("[7fffb2]闪避");
                break;
            case "AddBlood":
                ulb.text = SetMsgText("AddBlood", Numint);
                break;
            case "AddMagic":
                ulb.text = string.Format("[4096ff]+{0}", Numint);
                break;
            case "AddDouqi":
                newMessage.transform.localPosition = pos4;
                ulb.text = SetMsgText("AddDouqi", Numint);
                break;
            case "Attack":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "BaoJiJianShang":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "BaoJiKangXing":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "BaoJiShangHai":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "BaoJiZhuanJing":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "crict":
                ulb.text = StringUtil.GetText("[ff8d28]暴击-{0}", Numint);
                ulb.fontSize = 36;
                break;
            case "exp":
                newMessage.transform.localPosition = pos3;
                ulb.text = SetMsgText("exp", Numint);
                break;
            case "FangYuLi":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "fire":
                ulb.text = Numint;
                break;
            case "back":
            case "harm":
                if (tag == "hero") {
                    ulb.text = string.Format("[ff2929]-{0}", Numint);//tag类型为hero则为血红色
                } else {
                    ulb.text = string.Format("[ffffff]-{0}", Numint);//其它tag类型则为白色
                }
                ulb.fontSize = 30;
                break;
            case "immune":
                ulb.text = StringUtil.GetText("[7fffb2]免疫");
                break;
            case "jump":
                // Jump assigns no text, so the label keeps whatever text it already holds.
                break;
            case "LiLiang":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "MingZhong":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "MinJie":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "NaiLi":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "shanBiAttr":
                ulb.text = SetMsgText(type, Numint);
                break;
            case "ShanBiZhuanJing":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            case "state":
                newMessage.transform.localPosition = pos1;
                ulb.text = StringUtil.GetText("魔法值{0}", Numint);
                break;
            case "SubDouqi":
                newMessage.transform.localPosition = pos4;
                SetMsgText("SubDouqi", Numint);
                ulb.text = SetMsgText("SubDouqi", Numint);
                break;
            case "yw":
                newMessage.transform.localPosition = pos1;
                ulb.text = StringUtil.GetText("[ffc000]个人积分+{0}", Numint);
                break;
            case "ZhiLi":
                newMessage.transform.localPosition = pos1;
                ulb.text = Numint;
                break;
            // Unknown types destroy the label instead of returning it to the pool. They return
            // before any motion or recycling is scheduled.
            default:
                GameObject.Destroy(newMessage);
                return;
        }
        

        
        // Heals, magic and harm rise 100 over 2 s and begin a 1 s fade at 1.2 s. Exp and Douqi
        // rise 100 over 2 s while fading over 1.5 s. Attributes rise 250 and fade over 2.5 s.
        // "back" shares harm's text but takes the final branch.
        if (type == "harm" || type == "AddBlood" || type == "AddMagic")
        {
            pos = newMessage.transform.localPosition;
            TweenPosition.Begin(newMessage, 2f, new Vector3(pos.x, pos.y + 100, pos.z));

            ZLib.Tick.AddDelayCallback(() => {
                if (newMessage != null) {
                    TweenAlpha.Begin(newMessage, 1f, 0f);
                }
            }, 1.2f);
        }
        else if (type == "exp" || type == "AddDouqi" || type == "SubDouqi")
        {

            pos = newMessage.transform.localPosition;
            TweenPosition.Begin(newMessage, 2f, new Vector3(pos.x, pos.y + 100, pos.z));

            TweenAlpha.Begin(newMessage, 1.5f, 0f);
        }
        else if (CheckIfAttr(type))
        {
            pos = newMessage.transform.localPosition;
            TweenPosition.Begin(newMessage, 2.5f, new Vector3(pos.x, pos.y + 250, pos.z));

            TweenAlpha.Begin(newMessage, 2.5f, 0f);

        }
        else if (type == "crict")
        {
            pos = newMessage.transform.localPosition;
            TweenPosition.Begin(newMessage, 2.5f, new Vector3(pos.x, pos.y + 200, pos.z));

            // Crits keep full opacity for 1.2 s and then fade over 1.3 s, so the fade ends at 2.5
            // s together with the rise.
            ZLib.Tick.AddDelayCallback(() => {
                if (newMessage != null) {
                    TweenAlpha.Begin(newMessage, 1.3f, 0f);
                }
            }, 1.2f);

        }
        else if (type == "buff")
        {
            pos = newMessage.transform.localPosition;

            // Buff types 0 and 2 drift up-left by 230; all others, including a missing table row,
            // drift up-right. Both move 170 up over 1.5 s while fading. int.Parse runs again here
            // on the same Numint.
            Table_BuffEffectContent buffInfo = TableManager.GetBuffInfo(int.Parse(Numint));
            if (buffInfo != null && (buffInfo.buffType == 0 || buffInfo.buffType == 2)) {
                TweenPosition.Begin(newMessage, 1.5f, new Vector3(pos.x - 230, pos.y + 170, pos.z));
            } else {
                TweenPosition.Begin(newMessage, 1.5f, new Vector3(pos.x + 230, pos.y + 170, pos.z));
            }
            
            TweenAlpha.Begin(newMessage, 1.5f, 0f);
        }
        else
        {
            pos = newMessage.transform.localPosition;
            TweenPosition.Begin(newMessage, 2.5f, new Vector3(pos.x, pos.y + 200, pos.z));

            TweenAlpha.Begin(newMessage, 2.5f, 0f);

        }

        // Recycling is scheduled in two steps: after 1.6 s, and only if the label still exists,
        // another 2.0 s. LastProc therefore runs about 3.6 s after creation, after the longest 2.5
        // s tween has ended. The inner call uses the AddDelayCallback overload that takes the
        // delay first.
        ZLib.Tick.AddDelayCallback(() => {
            if (newMessage != null) {
                ZLib.Tick.AddDelayCallback(2.0f, () => {
                    LastProc(newMessage);
                });
            }

        }, 1.6f);

    }

    /// <summary>
    /// Linear, case-sensitive scan of attrList.
    /// </summary>
    private bool CheckIfAttr(string type) {
        for (int i = 0; i < attrList.Count;i++ ) {
            if (type == attrList[i]) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 将属性数据重组，返回并显示对应文字
    /// </summary>
    private string SetMsgText(string type,string numInt) {
        // Experience returns early with the raw amount, before any stat lookup or float parsing.
        if (type == "exp") {
            return StringUtil.GetText("[7af871]经验+{0}", numInt);
        }

        // r is the player's current value for the stat, and the text shows the new value minus r.
        // Example: type Attack, numInt "1200" and a current Attcak of 1150 give fR 50, shown as
        // the attack label followed by "+50". A new value of 1100 gives "-50" under the other
        // color tag.
        float r = 0f;
        string typeName = string.Empty;

        SpiritInfo playerInfo = PlayerGameInfo.GetInst().Data;
        switch(type) {
            case "MaxBlood":
                typeName = StringUtil.GetText("生命上限");
                r = 0f;
                break;
            case "MaxMagic":
                typeName = StringUtil.GetText("法力上限");
                r = playerInfo.MaxMP;
                break;
            case "Attack":
                typeName = StringUtil.GetText("攻击力");
                r = playerInfo.Attcak;
                break;
            case "FangYuLi":
                typeName = StringUtil.GetText("防御");
                r = playerInfo.Defence;
                break;
            case "ZhiLi":
                typeName = StringUtil.GetText("智力");
                r = playerInfo.Intelligence;
                break;
            case "LiLiang":
                typeName = StringUtil.GetText("力量");
                r = playerInfo.Strength;
                break;
            case "MinJie":
                typeName = StringUtil.GetText("敏捷");
                r = playerInfo.Agility;
                break;
            case "NaiLi":
                typeName = StringUtil.GetText("耐力");
                r = playerInfo.Stamina;
                break;
            case "MingZhong":
                typeName = StringUtil.GetText("命中");
                r = playerInfo.Hit;
                break;
            case "shanBiAttr":
                typeName = StringUtil.GetText("闪避");
                r = playerInfo.DodgeRate;
                break;
            case "ShanBiZhuanJing":
                typeName = StringUtil.GetText("闪避专精");
                r = playerInfo.Dodge;
                break;
            case "BaoJiKangXing":
                typeName = StringUtil.GetText("暴击抗性");
                r = playerInfo.CritCalBreak;
                break;
            case "BaoJiZhuanJing":
                typeName = StringUtil.GetText("暴击专精");
                r = playerInfo.Crit;
                break;
            case "BaoJiShangHai":
                typeName = StringUtil.GetText("暴击伤害");
                r = playerInfo.CritCalMultiple;
                break;
            case "BaoJiJianShang":
                typeName = StringUtil.GetText("暴击减伤");
                r = playerInfo.CritCalBreakMultiple;
                break;
            case "exp":
                break;
            case "AddDouqi":
                typeName = StringUtil.GetText("斗气");
                break;
            // AddBlood has no label and r stays 0. A heal of "350" therefore becomes "+350" under
            // the general gain tag, and "0" becomes an empty string.
            case "AddBlood":
                typeName = string.Empty;
                break;
            default:
                break;
        }

        // float.Parse throws on text that is not a number, so every type that reaches this line
        // needs a plain numeric string. A zero difference returns an empty string, which
        // AddAttrToList uses to skip unchanged stats.
        float fR = float.Parse(numInt)-r;
        if (fR > 0) {
            if (type == "AddDouqi") {
                return string.Format("[b0f5ff]{0}+{1}", typeName, fR);
            } else if (type == "exp") {
                return string.Format("[6cd950]{0}+{1}", typeName, fR);
            } else {
                return string.Format("[7af871]{0}+{1}", typeName, fR);
            }
        } else if(fR < 0){
            return string.Format("[ff2929]{0}{1}", typeName, fR);
        } else {
            return string.Empty;
        }

    }

    #endregion

    private void LastProc(GameObject go)
    {
        // Called from the delayed callback in AddNewMessagees. The label goes back under
        // m_sCacheName so that GetNewObject can hand it out again.
        GOPool.ResetFlytip(go);
        GOPool.Instance.RecycleItem(m_sCacheName, go, false);
    }

    private Vector3 GetPosInScreen(Transform trans)
    {
        Camera cmr = MessageManager.GetInst().GetMainCamera();
        // Falls back to the screen centre when no main camera is available. WorldToScreenPoint
        // returns pixels with y measured from the bottom, which AddNewMessagees flips against
        // Screen.height.
        Vector3 screePos = new Vector3(Screen.width / 2, Screen.height / 2,0);

        if (cmr != null)
        {
            screePos = cmr.WorldToScreenPoint(trans.position);
        }

        return screePos;
    }
}
