/*
 * Bundles an ItemInfo, its Table_ItemContent and an int equipment position into one public-field
 * holder object.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

public class EquipItemParameter
{
	public ItemInfo equip;
	public Table_ItemContent equipContent;
	public int equipPos;

	/// <summary>
	/// Stores each argument as given, with no null or range checks.
	/// </summary>
	public EquipItemParameter ( ItemInfo equip, Table_ItemContent equipContent, int equipPos )
	{
		this.equip = equip;
		this.equipContent = equipContent;
		this.equipPos = equipPos;
	}
}
