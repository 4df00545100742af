/*
 * One list row. setDate fills the name, the map and a level label such as LV 30, keeps the id, and
 * turns the name gray when isLine is false.
 */
using UnityEngine;
public class GoodFreindTableItem : MonoBehaviour
{
	public UILabel nameLabel;
	public UILabel lvLabel;
	public UILabel mapNameLabel;
	public int id;
	public void setDate(int id, int lv, string name, string mapName, bool isLine)
	{
		this.nameLabel.text = name;
		this.lvLabel.text = string.Format("LV {0}", lv);
		this.mapNameLabel.text = mapName;
		this.id = id;
		this.nameLabel.color = ((!isLine) ? Color.gray : Color.white);
	}
}
