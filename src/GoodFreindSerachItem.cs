/*
 * One search result row. setDate fills the name, the job and a level label such as LV 12, and
 * keeps the id on the component.
 */
using UnityEngine;
public class GoodFreindSerachItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel lvLabel;
	public UILabel jobLabel;
	public int id;
	public UISprite rightSelectedStatus;
	public void setDate(int id, int lv, string name, string job)
	{
		this.nameLabel.text = name;
		this.lvLabel.text = string.Format("LV {0}", lv);
		this.jobLabel.text = job;
		this.id = id;
	}
}
