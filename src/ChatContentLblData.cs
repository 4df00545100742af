/*
 * Holds two StringBuilders, created with the component so they start empty rather than null, and
 * four int fields.
 */
using System.Text;
using UnityEngine;

public class ChatContentLblData : MonoBehaviour 
{
	public StringBuilder itemIndexId = new StringBuilder();
	public StringBuilder cacheItemName = new StringBuilder();
	public int itemModeId =0;
	public int playerIndexId;
	public int jiaZuId;
	public int type;
}
