/*
 * Window holding the reward list table and the button that receives the rewards.
 */
using UnityEngine;
class GetRewardWindowData : Window
{
	public UITable rewardListTable;
	public GameObject receiveRewardBtn;
}
