/*
 * Fills one row of an attack ranking list. SetData first picks an NGUI colour tag from the rank
 * and whether the row is the viewer's own, then writes the rank, name, total attack, reward count
 * and percentage reward, each prefixed with that tag. Ranks 1 to 3 show as one of three sign
 * objects, and higher ranks show as a number. SetActivate and ActivateSlef toggle and read the
 * row's container.
 */
using UnityEngine;

public class BossOverAttackRankingData : MonoBehaviour
{
	public GameObject container = null;
	public GameObject firstSign = null;
	public GameObject secondSign = null;
	public GameObject thirdSign = null;
	public UILabel rankingLabel = null;
	public UILabel playerNameLabel = null;
	public UILabel totalAttackResultLabel = null;
	public UILabel rewardCountLabel = null;
    public UILabel positionScaleRewardLabel = null;
    /// <summary>
    /// Written by setTextColorBy and read by every text setter, so it holds the previous row's
    /// colour until SetData recomputes it.
    /// </summary>
    private string textColor = string.Empty;
	
	public void SetData(int ranking, string playerName, string totalAttackResult, int rewardCount, float positionScaleReward, bool isPlayerSelf = false)
	{
		// Must run first, because each setter below prefixes its text with textColor.
		setTextColorBy(ranking, isPlayerSelf);
		SetRanking(ranking);
		SetPlayerName(playerName);
		SetTotalAttackResult(totalAttackResult);
		SetRewardCount(rewardCount);
        SetPositionScaleReward(positionScaleReward);
	}

    private void SetPositionScaleReward(float positionScaleReward)
    {
        if (positionScaleRewardLabel == null) {
            return;
        }
        // Example: 0.5 becomes the colour tag followed by 50%. An unassigned label simply leaves
        // this column out.
        positionScaleRewardLabel.text = string.Format("{0}{1}%", textColor, positionScaleReward * 100 );
    }

	private void SetRewardCount(int rewardCount)
	{
		if (rewardCountLabel == null) {
			return;
		}
		rewardCountLabel.text = string.Format("{0}{1}", textColor, rewardCount);
	}

	/// <summary>
	/// Rank 1 overrides the own-row colour. A viewer ranked 1 gets the rank-1 tag, a viewer ranked
	/// 5 gets the own-row tag, and all other rows get the default.
	/// </summary>
	private void setTextColorBy(int ranking, bool isPlayerSelf)
	{
		textColor = "[3cadd2]";

		if (isPlayerSelf)
		{
			textColor = "[b0f5ff]";
		}

		if (ranking == 1)
		{
			textColor = "[ffdc73]";
		}
	}

    public void SetActivate(bool value)
    {
        container.SetActive(value);   
    }

    public bool ActivateSlef()
    {
        // activeSelf reads only the container's own flag, so it can be true while a parent object
        // is hidden.
        return container.activeSelf;   
    }

	private void SetRanking(int ranking)
	{
        // Only firstSign is checked; when it is unassigned, the whole rank display is left
        // untouched.
        if (firstSign == null) {
            return;
        }
		firstSign.SetActive(false);
		secondSign.SetActive(false);
		thirdSign.SetActive(false);

		rankingLabel.gameObject.SetActive(false);
		// Example: rank 7 shows the number label with the text 7, and all three signs stay hidden.
		if (ranking > 3)
		{
			rankingLabel.gameObject.SetActive(true);
			rankingLabel.text = ranking.ToString();
			return;
		}
		
		switch (ranking)
		{
			case 1:
				firstSign.SetActive(true);
				break;
			case 2:
				secondSign.SetActive(true);
				break;
			case 3:
				thirdSign.SetActive(true);
				break;
			// Reached only for rank 0 or below, since ranks above 3 return earlier. It logs an
			// error containing the rank and leaves every sign and the number hidden.
			default:
			    Debug.LogError("家族boss攻击排名名次" + ranking + "无效");
				break;
		}
	}
	
	private void SetPlayerName(string playerName)
	{
		playerNameLabel.text = string.Format("{0}{1}", textColor, playerName);
	}

	private void SetTotalAttackResult(string totalAttackResult)
	{
		totalAttackResultLabel.text = string.Format("{0}{1}", textColor, totalAttackResult);
	}
}
