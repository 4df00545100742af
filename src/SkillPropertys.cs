using UnityEngine;

/// <summary>
/// A skill button of the main window and its cooldown: the mask fills with the part of the
/// cooldown left and the label counts the seconds down.
/// </summary>
public class SkillPropertys : MonoBehaviour
{
    public int skillId;
    public UISprite cdSpt;
    public UILabel cdLbl;

    private float cdTotalTime;
    private float cdEndTime;

    public bool IsCDIng()
    {
        return Time.time < cdEndTime;
    }

    /// <summary>
    /// Seconds of cooldown left, 0 when there is none.
    /// </summary>
    public float GetCurrSurplusTime()
    {
        return IsCDIng() ? cdEndTime - Time.time : 0f;
    }

    /// <summary>
    /// Starts a cooldown of cdTime milliseconds; the public cooldown shows no seconds.
    /// </summary>
    public void ResetCDTime(int cdTime, bool isPublicCD)
    {
        cdTotalTime = cdTime / 1000f;
        cdEndTime = Time.time + cdTotalTime;
        cdSpt.gameObject.SetActive(true);
        cdLbl.gameObject.SetActive(!isPublicCD);
    }

    void Update()
    {
        if (cdTotalTime <= 0f)
        {
            return;
        }
        float left = GetCurrSurplusTime();
        if (left <= 0f)
        {
            cdTotalTime = 0f;
            cdSpt.gameObject.SetActive(false);
            cdLbl.gameObject.SetActive(false);
            return;
        }
        cdSpt.fillAmount = left / cdTotalTime;
        cdLbl.text = Mathf.CeilToInt(left).ToString();
    }
}
