/*
 * Defines the shared lifecycle of pawn states. Each state tags itself with a Pawn_State_Type, is
 * bound to a pawn with SetInfo, then entered with VEnterState, ticked with VTick and stopped with
 * VStop. Subclasses use the protected pawn reference and the shared SafeTimer for timeouts. The
 * class is poolable through IResetable: ResetPoolItem clears the timer and unbinds the pawn and
 * the data, so a reused instance carries nothing from its previous owner.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

namespace MelroLix.ARpg.Game
{

    /** 状态基础类
     *@since 2015-03-04 15:42:25
     */
    public abstract class StateBase : IResetable
    {
        #region protecte value
        private Pawn_State_Type m_iStateType;

        protected Pawn m_iPawn;

        protected IEngineStateDataPtr m_iStateDataPtr;

        /// <summary>
        /// Subclasses use this as their timeout, starting it on entry and polling IsOK in VTick.
        /// </summary>
        protected SafeTimer safeTime = new SafeTimer();
        #endregion

        /** 状态类型
         * @since 2015-03-04 16:28:39
         */
        public Pawn_State_Type eStateType
        {
            get { return m_iStateType; }
            set { m_iStateType = value; }
        }
     
        /** 判断是否是当前的状态
         * @since 2015-03-04 16:34:05
         */
        public bool IsCurrState(Pawn_State_Type state)
        {
            return eStateType == state;
        }

        /// <summary>
        /// Must be called before entry, because most subclasses dereference ControllerPawn without
        /// a null check.
        /// </summary>
        public virtual  void SetInfo(Pawn controllerPawn)
        {
            m_iPawn = controllerPawn;
        }

        /** 状态的控制类
         * @since 2015-03-04 16:47:01
         */
        protected Pawn ControllerPawn
        {
            get { return m_iPawn; }
        }

        /** 进入状态
         * @param stateDataPtr
         * @return bool 成功返回ture 失败返回false
         * @since 2015-03-04 16:47:01
         */
        public virtual bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            m_iStateDataPtr = stateDataPtr;

            return true;
        }
       
        /** 停止状态
         * @since 2015-03-04 16:47:01
         */
        public virtual void VStop()
        {
            m_iStateDataPtr = null;
        }

        /** 退出状态
         *@since 2015-03-04 16:47:01
         */
        public virtual void VExitState()
        {
            
        }

        /** 刷新
         *@param deltaTime
         *@since 2015-03-04 16:47:01
         */
        public virtual void VTick(float deltaTime)
        {

        }

        protected virtual void ChangeAnimationState(int state)
        {

        }
        /// <summary>
        /// 角色是否检查路径
        /// </summary>
        /// <returns>true 检查 false 不检查</returns>
        private bool CheckClearPath()
        {
            // Only the combat and dash state types answer true; every other type answers false.
            switch (eStateType)
            {
                case Pawn_State_Type.ePawnState_Combat:
                case Pawn_State_Type.ePawnState_Dash:
                    return true;
                default:
                    return false;
            }
        }

        public virtual void ResetPoolItem()
        {
            if (safeTime != null)
            {
                safeTime.ResetPoolItem();
            }
            else
            {
                // The null branch recreates the timer so that a reset instance always has one.
                safeTime = new SafeTimer();
            }
            m_iPawn = null;
            m_iStateDataPtr = null;
        }
    }
}
