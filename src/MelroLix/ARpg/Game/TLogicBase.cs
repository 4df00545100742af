/*
 * Builds a tree of logic objects. Each node holds child logics and forwards tick, pre-render,
 * post-physics and pause calls down to them in list order. Children join the tree only through
 * VInitSubLogic, which sets their network, initializes them and records them, and VRelease tears
 * the whole subtree down.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
		public class TLogicBase : TBaseClass
		{
				public LogicSceneEnum EnumType;
		
				protected List<TLogicBase> m_ltSubLogics;

				protected bool m_bIsStopEvent = false;

				public TLogicBase ()
				{
						m_ltSubLogics = new List<TLogicBase> ();
				}

				/// <summary>
				/// Children are released depth-first before the list is emptied, so each one gets
				/// exactly one release call from this parent.
				/// </summary>
				public override void VRelease ()
				{
						foreach (TLogicBase logic in m_ltSubLogics) {
								logic.VRelease ();
						}
						m_ltSubLogics.Clear ();
				}

				/// <summary>
				/// Command registration runs before listener registration.
				/// </summary>
				public override void VInit ()
				{
						base.VInit ();
						VRegisterCommand ();
						VAddListenerToICommandManagerPtr ();
				}

				public override void VTick (float deltaTime)
				{
						// The stop flag only halts this tick and its children's ticks; pre-render,
						// post-physics and pause calls still propagate.
						if (m_bIsStopEvent)
								return;
						for (int i = 0; i < m_ltSubLogics.Count; i++) {
								m_ltSubLogics [i].VTick (deltaTime);
						}
				}

				public override void VPreRenderTick (float dDeltaTime)
				{ 
						for (int i = 0; i < m_ltSubLogics.Count; i++) {
								m_ltSubLogics [i].VPreRenderTick (dDeltaTime);
						}
				}

				public override void VPostPhysSyncTick (float dDeltaTime)
				{
						for (int i = 0; i < m_ltSubLogics.Count; i++) {
								m_ltSubLogics [i].VPostPhysSyncTick (dDeltaTime);
						}
				}

				public virtual void VOnApplicationPause ()
				{
						for (int i = 0; i < m_ltSubLogics.Count; i++) {
								m_ltSubLogics [i].VOnApplicationPause ();
						}
				}

				public virtual void VStopAllSpriteEvent (bool isStop)
				{

				}

				public virtual void VChangeCameraActive (bool bActive)
				{

				}

				public virtual void VOnLevelLoaded ()
				{  
				}

				/// <summary>
				/// The child is added after the base method has initialized it.
				/// </summary>
				protected override void VInitSubLogic (TBaseClass iLogic)
				{
						base.VInitSubLogic (iLogic);
						TLogicBase logicPtr = (TLogicBase)iLogic;
						if (logicPtr != null) {
								m_ltSubLogics.Add (logicPtr);
						}
				}

				public virtual bool VHandleInput (IEngineCommandDataPtr iInputCommand)
				{
						return false;
				}
		}
}
