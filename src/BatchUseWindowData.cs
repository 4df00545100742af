/*
 * Window subclass holding references for an item's name, icon, grade, level and counts, plus plus,
 * minus, max and use buttons.
 */
using UnityEngine;

public class BatchUseWindowData : Window
{
	public GameObject closeButton;
	public UILabel	  itemNameLabel;
	public UISprite	  itemIcon;
	public UISprite	  itemGrade;
	public UILabel	  itemLevelLabel;
	public UILabel	  itemTotalCount;
	public UILabel	  needCostItemCount;
	public GameObject plusButton;
	public GameObject minusButton;
	public GameObject MaxButton;
	public GameObject useButton;
}
