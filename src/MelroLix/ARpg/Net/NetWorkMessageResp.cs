/*
 * Gives a lazily created shared instance, a cached socket handle and a static queue of CommandSys
 * items. Because the queue is static, every caller shares it.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Game;
using System.Net.Sockets;

namespace MelroLix.ARpg.Net{
	public class NetWorkMessageResp {
		private static NetWorkMessageResp inst = null;
		private static CTcpSocket instance_ = null;
		//公共结构
		public int readcount = 0;
		public byte isFirst = 0;		//是否重新登录，如果已经登录过是不需要读teamRpc列表
		public int sceneId;
		public int positionX;
		public int positionY;

		public int left=300;					//背景框左上角位置
		public int top=20;
		
		protected static Queue<CommandSys> m_queCmdlist = new Queue<CommandSys>(); // 可用的发包列表

		public static NetWorkMessageResp GetInst() {
			if (inst == null) {
				inst = new NetWorkMessageResp();
			}
			return inst;
		}
		
		/// <summary>
		/// Caches the first non-null result of CTcpSocket.GetInst; if that returns null, the next
		/// call asks again.
		/// </summary>
		public static CTcpSocket GetClientNet(){
			
			if (instance_ == null) {
				
				instance_ = CTcpSocket.GetInst();
			}
			return instance_;
		}
		
		
		public static void AddCommandSys(CommandSys iMsg){
			m_queCmdlist.Enqueue(iMsg);
		}

		public static int CmdlistCount(){
			return m_queCmdlist.Count;       
		}

		/// <summary>
		/// Dequeue and Peek throw InvalidOperationException on an empty queue, so check
		/// CmdlistCount first.
		/// </summary>
		public static CommandSys CmdlistDequeue(){
			return m_queCmdlist.Dequeue();
		}

		public static CommandSys Peek(){
			return m_queCmdlist.Peek();
		}
	}
}
