/*
 * Holds one confirm-dialog request so ConfirmWindowManager can show it at once or queue it, and
 * builds the countdown label from its content, where a '&' marks the spot for the seconds.
 */
using System;
using MelroLix.ARpg.GameInfo;
using UnityEngine;

public class ConfirmWindowInfo {

    public string title;
    public string content;
    public ConfirmWindowManager.BoolDelegate callBack;
    public ConfirmWindowManager.AutoBuyDelegate autocallBack;
    public ItemInfo items;
    public object data;
    public bool isCountDown;
    public bool timeOut;
    public int countDown;
    public bool autoBuy;

    //倒计时相关
    private string[] atrr;

    public ConfirmWindowInfo() { }
    
    public ConfirmWindowInfo(string title, string content, bool isCountDown, int countDown, 
        bool timeOut, ConfirmWindowManager.BoolDelegate callBack, ItemInfo items, object data, bool autoBuy, ConfirmWindowManager.AutoBuyDelegate autocallBack)
    {
        this.title = title;
        this.content = content;
        this.callBack = callBack;
        this.items = items;
        this.data = data;
        this.isCountDown = isCountDown;
        this.timeOut = timeOut;
        this.countDown = countDown;

        // Content is split once here; for a countdown string, the two parts hold the text before
        // and after the '&'.
        this.atrr = content.Split('&');
        if (atrr.Length == 2 && countDown>0)
        {
            isCountDown = true;
        }
        else
        {
            isCountDown = false;
        }
        this.autoBuy = autoBuy;
        this.autocallBack = autocallBack;
    }

    /// <summary>
    /// //显示当前的倒计时
    /// </summary>
    /// <param name="count"></param>
    public string GetCurrCountDownStr(int count)
    {
        // Negative counts show as 0. Example: content "Closing in &s" with count 5 gives "Closing
        // in [ff3333]5[-]s", the number wrapped in an NGUI colour tag; content without '&' gets
        // the number appended after the whole text.
        if (count < 0) {
            count = 0;
        }
        atrr[0].Replace("&",string.Empty);
        if (atrr.Length < 2)
        {
            return string.Format("{0}{1}{2}[-]", atrr[0], "[ff3333]", count);
        }
        else {
            return string.Format("{0}{1}{2}[-]{3}", atrr[0], "[ff3333]", count, atrr[1]);
        }
    }
}
