/*
 * Connects the fire screens to the server through AnOtherFireManager. VInit registers factories
 * for six outgoing command types and adds a listener for each. Each Send method casts the raised
 * data object, writes a request id and its fields into a RequestCommand in a fixed order, and
 * sends it through Net. VHandleMessage routes seven reply ids to OnServer handlers. These handlers
 * store the returned fire lists or attributes on the AnOtherFireManager singleton and refresh its
 * window only when one exists, so replies that arrive while the screen is closed still update the
 * manager's state.
 */
using UnityEngine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Game
{
    public class UIAnOtherFireLogic : TLogicBase
    {

        public UIAnOtherFireLogic()
        {
        }

        /// <summary>
        /// Only forwards to the base tick; this class does no per-frame work of its own.
        /// </summary>
        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }

        public override void VInit()
        {
            base.VInit();
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
        }

        /// <summary>
        /// The six factories create the data objects that the listeners in
        /// VAddListenerToICommandManagerPtr later cast back; each type here must match the cast in
        /// its Send method.
        /// </summary>
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();

            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterOpenFireView, () =>
            {
                return new Send_OpenFireView();
            });

            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterDevourFire, () =>
            {
                return new Send_DevourFire();
            });

            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterOneKyeDevourFire, () =>
            {
                return new Send_OneKeyDevFire();
            });

            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterFireArrangement, () =>
            {
                return new Send_ArrangementFirePack();
            });

            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterFireGrowUpLine, () =>
            {
                return new Send_GrowUpLine();
            });

            TEngineFactory.RegisterCommand(CommandType.eCmdType_EnterFireChangePersonality, () =>
            {
                return new Send_ChangeCharacter();
            });
        }

        /// <summary>
        /// Calls VRemoveListener for the same six delegate and command-type pairs that
        /// VAddListenerToICommandManagerPtr adds.
        /// </summary>
        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();

            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(SendOpenFireView), CommandType.eCmdType_EnterOpenFireView);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(SendDevourFire), CommandType.eCmdType_EnterDevourFire);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(SendOneKyeDevourFire), CommandType.eCmdType_EnterOneKyeDevourFire);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(SendSortFire), CommandType.eCmdType_EnterFireArrangement);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(SendFireGrowUpLine), CommandType.eCmdType_EnterFireGrowUpLine);
            CommandManager.GetIns().VRemoveListener(new IEngineCommandManager.CommandListenerDeleagate(SendChangeCharacter), CommandType.eCmdType_EnterFireChangePersonality);
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();

            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(SendOpenFireView), CommandType.eCmdType_EnterOpenFireView);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(SendDevourFire), CommandType.eCmdType_EnterDevourFire);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(SendOneKyeDevourFire), CommandType.eCmdType_EnterOneKyeDevourFire);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(SendSortFire), CommandType.eCmdType_EnterFireArrangement);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(SendFireGrowUpLine), CommandType.eCmdType_EnterFireGrowUpLine);
            CommandManager.GetIns().VAddListener(new IEngineCommandManager.CommandListenerDeleagate(SendChangeCharacter), CommandType.eCmdType_EnterFireChangePersonality);
        }

        /// <summary>
        /// Adds nothing beyond the base call; the listener removals for this class are in
        /// VRemoveCommandRegister.
        /// </summary>
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();

        }

        //处理消息
        public override bool VHandleMessage(MelroLix.ARpg.Net.CommandSys msCommandSys)
        {
            // Seven reply ids are handled and return true; anything else falls through to false.
            switch (msCommandSys.cmd)
           {
                case 71002:
                    OnServerFirePackItem(msCommandSys);
                    return true;
                case 71010:
                    OnServerFireAttroniteType(msCommandSys);
                    return true;
                case 71014:
                    OnServerUpdateFireItemPos(msCommandSys);
                    return true;
                case 71007:
                    OnServerDevourFireItem(msCommandSys);
                    return true;
                case 71009:
                    OnServerOneKeyDevourFire(msCommandSys);
                    return true;
                case 71021:
                    OnServerInitFireAttribut(msCommandSys);
                    return true;
                case 71015:
                    OnServerFireGrowUpLine(msCommandSys);
                    return true;

            }
            return false;
        }

        void SendOpenFireView(IEngineCommandDataPtr cmd)
        {
            Send_OpenFireView wind = (Send_OpenFireView)cmd;
            MelroLix.ARpg.Net.RequestCommand rpcCmd = new MelroLix.ARpg.Net.RequestCommand();
            rpcCmd.add(71001);
            // Layout is [71001, fireType, changeCurrFire], so the server reads the fire type
            // before the change flag.
            rpcCmd.add(wind.fireType);//本命火类型 
            rpcCmd.add(wind.changeCurrFire);
            Net.VSendMessage(rpcCmd);
        }

        void SendChangeCharacter(IEngineCommandDataPtr cmd)
        {
            Send_ChangeCharacter send = (Send_ChangeCharacter)cmd;
            MelroLix.ARpg.Net.RequestCommand rpcCmd = new MelroLix.ARpg.Net.RequestCommand();
            rpcCmd.add(71016);
            // Layout is [71016, characterId, isAutoBuy].
            rpcCmd.add(send.characterId); 
            rpcCmd.add(send.isAutoBuy); 
            Net.VSendMessage(rpcCmd);
        }

        void SendFireGrowUpLine(IEngineCommandDataPtr cmd)
        {
            Send_GrowUpLine send = (Send_GrowUpLine)cmd;
            MelroLix.ARpg.Net.RequestCommand rpcCmd = new MelroLix.ARpg.Net.RequestCommand();
            rpcCmd.add(71013);
            // Layout is [71013, fireTypeId].
            rpcCmd.add(send.fireTypeId); 
            Net.VSendMessage(rpcCmd);
        }

        void SendDevourFire(IEngineCommandDataPtr cmd)
        {
            Send_DevourFire send = (Send_DevourFire)cmd;
            MelroLix.ARpg.Net.RequestCommand rpcCmd = new MelroLix.ARpg.Net.RequestCommand();
            rpcCmd.add(71006);
            // The count is written first so the server knows how many position and amount pairs
            // follow.
            rpcCmd.add(send.devSize);
            // devSize drives the loop rather than devList's own length, so devList must hold at
            // least devSize entries. For example, devSize 2 sends [71006, 2, pos0, num0, pos1,
            // num1].
            for (int i = 0; i < send.devSize;i++ )
            {
                BFire_SendDev _dev = send.devList[i];
                rpcCmd.add(_dev._pos);
                rpcCmd.add(_dev._num);
            }
            Net.VSendMessage(rpcCmd);
            // The devouring flag is cleared as soon as the request is sent, not when the 71007
            // reply arrives.
            AnOtherFireManager.GetInstance().SetDevouring(false);
        }

        void SendOneKyeDevourFire(IEngineCommandDataPtr cmd)
        {
            Send_OneKeyDevFire send = (Send_OneKeyDevFire)cmd;
            MelroLix.ARpg.Net.RequestCommand rpcCmd = new MelroLix.ARpg.Net.RequestCommand();
            rpcCmd.add(71008);
            // Layout is [71008, devType].
            rpcCmd.add(send.devType);
            Net.VSendMessage(rpcCmd);
        }

        /// <summary>
        /// The raised command is never read; only request id 71030 is sent.
        /// </summary>
        void SendSortFire(IEngineCommandDataPtr cmd)
        {
            MelroLix.ARpg.Net.RequestCommand rpcCmd = new MelroLix.ARpg.Net.RequestCommand();
            rpcCmd.add(71030); 
            Net.VSendMessage(rpcCmd);
        }

        //接收服务端消息
        void OnServerFirePackItem(MelroLix.ARpg.Net.CommandSys cmd)
        {
            MelroLix.ARpg.Net.Command_FirePackItem _back = (MelroLix.ARpg.Net.Command_FirePackItem)cmd;
            // The backpack list is stored even when no window exists, and the devour backpack is
            // redrawn only while the window is up with its devour panel open.
            AnOtherFireManager.GetInstance().bfire_BackList = _back.fireItems;
            if (AnOtherFireManager.GetInstance().GetWindow() != null && AnOtherFireManager.GetInstance().GetWindow().is_swall_open)
            {
                AnOtherFireManager.GetInstance().UpdateDevourBackPack();
            }
        }

        void OnServerFireAttroniteType(MelroLix.ARpg.Net.CommandSys cmd)
        {
            MelroLix.ARpg.Net.Command_FirePlayAttribut _back = (MelroLix.ARpg.Net.Command_FirePlayAttribut)cmd;
            // The attribute data is saved first so either refresh path below reads the new values.
            AnOtherFireManager.GetInstance().CurrFireAttr = _back.fireAttr;
            if (AnOtherFireManager.GetInstance().GetWindow() != null)
            {
                // With the change-personality panel open, the view returns to the growth process;
                // otherwise the devour view and main display are refreshed instead.
                if (AnOtherFireManager.GetInstance().GetWindow().isOpenChangePersonality)
                {
                    AnOtherFireManager.GetInstance().GetWindow().ReturnViewGrowthProcess();
                }
                else
                {
                    AnOtherFireManager.GetInstance().RefreshFireDevourView();
                    AnOtherFireManager.GetInstance().InitOverShowMain();  
                }
            }
        }

        void OnServerUpdateFireItemPos(MelroLix.ARpg.Net.CommandSys cmd)
        {
            MelroLix.ARpg.Net.Command_UpdateFireItem _back = (MelroLix.ARpg.Net.Command_UpdateFireItem)cmd;
            // Each field goes through ToString and int.Parse, so its text form must be a plain
            // integer or the parse throws before the manager is updated.
            AnOtherFireManager.GetInstance().UpdateFireItemBack(int.Parse(_back.firePos.ToString()), int.Parse(_back.fireId.ToString()), int.Parse(_back.fireNum.ToString()));
        }

        void  OnServerFireGrowUpLine(MelroLix.ARpg.Net.CommandSys cmd)
        {
            MelroLix.ARpg.Net.Command_FireGrowUpLine _back = (MelroLix.ARpg.Net.Command_FireGrowUpLine)cmd;
            // Only a result of 0 returns the view to the fire screen; any other result leaves the
            // view as it is.
            if (_back.m_Result == 0)
            {
                AnOtherFireManager.GetInstance().ReturnViewFire();
            }
        }

        void OnServerDevourFireItem(MelroLix.ARpg.Net.CommandSys cmd)
        {
            MelroLix.ARpg.Net.Command_DevourFireBack _back = (MelroLix.ARpg.Net.Command_DevourFireBack)cmd;
            // ArrangementFireBack runs before the result is checked, so it is called for every
            // 71007 reply whatever m_Result holds.
            AnOtherFireManager.GetInstance().ArrangementFireBack();
            if (_back.m_Result == 0)
            {
                return;
            }
        }

        void OnServerOneKeyDevourFire(MelroLix.ARpg.Net.CommandSys cmd)
        {
            MelroLix.ARpg.Net.Command_OneKeyDevourBack _back = (MelroLix.ARpg.Net.Command_OneKeyDevourBack)cmd;
            // The reply itself is not read. Only when the current NPC task id is 10150 and the
            // guide window is open does this point the guide at the DiKuang close button, with
            // that window's OnClickClose as the callback.
            if (DiaNpcWindowManager.GetInstance().CurrentTaskId == 10150 && YinDaoWindowManager.GetInstance().IsOpen)
            {
                YinDaoWindowManager.GetInstance().OpenYinDao(YinDaoWindowManager.GUIDE_TYPE.CLOSE_WINDOW, DiKuangWindowManager.GetInstance().GetDiKuangData().m_aClose,
                    new UIEventListener.VoidDelegate(DiKuangWindowManager.GetInstance().GetWindow().OnClickClose), null, true, 0);
            }
        }

        void OnServerInitFireAttribut(MelroLix.ARpg.Net.CommandSys cmd)
        {
            MelroLix.ARpg.Net.Command_FireInitAttribut _back = (MelroLix.ARpg.Net.Command_FireInitAttribut)cmd;
            // All three fields are set on every 71021 reply, and IsOpenFire is always set to true.
            AnOtherFireManager.GetInstance().curFireType = _back.curFireType;
            AnOtherFireManager.GetInstance().bfire_List = _back.attrList;
            AnOtherFireManager.GetInstance().IsOpenFire = true;
        }
    }

} 
