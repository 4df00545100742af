/*
 * Forwards title messages from the server to ChengHaoWindowManager. VInit and VRelease run the
 * base registration and removal steps and add no commands or listeners of their own.
 * VHandleMessage reads all four title ids as ChengHao_50000 and returns false for any other id.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class UIChengHaoNetLogic : TLogicBase
    {
        public UIChengHaoNetLogic()
        {

        }

        public override void VInit()
        {
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }
        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }
        /// <summary>
        /// Base release runs before the removal steps, mirroring VInit, which runs base init before
        /// registration.
        /// </summary>
        public override void VRelease()
        {
            base.VRelease();
            VRemoveCommandRegister();
            VRemoveListenerToICommandManagerPtr();
        }
        
        public override bool VHandleMessage(MelroLix.ARpg.Net.CommandSys iMsg)
        {
            switch(iMsg.cmd)
            {
                case (int)ProtoIndexDown.ServerChengHaoInit:
                    InitChengHaoInfo(iMsg);
                    break;
                case (int)ProtoIndexDown.ServerChengHaoGet:
                    AchieveChengHao(iMsg);
                    break;
                case (int)ProtoIndexDown.ServerChengHaoDel:
                    RemoveChengHao(iMsg);
                    break;
                case (int)ProtoIndexDown.ChengHaoOpenOrClose:
                    OpenOrCloseChengHao(iMsg);
                    break;
                default:
                    return false;
            }

            return true;
        }

        private void OpenOrCloseChengHao(MelroLix.ARpg.Net.CommandSys iMsg)
        {
            ChengHao_50000 achieveMsg = (ChengHao_50000)iMsg;
            ChengHaoWindowManager.GetInstance().OpenOrCloseChenghao(achieveMsg);
        }

        private void RemoveChengHao(MelroLix.ARpg.Net.CommandSys iMsg)
        {
            ChengHao_50000 achieveMsg = (ChengHao_50000)iMsg;
            ChengHaoWindowManager.GetInstance().RemoveChengHao(achieveMsg);
        }

        /// <summary>
        /// Gaining a title also plays the acquisition sound after the window data is updated.
        /// </summary>
        private void AchieveChengHao(MelroLix.ARpg.Net.CommandSys iMsg)
        {
            ChengHao_50000 achieveMsg = (ChengHao_50000)iMsg;
            ChengHaoWindowManager.GetInstance().AchieveChengHaoInfo(achieveMsg);
            ChengHaoWindowManager.GetInstance().PlaySoundGet();
        }

        /// <summary>
        /// Existing title data is cleared before the init message is applied, so state from an
        /// earlier init does not remain alongside the new list.
        /// </summary>
        private void InitChengHaoInfo(MelroLix.ARpg.Net.CommandSys iMsg)
        {
            ChengHaoWindowManager.GetInstance().ClearChengHaoInfo();
            ChengHao_50000 achieveMsg = (ChengHao_50000)iMsg;
            ChengHaoWindowManager.GetInstance().InitChengHaoInfo(achieveMsg);
        }
    }
}
