/*
 * Draws chat bubbles above characters. Each speaking pawn gets a copy of the hidden "model" child,
 * named Say_ plus its IndexID, which is registered as a SayDep in ChatUpWindowManager.SCList.
 * SaySomthing fills in the bubble's text, background sprite and timer and sizes it to the label;
 * VTick then moves each bubble to its pawn's HUD point on screen every frame. A bubble stays
 * visible only while its pawn is alive, its timer has not finished and the DiKuang window is
 * closed.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

public class ChatUpWindow : UIWindow
{
    private ChatUpWindowData ChatUpData;
    private GameObject itemPrefab;
    private Camera ca;
    private SayDep dep;

    private Vector3 screenpos = Vector3.zero;

    public override void Init(Window data)
    {
        base.Init();
        itemPrefab = null;
        ChatUpData = (ChatUpWindowData)data;
        // The template stays hidden; only its copies are ever shown.
        SeekChildObj("model").SetActive(false);
    }

    public void Add(Pawn p)
    {
        // With no HUD transform there is nothing for VTick to follow, so no bubble is created.
        if (p == null || p.ActorModule == null || p.Data == null ||
            p.ActorModule.goRoot == null || p.ActorModule.goRoot.hudTrm == null)
        {
            return;
        }

        string name = "Say_" + p.Data.IndexID;
        GameObject control = null;

        itemPrefab = SeekChildObj("model");
        if (itemPrefab != null)
        {
            control = Instantiate(itemPrefab) as GameObject;
            control.SetActive(true);
            control.name = name;
            Transform TT = ChatUpData.transform.FindChild("Anchor/Offset");
            control.transform.parent = TT;
            // Setting the parent keeps world placement, so the template's local position, rotation
            // and scale are copied back.
            control.transform.localPosition = itemPrefab.transform.localPosition;
            control.transform.localRotation = itemPrefab.transform.localRotation;
            control.transform.localScale = itemPrefab.transform.localScale;

            SayDep build = new SayDep();
            build.p = p;
            build.sc.control = control;
            MelroLix.ARpg.Game.ChatUpWindowManager.GetInst().SCList.Add(build);
        }
    }

    public GameObject SeekChildObj(string sayName)
    {
        // Looks only directly under Anchor/Offset, where the template and all bubbles live.
        Transform t = ChatUpData.transform.FindChild("Anchor/Offset/" + sayName);
        return t == null ? null : t.gameObject;
    }


    public void SaySomthing(Pawn p, int saytype, string val, int time, Color color)
    {
        if (p == null)
        {
            return;
        }

        string name = string.Format("Say_{0}", p.Data.IndexID);
        GameObject control = null;

        control = SeekChildObj(name);

        if (control == null)
        {
            Add(p);
        }
        // Add can return early for pawns without a HUD transform, so the lookup is repeated and a
        // null result skips the rest.
        control = SeekChildObj(name);
        if (control != null)
        {
            string bgName = string.Empty;
            // Types 1 to 4 select a bubble background sprite; any other value sets a text that is
            // none of those four sprite names.
            switch (saytype)
            {
                case 1:
                    bgName = "paopao-6";
                    break;
                case 2:
                    bgName = "paopao-4";
                    break;
                case 3:
                    bgName = "paopao-3";
                    break;
                case 4:
                    bgName = "paopao-2";
                    break;
                default:
                    bgName = "未知的说话内容";
                    break;
            }
            if (!MelroLix.ARpg.Game.ChatUpWindowManager.GetInst().IsOpen)
            {
                ChatUpWindowManager.GetInst().Open();
            }
            UIMix Muilabel = control.transform.FindChild("Background/Label").GetComponent<UIMix>();
            UISprite bg = control.transform.FindChild("Background").GetComponent<UISprite>();
            if (Muilabel != null)
            {
                Muilabel.text = val;
                Muilabel.color = color;
            }

            if (bg != null)
            {
                bg.spriteName = bgName;
            }

            // Restarts the timer of the first entry for this pawn with the given time; VTick shows
            // the bubble until that timer reports OK.
            for (int i = 0; i < MelroLix.ARpg.Game.ChatUpWindowManager.GetInst().SCList.Count; i++)
            {
                MelroLix.ARpg.Game.SayDep dep = MelroLix.ARpg.Game.ChatUpWindowManager.GetInst().SCList[i];
                if (dep != null && dep.sc != null)
                {
                    if (dep.p == p)
                    {
                        dep.sc.timer.Start(time);
                        break;
                    }
                }
            }

            UpdateScaleAndPosition(control); //更新相同对象的状态
        }
        else
        {
        }
    }

    /// <summary>
    /// Sizes the background to the label's lines and places the label and background; it does
    /// nothing until the player pawn and the health window data exist.
    /// </summary>
    private void UpdateScaleAndPosition(GameObject control)
    {
        if (ActorsManager.Instance.SelfPawn == null || HealthWindowManager.GetInst().GetWindowData() == null)
        {
            return;
        }

        UIMix labelMix = control.transform.FindChild("Background/Label").GetComponent<UIMix>();
        UISprite bgSprite = control.transform.FindChild("Background").GetComponent<UISprite>();
        if (labelMix == null)
        {
            return;
        }
        Vector2 mixWidth = new Vector2(); //使用vector2来储存宽高的值

        mixWidth.x = labelMix.transform.GetChild(0).GetComponent<UIWidget>().width;

        if (labelMix.transform.childCount > 1)
        {
            for (int i = 1; i < labelMix.transform.childCount; i++)
            {
                // Each child's width is taken when it exceeds the previous child's: widths 40, 80,
                // 60 give 80.
                if (labelMix.transform.GetChild(i).GetComponent<UIWidget>().width > labelMix.transform.GetChild(i - 1).GetComponent<UIWidget>().width)
                {
                    mixWidth.x = labelMix.transform.GetChild(i).GetComponent<UIWidget>().width;
                }
            }
        }
        UIWidget uiLable = labelMix.transform.FindChild("Child_0_0").GetComponent<UIWidget>();
        // Height is the first line's height times the number of line children, e.g. 3 lines of 22
        // give 66.
        mixWidth.y = uiLable.height * labelMix.transform.childCount; //计算最终的高度

        // Width is the widest line plus 20, but never under 56: a width of 30 gives 50, which is
        // under 51, so 56 is used; a width of 80 gives 100. Height is the line total plus 45.
        if (mixWidth.x + 20 < 51)
        {
            bgSprite.SetDimensions(56, Mathf.RoundToInt(mixWidth.y + 45));
        }
        else
        {
            bgSprite.SetDimensions(Mathf.RoundToInt(mixWidth.x + 20), Mathf.RoundToInt(mixWidth.y + 45));
        }
        // Strips the "Say_" prefix: "Say_1023" gives 1023, which is compared below with the
        // player's ActorId to pick the hero or player health entry name.
        int temp = int.Parse(control.name.Substring(4)); //获取目标id

        int heroId = ActorsManager.Instance.SelfPawn.ActorId;
        string finalName = string.Empty;
        if (heroId == temp)
        {
            finalName = "Health_" + temp + "_hero";
        }
        else
        {
            finalName = "Health_" + temp + "_player";
        }

        if (HealthWindowManager.GetInst().GetWindowData().transform.FindChild("Anchor/Offset/" + finalName) != null)
        {
            Transform tran = HealthWindowManager.GetInst().GetWindowData().transform.FindChild("Anchor/Offset/" + finalName);
            UITable table = tran.FindChild("Tabel").GetComponent<UITable>();
            int count = 0;
            for (int i = 0; i < table.mChildren.Count; i++)
            {
                if (table.mChildren[i].gameObject.activeSelf)
                {
                    count++;
                }
            }
        }
        // The label is shifted left by half the text width; the background is offset by a sixth of
        // it and raised by 25.
        labelMix.transform.localPosition = new Vector3(-mixWidth.x / 2, -2);
        bgSprite.transform.localPosition = new Vector3(mixWidth.x / 6, 25);

        // While the DiKuang window is open the bubble is hidden at once, the same rule VTick
        // applies.
        if (DiKuangWindowManager.GetInstance().IsOpen)
        {
            MelroLix.ARpg.Game.ChatUpWindowManager.GetInst().Activity(control, false);
        }
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);

        // The camera is fetched lazily, and the tick does nothing until one exists.
        if (ca == null)
        {
            ca = ChatUpWindowManager.GetInst().GetMainCamera();
        }
        if (ca == null)
        {
            return;
        }

        for (int i = 0; i < ChatUpWindowManager.GetInst().SCList.Count; i++)
        {
            dep = ChatUpWindowManager.GetInst().SCList[i];
            if (dep == null || dep.p == null || dep.p.ActorModule == null || dep.p.ActorModule.goRoot == null ||
                dep.p.ActorModule.goRoot.hudTrm == null || dep.sc == null)
            {
                continue;
            }
            // flag is true while the timer started in SaySomthing has not finished.
            bool flag = dep.sc.timer.IsOK() == false;
            bool isActive = false;
            isActive = CheckCanShowUI(dep.p) && flag && !MelroLix.ARpg.Game.DiKuangWindowManager.GetInstance().IsOpen;
            // Activity is called only when the wanted state differs from the current one.
            if (dep.sc.control != null && dep.sc.control.gameObject.activeSelf != isActive)
            {
                ChatUpWindowManager.GetInst().Activity(dep.sc.control, isActive);
            }
            if (isActive)
            {
                // Turns screen pixels into offsets from the centre, nudges them 20 left and 20 up,
                // then scales them to UI units; e.g. point (700,400) on a 1280x720 screen gives
                // (60,40), then (40,60).
                screenpos = ca.WorldToScreenPoint(dep.p.ActorModule.goRoot.hudTrm.position);
                screenpos.x -= Screen.width / 2;
                screenpos.y -= Screen.height / 2;
                screenpos.x -= 20f;
                screenpos.y += 20f;
                screenpos *= MelroLix.ARpg.Game.ChatUpWindowManager.GetInst().GetPixelSizeAdjustment();
                if (dep.sc.control != null)
                {
                    dep.sc.control.transform.localPosition = screenpos;
                }
            }
        }
    }

    private bool CheckCanShowUI(Pawn p)
    {
        if (p.IsDie)
        {
            return false;
        }

        return true;
    }

    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }
}

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One registered bubble: the pawn it belongs to and the control holding its object and timer.
    /// </summary>
    public class SayDep
    {
        public Pawn p;
        public SayControl sc = new SayControl();
    }
}

public class SayControl
{
    public GameObject control;
    public Pawn p;

    public SafeTimer timer = new SafeTimer(10, true);

    /// <summary>
    /// Reports whether the bubble's timer has finished.
    /// </summary>
    public bool CanTalk()
    {
        return timer.IsOK();
    }
}
