/*
 * Base for game logic objects, offering empty virtual hooks for init, release, ticks, message
 * handling and command registration that subclasses override. WorldPtr is static, so one value is
 * shared by every instance. Outgoing messages go through the network stored by SetNet, and
 * VInitSubLogic hands that network to a child before calling its VInit.
 */
using UnityEngine;
using MelroLix.ARpg.Net;


namespace MelroLix.ARpg.Game
{
		public class TBaseClass
		{
				public static InterfaceWorld WorldPtr {
						get;
						set;
				}

				public virtual void VInit ()
				{
				}

				public virtual void VOnChangeAccountInfo ()
				{
				}

				public virtual void VRelease ()
				{
				}

				public virtual bool VHandleMessage (CommandSys iMsg)
				{
						return false;
				}

				public virtual void VTick (float deltaTime)
				{
				}

				public virtual void VPreRenderTick (float dDeltaTime)
				{
				}

				public virtual void VPostPhysSyncTick (float dDeltaTime)
				{
				}

				/// <summary>
				/// Returns the CTcpSocket instance and does not read m_iNet, so it can differ from
				/// what SetNet stored.
				/// </summary>
				public InterfaceNet Net {
						get {
								return CTcpSocket.GetInst ();
						}
				}

				protected InterfaceNet m_iNet;

				public void SetNet (InterfaceNet iNet)
				{
						m_iNet = iNet;
				}

				/// <summary>
				/// SetNet runs before VInit, so the child already has the network while it
				/// initializes.
				/// </summary>
				protected virtual void VInitSubLogic (TBaseClass iLogic)
				{				
						iLogic.SetNet (m_iNet);
						iLogic.VInit ();
				}

				public bool SendMessage (RequestCommand message)
				{
						// Without a network from SetNet the message is not sent and false is
						// returned.
						if (m_iNet == null) {
								return false;
						}
						return m_iNet.VSendMessage (message);
				}

				//消息监听注册
				protected virtual void VRegisterCommand ()
				{
				}

				protected virtual void VRemoveCommandRegister ()
				{
				}

				protected virtual void VAddListenerToICommandManagerPtr ()
				{
				}

				protected virtual void VRemoveListenerToICommandManagerPtr ()
				{
				}

		}
}
