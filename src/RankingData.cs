/*
 * Row with two labels plus cached time, output and score values.
 */
using UnityEngine;
public class RankingData : MonoBehaviour
{
	public UILabel playerNameLbl;
	public UILabel score;
	public long cachedPassLevelTime;
	public int cachedAllOutPut;
	public int cachedScore;
}
