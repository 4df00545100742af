/*
 * Inspector references for one entry: a closed panel, an open panel with current and up values, a
 * red tip, star objects and a select panel. id and isShowAddValue are plain ints set on each
 * instance.
 */
using UnityEngine;
public class HongYanShuXingMod : MonoBehaviour
{
	public GameObject closePanel;
	public UILabel closeTj;
	public UILabel closeName;
	public GameObject openPanel;
	public UISprite openShuXingIco;
	public UILabel openNowValue;
	public UILabel openShuXingName;
	public GameObject openUp;
	public UILabel openUpValue;
	public GameObject redTip;
	public int isShowAddValue;
	public int id;
	public UILabel lv;
	public UISprite BIco;
	public GameObject[] star;
	public UILabel xinWuNum;
	public GameObject selectPanel;
}
