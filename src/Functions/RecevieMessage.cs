/*
 * Holds one received message's command id and its body bytes.
 */
using UnityEngine;
using MelroLix.ARpg.Net;

namespace Functions
{
	/// <summary>
	/// 接收到的消息结构
	/// </summary>
	public class RecevieMessage
	{
		public int id;
		public byte[] content;
	}

}
