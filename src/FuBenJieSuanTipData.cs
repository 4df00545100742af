/*
 * Three labels for a result tip: time, total output and score.
 */
using UnityEngine;
public class FuBenJieSuanTipData : MonoBehaviour
{
	public UILabel passLevelTimeLbl;
	public UILabel allOutPutLbl;
	public UILabel scoreLbl;
}
