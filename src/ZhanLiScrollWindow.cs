/*
 * Animates a change in combat power. StartScrollZhanLi reads the signed delta, shows an up or down
 * arrow, and counts from 0 up to the absolute value with a repeating Invoke on the data component
 * every 0.05 s. Each step renders the digits as texture tokens and repositions the arrow; passing
 * the total shows the effect and closes the window 1.5 s later through Tick. Starting again
 * cancels the pending invoke and close callback, so a new delta replaces a running one.
 */
using UnityEngine;
using ZLib;
using System.Text;
using System;

public class ZhanLiScrollWindow : UIWindow
{
    const int addtimePerSec = 20;

    public ZhanLiScrollWindowData data;

    Action act;
    int totalZhanLi;
    int currZhanLi;
    int numAddPerTime;
    int currZhanLiLen;

    public override void Init(Window dat)
    {
        data = (ZhanLiScrollWindowData)dat;
        base.Init(data);
    }

    public void StartScrollZhanLi(object num)
    {
        int add = (int)num;
        // A delta of 0 also shows the down arrow.
        if (add > 0)
        {
            data.upArrow.SetActive(true);
            data.dowArrow.SetActive(false);
        }
        else
        {
            data.dowArrow.SetActive(true);
            data.upArrow.SetActive(false);
        }
        int apendNum = Mathf.Abs((int)num);

        if (data.IsInvoking("OnDelSetCurrZhanLi"))
        {
            data.CancelInvoke("OnDelSetCurrZhanLi");
        }

        if (data.zhanLiEffParObj.activeSelf)
        {
            data.zhanLiEffParObj.SetActive(false);
        }

        if (null != act)
        {
            Tick.RemoveCallback(act);
        }

        totalZhanLi = apendNum;
        currZhanLi = 0;
        numAddPerTime = 0;
        // Example: a delta of 300 steps by 10, 100 steps by 5, and 7 rounds to 0, which is raised
        // to a step of 1.
        if (apendNum > 150)
        {
            numAddPerTime = apendNum / 30;
        }
        else if (apendNum > 50)
        {
            numAddPerTime = (int)(apendNum / (float)20);
        }
        else
        {
            numAddPerTime = (int)(apendNum / (float)10);
        }

        if (numAddPerTime < 1)
        {
            numAddPerTime = 1;
        }

        float count = 0.05f;
        data.InvokeRepeating("OnDelSetCurrZhanLi", 0.1f, count);
    }

    public void SetCurrZhanLi()
    {
        currZhanLi += numAddPerTime;

        // Reaching the total exactly still shows it and runs one more tick; only passing it clamps
        // the value and finishes.
        if (currZhanLi > totalZhanLi)//结束
        {
            currZhanLi = totalZhanLi;
            ShowZhanLi(currZhanLi.ToString());
            SetArrowPos();
            data.CancelInvoke("OnDelSetCurrZhanLi");

            data.zhanLiEffParObj.SetActive(true);

            act = delegate()
            {
                ZhanLiScrollWindowManager.GetInst().Close();
            };
            Tick.AddDelayCallback(1.5f, act);
        }
        else
        {
            ShowZhanLi(currZhanLi.ToString());
            SetArrowPos();
        }
    }

    void SetArrowPos()
    {
        string str = currZhanLi.ToString();
        int tlen = str.Length;
        if (currZhanLiLen != tlen)
        {
            currZhanLiLen = tlen;

            // Example: "1234" places the arrow at x = 17 × 3 + 5 = 56. currZhanLiLen is not reset
            // between runs, so the arrow moves only when the digit count changes.
            float xpos = (float)(17 * (tlen - 1) + 5);
            Vector3 pos = data.arrowParObj.localPosition;
            data.arrowParObj.localPosition = new Vector3(xpos, pos.y, pos.z);
        }
    }

    void ShowZhanLi(string zhanliText)
    {
        // Example: "35" becomes {texture:n-战力数字-3}{texture:n-战力数字-5}.
        if (zhanliText.Length > 0)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < zhanliText.Length; i++)
            {
                sb.Append("{texture:n-战力数字-");
                sb.Append(zhanliText[i]);
                sb.Append("}");
            }
            data.zhanLiUIMix.text = sb.ToString();
        }
    }
}
