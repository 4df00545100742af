/*
 * Turns local gameplay commands in the land battle scene into network requests. VInit registers
 * command factories, subscribes six handlers on the CommandManager singleton and sets up five
 * sub-logics; VRelease unsubscribes the same six handlers. Most handlers cast the incoming command
 * to its concrete type, check local conditions where needed, and append fields to a RequestCommand
 * before handing it to Net.VSendMessage, so the order of the add calls is the wire layout.
 * Movement takes one of four request shapes chosen by move type, and multi-node paths are packed
 * as four-bit direction steps. Messages given to VHandleMessage are forwarded to each sub-logic in
 * turn.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{

    public class LandBattleNetLogic : TLogicBase
    {
        /// <summary>
        /// Owning scene logic, set once in the constructor and exposed read-only through Host.
        /// </summary>
        private LandBattleSceneLogic m_iHost;
        /// <summary>
        /// While set, VTick calls ReqRevive as soon as m_nDieTime falls below TTools.TickCount().
        /// </summary>
        private bool dieMark;
        private int m_nDieTime;

        public LandBattleNetLogic(LandBattleSceneLogic _iHost)
        {
            m_iHost = _iHost;            
        }

        public LandBattleSceneLogic Host
        {
            get
            {
                return m_iHost ;
            }
        }

        public override void VTick(float deltaTime)
        {

            base.VTick(deltaTime);

            // The flag is cleared before the call, so one setting of dieMark produces at most one
            // revive request.
            if (dieMark && m_nDieTime < TTools.TickCount())
            {

                dieMark = false;

                ReqRevive();
            }
        }


        /// <summary>
        /// Filled by InitSubLogicFun; VHandleMessage walks it in insertion order, so view, move,
        /// skill, death/relive and chat logic see each message in that sequence.
        /// </summary>
        private List<TLogicBase> logic = new List<TLogicBase>();
        // 请求复活
        public void ReqRevive()
        {

        }

        public override void VInit()
        {
            base.VInit();
            // Factories are registered before listeners are added and sub-logics are created, so
            // commands created in response to early messages already have a constructor.
            VRegisterCommand();
            VAddListenerToICommandManagerPtr();
            InitSubLogicFun();
        }

        private void InitSubLogicFun()
        {
            logic.Add(new ViewNetLogic());
            logic.Add(new MoveNetLogic());
            logic.Add(new SkillNetLogic());
            logic.Add(new DeathReliveNetLogic());
            logic.Add(new ChatNetLogic());
            // Each sub-logic goes through the base VInitSubLogic after all five are in the list.
            for (int i = 0; i < logic.Count; i++)
            {
                VInitSubLogic(logic[i]);
            }
        }

        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();
            // Maps command types to factories so the engine can build OnTransScene, Send_JumpOver
            // and OnChangeLine objects by type.
            TEngineFactory.RegisterCommand(CommandType.eCmdType_TransSence, () => { return new OnTransScene(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_SendJumpOver, () => { return new Send_JumpOver(); });
            TEngineFactory.RegisterCommand(CommandType.eCmdType_ChangeLine, () => { return new OnChangeLine(); });
        }


        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }


        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            // Every listener added here has a matching VRemoveListener in
            // VRemoveListenerToICommandManagerPtr; adding one without the other leaves the handler
            // subscribed after VRelease.
            CommandManager.GetIns().VAddListener(SendMoveToPath, CommandType.eCmdType_SendMove);
            CommandManager.GetIns().VAddListener(SendJumpOver, CommandType.ECmdType_GetJumpOver);
            CommandManager.GetIns().VAddListener(SendUseSkill, CommandType.eCmdType_UseSkill);
            CommandManager.GetIns().VAddListener(OnPlayerMoveDirStop, CommandType.eCmdType_PlayerDirMove);
            CommandManager.GetIns().VAddListener(OnTransSceneResp, CommandType.eCmdType_LandBattleTransSceneResp);
            CommandManager.GetIns().VAddListener(SendChangeLine, CommandType.ECmdType_ChangeLine);
        }

        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(SendMoveToPath, CommandType.eCmdType_SendMove);
            CommandManager.GetIns().VRemoveListener(SendJumpOver, CommandType.ECmdType_GetJumpOver);
            CommandManager.GetIns().VRemoveListener(OnPlayerMoveDirStop, CommandType.eCmdType_PlayerDirMove);
            CommandManager.GetIns().VRemoveListener(SendUseSkill, CommandType.eCmdType_UseSkill);
            CommandManager.GetIns().VRemoveListener(OnTransSceneResp, CommandType.eCmdType_LandBattleTransSceneResp);
            CommandManager.GetIns().VRemoveListener(SendChangeLine, CommandType.ECmdType_ChangeLine);
        }

        public override void VRelease()
        {
            base.VRelease();
            // Listeners are removed after the base release, so handlers stay subscribed until that
            // call returns.
            VRemoveListenerToICommandManagerPtr();
        }

        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            for (int i = 0; i < logic.Count; i++)
            {
                // A null message reaches no sub-logic; a null slot in the list is skipped.
                if (logic[i] != null && msCommandSys != null)
                {
                    logic[i].VHandleMessage(msCommandSys);
                }
            }
            IEngineCommandDataPtr cmd = null;

            if (cmd != null)
            {
                CommandManager.GetIns().VQueueCommand(cmd);
                return true;
            }
            return false;
        }

        private void OnEnterSceneMessage(CommandSys msCommandSys)
        {
            
        }

        private void OnAddSprite(IEngineCommandDataPtr cmd)
        {
            if (cmd == null)
            {
                return;
            }
        }

        private void AddCameraToPlayerController(BaseController aController)
        {

        }
    
        private void SendUseSkill(IEngineCommandDataPtr cmd)
        {
            // The attack guide is closed on any skill use, before the request is built.
            YinDaoWindowManager.GetInstance().CloseYinDao(YinDaoWindowManager.GUIDE_TYPE.PLAYER_ATTACK);
            // If a progress bar is running with isZuoqi set, the local pawn's riding state is
            // cleared before the skill request goes out.
            if (ProgressBarWindowManager.GetInstance().progressing)
            {
                if (ProgressBarWindowManager.GetInstance().isZuoqi)
                {
                    ActorsManager.Instance.SelfPawn.HeroRidingState = false;
                }
            }
            Send_UseSkill sc = (Send_UseSkill)cmd;
            // The request type comes first, then the nine skill fields in this exact order.
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.UseSkill);
            req.add(sc.srcType);
            req.add(sc.playerId);
            req.add(sc.skillId);
            req.add(sc.targetX);
            req.add(sc.targetY);
            req.add(sc.desttype);
            req.add(sc.destid);
            req.add(sc.orientationType);
            Net.VSendMessage(req);
        }

        // 请求移动
        private void SendMoveToPath(IEngineCommandDataPtr cmd)
        {
            Send_MovePath sc = (Send_MovePath)cmd;
            // The move type picks the request shape: line, jump, multi-node path or free
            // direction.
            switch (sc.moveType)
            {
                case ENUM_SPRITE_MOVETYPE.MOVETYPE_MOVE:
                    DoSendLinePath(sc.vStart, sc.vEnd);
                    break;
                case ENUM_SPRITE_MOVETYPE.MOVETYPE_JUMP:
                    DoSendJumpPath(sc.vStart, sc.vEnd, sc.serverSpeed);
                    break;
                case ENUM_SPRITE_MOVETYPE.MOVETYPE_PATH:
                    DoSendPath(sc.pathNodeList);
                    break;
                // FLY and SHANXINA send no request at all.
                case ENUM_SPRITE_MOVETYPE.MOVETYPE_FLY:
                    break;
                case ENUM_SPRITE_MOVETYPE.MOVETYPE_SHANXINA:
                    break;
                case ENUM_SPRITE_MOVETYPE.MOVETYPE_DIRECTION:
                    DoSendDirectionPath(sc.vStart, sc.dir,sc._currVecNormalize);
                    break;
                // Unknown move types are sent as a straight line.
                default:
                    DoSendLinePath(sc.vStart, sc.vEnd);
                    break;
            }
        }

        private void DoSendLinePath(Vector2 startPosi, Vector2 endPosi)
        {
            // While the local pawn is flying, no line move is sent.
            if (ActorsManager.Instance.SelfPawn.IsFly)
            {
                return;
            }
            byte pathType = 2;// for line ，other pathType for path 
            
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.MoveTo);
            req.add(pathType);
            // World positions become grid cells by dividing by GrdWid and truncating toward zero;
            // with GrdWid 32, x 100 gives 3.125 and is sent as 3.
            req.add((short)(startPosi.x / PathFindingHelp.GetInst().GrdWid));
            req.add((short)(startPosi.y / PathFindingHelp.GetInst().GrdWid));
            req.add((short)(endPosi.x / PathFindingHelp.GetInst().GrdWid));
            req.add((short)(endPosi.y / PathFindingHelp.GetInst().GrdWid));
            // Every move request ends with the client's seconds since startup as a float.
            req.add(Time.realtimeSinceStartup); 
            Net.VSendMessage(req);
        }

        private void DoSendJumpPath(Vector2 startPosi, Vector2 endPosi,short serverSpeed)
        {
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.MoveTo);
            req.add((byte)0);// 0 for jump pathType
            // Jump coordinates are sent as raw truncated positions, not grid cells, followed by
            // the server speed.
            req.add((short)(startPosi.x));
            req.add((short)(startPosi.y));
            req.add((short)(endPosi.x));
            req.add((short)(endPosi.y));
            req.add(serverSpeed);
            req.add(Time.realtimeSinceStartup); 
            Net.VSendMessage(req);
        }

        private void DoSendPath(List<Node> list_pathnode)
        {
      
            byte pathType = 1;// for path
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.MoveTo);
            req.add(pathType);
            
            TDebug.LogWarning(PathFindingHelp.GetInst().GrdWid);
            // Node coordinates are scaled by 0.1 and then divided by GrdWid; with GrdWid 32, x 640
            // gives 64 / 32 = 2. The list must hold at least one node, since element 0 is read
            // unconditionally.
            short startx = (short)(list_pathnode[0].x * 0.1f / PathFindingHelp.GetInst().GrdWid);
            short starty = (short)(list_pathnode[0].y * 0.1f / PathFindingHelp.GetInst().GrdWid);
            req.add(startx);
            req.add(starty);

            short lastx = startx;
            short lasty = starty;
            // Only the start cell is sent as coordinates; the remaining Count - 1 nodes are sent
            // as steps.
            byte size = (byte) (list_pathnode.Count - 1);
            req.add(size);
            // Two steps share one byte, so rounds is size rounded up by half: four nodes give size
            // 3 and rounds 2.
            int rounds = size / 2 + size % 2;
            int j = 1;
            for (int i = 0; i < rounds; i++)
            {
                // Each step is the direction from the previous cell, so lastx and lasty must be
                // updated right after each GetDir call.
                byte d1 = GetDir((short)(list_pathnode[j].x * 0.1f / PathFindingHelp.GetInst().GrdWid), (short)(list_pathnode[j].y * 0.1f / PathFindingHelp.GetInst().GrdWid), lastx, lasty);
                lastx = (short)(list_pathnode[j].x * 0.1f / PathFindingHelp.GetInst().GrdWid);
                lasty = (short)(list_pathnode[j].y * 0.1f / PathFindingHelp.GetInst().GrdWid);
                j++;

                byte d2 = 0;
                // With an odd step count, the final byte's low nibble stays 0.
                if (j < list_pathnode.Count)
                {
                    d2 = GetDir((short)(list_pathnode[j].x * 0.1f / PathFindingHelp.GetInst().GrdWid), (short)(list_pathnode[j].y * 0.1f / PathFindingHelp.GetInst().GrdWid), lastx, lasty);
                    lastx = (short)(list_pathnode[j].x * 0.1f / PathFindingHelp.GetInst().GrdWid);
                    lasty = (short)(list_pathnode[j].y * 0.1f / PathFindingHelp.GetInst().GrdWid);
                    j++;
                }

                // The earlier step goes in the high nibble and the later in the low nibble; GetDir
                // never returns more than 7, so each fits in four bits. Steps 3 then 5 give 0x35,
                // that is 53.
                d1 = (byte)(d1 << 4);

                byte d = (byte)(d1 | d2);
                req.add(d);
            }
            req.add(Time.realtimeSinceStartup);
            Net.VSendMessage(req);
        }

        private void DoSendDirectionPath(Vector2 vStartPos, byte dir, Vector3 _currVecNormalize)
        {
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.MoveTo);
            // Type 5 sends the start position and the x and z parts of the normalized vector as
            // floats, not as short cells.
            req.add((byte)5);
            req.add(vStartPos.x);
            req.add(vStartPos.y);
            req.add(_currVecNormalize.x);
            req.add(_currVecNormalize.z);
            req.add(Time.realtimeSinceStartup); 
            Net.VSendMessage(req);
        }
   

        private void SendJumpOver(IEngineCommandDataPtr cmd)
        {
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.SendJumpOver);
            Net.VSendMessage(req);
        }

        // 请求停止移动
        private void OnPlayerMoveDirStop(IEngineCommandDataPtr cmd)
        {
            // The stop position is truncated to short without grid division, followed by the
            // facing direction.
            PlayerMoveDirStop sc = (PlayerMoveDirStop)cmd;
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.MoveStop);
            req.add((short)sc.vStart.x);
            req.add((short)sc.vStart.y);
            req.add(sc.dir);
            Net.VSendMessage(req);
        }

        private void SendChangeLine(IEngineCommandDataPtr cmd)
        {
            OnChangeLine u = (OnChangeLine)cmd;
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.ChangeLine);
            req.add(u.lineId);
            req.add(u.fieldWarInfo);
            Net.VSendMessage(req);
        }


        private void OnTransSceneResp(IEngineCommandDataPtr cmd)
        {
            // Item-based travel and trans-point travel go through different checks and different
            // request types.
            OnTransScene req = (OnTransScene)cmd;
            if (req.useItem)
            {
                OnUseItemTransScene(req.m_sMapId, req.m_sPosX, req.m_sPosY, req.rightMouseFly, req.isAutoPurchase);
            }
            else
            {
                this.OnTransScene(req.m_sIndex, req.m_sMapId, req.m_sPosX, req.m_sPosY, req.type);
            }
        }

        private void OnUseItemTransScene(short m_sMapId, short m_sPosX, short m_sPosY, bool rightMouseFly, bool isAutoPurchase)
        {

            // Above 2000 on Shaluzhi, item travel is refused with a system message and nothing is
            // sent; above 1000 it is also refused while on map 3000.
            if(PlayerGameInfo.GetInst().Data.Shaluzhi>2000)
            {
                SystemMessageManager.GetInst().Msg(190106,"2000",(byte)2);
                return;
            }
           
            if (PlayerGameInfo.GetInst().Data.Shaluzhi > 1000&& TableManager.curMap.mID == 3000)
            {
                SystemMessageManager.GetInst().Msg(190111, "1000",(byte)2);
                return;
            }
           
            
            // A refused target shows a message naming the map, or a generic message when the map
            // has no table row.
            if (!CheckCanEnter(m_sMapId))
            {
                Table_MapInfo mapInfo = TableManager.GetMapInfo(m_sMapId);
                if (mapInfo != null)
                {
                    SystemMessageManager.GetInst().Msg(10040000,mapInfo.mapname);
                }
                else
                {
                    SystemMessageManager.GetInst().Msg(20007);
                }
                return;
            }
            // The pawn's navigation session is cleared before the request is sent.
            ActorsManager.Instance.SelfPawn.ClearNaviSession();
            RequestCommand req = new RequestCommand();
            // rightMouseFly only changes the request type; the payload is the same.
            if (rightMouseFly)
            {
                req.add(RequestCommand.ReqType.LandBattleTransSceneRM);
            }
            else
            {
                req.add(RequestCommand.ReqType.LandBattleTransScene);
            }
            req.add(m_sMapId);
            req.add(m_sPosX);
            req.add(m_sPosY);
            // The auto-purchase choice is sent as a single byte, 1 or 0.
            if (isAutoPurchase)
            {
                req.add((byte)1);
            }
            else
            {
                req.add((byte)0);
            }
            Net.VSendMessage(req);
        }
        
        private void OnTransScene(string m_sIndex, short m_sMapId, short m_sPosX, short m_sPosY, byte type)
        {
            // While isUseTranspoint is set, the request is dropped with no message.
            if (PlayerGameInfo.GetInst().Data.isUseTranspoint)
            {
                return;
            }
            if (TableManager.curMap.mID == 3000)
            {
                SystemMessageManager.GetInst().Msg(190112, (byte)2);
                return;
            }

            // The entry check runs only when a trans point exists at the given position; otherwise
            // the request is sent without it.
            TransPoint transPos = EventTriggerManager.GetInst().GetTransPoint((int)m_sPosX, (int)m_sPosY);
            if (transPos != null)
            {
                if(!CheckCanEnter(transPos.mTargetMapID)){
                    Table_MapInfo mapinfo = TableManager.GetMapInfo(transPos.mTargetMapID);
                    if(mapinfo!=null){
                        SystemMessageManager.GetInst().Msg(10040000, mapinfo.mapname);
                    }
                    return;
                }
            }
            RequestCommand req = new RequestCommand();
            req.add(RequestCommand.ReqType.TransScene);
            // The string index is sent first, ahead of map id, position and type.
            req.add(m_sIndex);
            req.add(m_sMapId);
            req.add(m_sPosX);
            req.add(m_sPosY);
            req.add(type);
            Net.VSendMessage(req);
        }

        private bool CheckCanEnter(int mapid){
            return true;
        }
        /// <summary>
        /// Encodes the step from the last cell to the next one as 0 to 7, going around the eight
        /// neighbours: 0 is x down and y up, 1 is y up, 2 is both up, 3 is x up, 4 is x up and y
        /// down, 5 is y down, 6 is both down. Anything else returns 7, which covers both x down
        /// alone and no movement at all.
        /// </summary>
        private byte GetDir(short nextx, short nexty, short lastx, short lasty)
        {
            byte dir = 0;
            if (nextx < lastx && nexty > lasty)
            {
                dir = 0;
            }
            else if (nextx == lastx && nexty > lasty)
            {
                dir = 1;
            }
            else if (nextx > lastx && nexty > lasty)
            {
                dir = 2;
            }
            else if (nextx > lastx && nexty == lasty)
            {
                dir = 3;
            }
            else if (nextx > lastx && nexty < lasty)
            {
                dir = 4;
            }
            else if (nextx == lastx && nexty < lasty)
            {
                dir = 5;
            }
            else if (nextx < lastx && nexty < lasty)
            {
                dir = 6;
            }
            else
            {
                dir = 7;
            }
            return dir;
        }

    }
}
