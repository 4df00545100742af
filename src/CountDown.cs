/*
 * Displays a countdown on the UILabel of the same GameObject. StartRun stores the prefix, total
 * time, format and callback, and each Update recomputes the remaining time and writes it after the
 * prefix; on expiry it fires the callback once and writes a zeroed clock.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

public class CountDown : MonoBehaviour
{

    public delegate void OnBackTimeOut();
    public OnBackTimeOut timeOutEvent;

    private long ms;
    private bool isRun;
    /// <summary>
    /// Game system time taken at StartRun; elapsed time is measured from it, so calling StartRun
    /// again restarts the count.
    /// </summary>
    private long startTimeFlag;
    private UILabel label;
    private string prefixName = string.Empty;
    private int formatStrType = 1;

    /// <summary>
    /// 开始运行
    /// </summary>
    /// <param name="preName">倒计时前缀</param>
    /// <param name="milliseconds">倒计时总时间，以毫秒为单位</param>
    /// <param name="formatType">格式化字符串类型 1 时：分：秒，2 分：秒</param>
    /// <param name="timeOverBack">倒计时为0时的回调</param>
    public void StartRun(string preName, long milliseconds, int formatType = 1, OnBackTimeOut timeOverBack = null)
    {
        prefixName = preName;
        ms = milliseconds;
        startTimeFlag = TTools.GetGameSystemTime();
        isRun = true;
        label = gameObject.GetComponent<UILabel>();
        formatStrType = formatType;
        timeOutEvent = timeOverBack;
    }
    
	// Update is called once per frame
	void Update () {
        if (isRun)
        {
            // Remaining ms is the total minus elapsed: 10000 ms total with 3500 elapsed gives
            // 6500.
            long time = ms - (TTools.GetGameSystemTime() - startTimeFlag);
            if (time < 0)
            {
                if (null != timeOutEvent)
                    timeOutEvent();

                isRun = false;

                // Type 2 writes zeroed minutes:seconds; 1 and any other value write zeroed
                // hours:minutes:seconds.
                switch (formatStrType)
                {
                    case 1:
                        label.text = prefixName + "[00:00:00]";
                        break;
                    case 2:
                        label.text = prefixName + "[00:00]";
                        break;
                    default:
                        label.text = prefixName + "[00:00:00]";
                        break;
                }
            }
            else
            {
                // Long division truncates before the float cast, so 6500 ms shows as 6 seconds.
                int loseSecond = Mathf.RoundToInt((float)(time / 1000));
                label.text = string.Format("{0}{1}", prefixName, TTools.GetHMS(loseSecond, formatStrType));
            }
        }
	}
}
