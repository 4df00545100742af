/*
 * Shows two kinds of short-lived text. One is a single fly label that pops in and hides itself
 * after 2.2 seconds. The other is a stack of at most four message rows, each of which fades and is
 * then destroyed. Init registers both methods with ScrollMessageWindowManager, which is how other
 * code reaches them.
 */
using UnityEngine;
using MelroLix.ARpg.Game;
using System.Collections.Generic;
using ZLib;


public class ScrollMessageWindow : UIWindow
{
    private ScrollMessageWindowData scrollMessageData;
    private int rowInterval;    //行间距
    private int countNum;    //区分每一条消息
    private int flyMsgSeq;
    /// <summary>
    /// Message rows currently shown, oldest first. Index 0 is the first row removed when room is
    /// needed.
    /// </summary>
    readonly List<GameObject> tempObjs = new List<GameObject>();

    public override void Init(Window data)
    {
        base.Init();
        scrollMessageData = (ScrollMessageWindowData)data;
        scrollMessageData.messageTable.DestroyChildren();
        ScrollMessageWindowManager.GetInstance().addOrUpdateMsg = AddOrUpdateMsg;
        ScrollMessageWindowManager.GetInstance().addOrUpdateMsgCellFly = AddOrUpdateMsgCellFly;
        // The row spacing equals the height of the row template's widget bounds.
        rowInterval = (int)NGUIMath.CalculateRelativeWidgetBounds(scrollMessageData.messageTable.itemTemplate.transform).size.y;
    }

    private void AddOrUpdateMsgCellFly(string msg, string color)
    {
        scrollMessageData.flyMsgLabel.gameObject.SetActive(true);
        scrollMessageData.flyMsgLabel.text = color + msg;
        scrollMessageData.flyMsgLabel.transform.localScale = new Vector3(1.5f, 0.2f, 1);
        TweenScale.Begin(scrollMessageData.flyMsgLabel.gameObject, 0.2f, Vector3.one);
        // Only the newest call's timer hides the label. For example, calls at 0 s and 1 s get seq
        // 1 and 2; the first timer fires at 2.2 s, sees flyMsgSeq is 2 and does nothing, and the
        // second hides the label at 3.2 s.
        var seq = ++flyMsgSeq;
        Tick.AddDelayCallback(() =>
        {
            if (seq != flyMsgSeq) return;
            scrollMessageData.flyMsgLabel.gameObject.SetActive(false);
        }, 2.2f); 
    }

    private void AddOrUpdateMsg(string msg, string color)
    {
        var count = tempObjs.Count;    //最多左侧同时存在4条
        if (count >= 1)
        {
            // Trims the list to three rows before adding the new one. With five rows, for example,
            // i runs 4 and 5, so the two oldest are destroyed.
            for (int i = 4; i <= count; i++)
            {
                var firstObj = tempObjs[0];
                tempObjs.Remove(tempObjs[0]);
                UnityEngine.Object.Destroy(firstObj);
            }

            // Slides the whole table up by one row interval for each remaining row.
            TweenPosition.Begin(scrollMessageData.messageTable.transform.parent.gameObject, 0.1f,
                new Vector3(-150f, tempObjs.Count * rowInterval, 0)); //向上移动        
            countNum++;
        }
        else    //首次信息提示  要比多条高一点
        {
            countNum = 0;
            scrollMessageData.messageTable.transform.parent.transform.localPosition = new Vector3(-150f, 0, 0);
        }

        var go = UnityEngine.Object.Instantiate(scrollMessageData.messageTable.itemTemplate) as GameObject;
        if (go == null) return;
        tempObjs.Add(go);
        go.transform.parent = scrollMessageData.messageTable.transform;
        go.SetActive(true);
        go.name = countNum.ToString();

        for (int i = 0; i < tempObjs.Count; i++)
        {
            // Rows are restacked downward from the top. With a rowInterval of 30, row 0 sits at y
            // = -10 and row 1 at y = -40.
            tempObjs[i].transform.localPosition = new Vector3(156f, -((i + 1) * rowInterval - 20), 0);
        }

        var goLable = go.GetComponentInChildren<UILabel>();
        if (color != null && msg != null && goLable != null)
        {
            goLable.text = color + msg;
        }
        else
        {
            go.SetActive(false);
        }

        var sprite = go.GetComponentInChildren<UISprite>();
        if (sprite != null)
        {
            sprite.width = (int) (NGUIMath.CalculateRelativeWidgetBounds(goLable.transform).size.x + 20);
        }

        go.transform.localScale = new Vector3(1.5f, 0.2f, 1);
        TweenScale.Begin(go, 0.2f, Vector3.one);

        System.Action action = () =>
        {
            if (goLable == null)
            {
                if (go != null)
                {
                    tempObjs.Remove(go);
                    UnityEngine.Object.Destroy(go);
                }
                return;
            }
            // Each tick lowers alpha by 0.02, and the row is destroyed once alpha reaches 0.5.
            // Starting from an alpha of 1, that takes about 25 ticks of 0.1 s, roughly 2.5 s.
            goLable.alpha -= 0.02f;
            if (goLable.alpha <= 0.5)
            {
                tempObjs.Remove(go);
                UnityEngine.Object.Destroy(go);
            }
        };
        Tick.AddCallback(action, .1f, 26);    //小提示存在 2～3.3秒
    }
}
