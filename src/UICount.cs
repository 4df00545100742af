using UnityEngine;

/// <summary>
/// A countdown: descriptionLabel says what is counted, uimix shows the seconds left. It hides
/// itself when the count reaches 0.
/// </summary>
public class UICount : MonoBehaviour
{
    public UILabel descriptionLabel;
    public UIMix uimix;
    private float remainTime;
    private int shownNum = -1;

    /// <summary>
    /// Counts down from count seconds.
    /// </summary>
    public void startCountLabelNum(int count)
    {
        remainTime = count;
        shownNum = -1;
        gameObject.SetActive(true);
        ShowNum();
    }

    private void Update()
    {
        if (remainTime <= 0f)
        {
            return;
        }
        remainTime -= Time.deltaTime;
        if (remainTime <= 0f)
        {
            remainTime = 0f;
            gameObject.SetActive(false);
            return;
        }
        ShowNum();
    }

    private void ShowNum()
    {
        int num = Mathf.CeilToInt(remainTime);
        if (num != shownNum && uimix != null)
        {
            shownNum = num;
            uimix.SetZhanLi(num.ToString());
        }
    }
}
