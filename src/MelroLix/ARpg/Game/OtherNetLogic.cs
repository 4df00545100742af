/*
 * Applies two server replies to actors in the scene. One swaps the avatar parts and weapon of
 * whichever pawn matches the actor id. The other stores fight-music and boss ids on the player's
 * own pawn and plays the matching sound from the sound table. VInit registers commands and then
 * adds listeners through the base class, and VHandleMessage routes incoming replies by command id
 * to the two private handlers.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;


namespace MelroLix.ARpg.Game
{
    public class OtherNetLogic : TLogicBase
    {
        public OtherNetLogic()
            : base()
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
        protected override void VRemoveCommandRegister()
        {
            base.VRemoveCommandRegister();
        }
        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
        }
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
        }
        public override bool VHandleMessage(CommandSys iMsg)
        {
            // Returns true only for ids 20001 and 16200, after that reply has been applied, and
            // false for every other id.
            switch (iMsg.cmd)
            {
                case 20001:
                    {
                        OnChangeAvaterIDBack(iMsg);
                        return true;
                    }

                case 16200:
                    {
                        PlayerFightMusic(iMsg);
                        return true;
                    }
                default:
                    return false;
            }
        }
        //20001
        private void OnChangeAvaterIDBack(CommandSys cmd)
        {
            Command_ChangeAvatarID_Back back = (Command_ChangeAvatarID_Back)cmd;
            // spriteid arrives as text, and int.Parse throws on anything that is not a plain
            // integer, so a malformed id stops the handler before any actor lookup.
            int index = int.Parse(back.spriteid);
            IActor actor1 = ActorsManager.Instance.GetActorById(index);
            Pawn pawn = actor1 as Pawn;

            if (pawn != null)
            {
                string[] sList = back.avatar.Split(',');
                // avatar must be a comma list of exactly three integers; for example "101,202,303"
                // passes 101, 202 and 303 as the first three arguments, while any other count
                // leaves the pawn unchanged.
                if (sList.Length == 3)
                {
                    pawn.ChangeAvatarAndWeapon(int.Parse(sList[0])
                   , int.Parse(sList[1])
                    , int.Parse(sList[2]), back.weapon, true, false);

                    if (pawn.Data.isSelf && RoleInfoWindowManager.GetInst().IsOpen)
                    {
                    }
                }
            }
        }

        //16200
        private void PlayerFightMusic(CommandSys cmd)
        {
            if (ActorsManager.Instance.SelfPawn == null)
                return;
            Command_PlayFightMusic back = (Command_PlayFightMusic)cmd;

            // The music and boss ids are written before the boss lookup, so they stay set on the
            // self pawn even when no pawn has that id and no sound is played.
            ActorsManager.Instance.SelfPawn.CurPlayerMusicId = int.Parse(back.musicid);
            ActorsManager.Instance.SelfPawn.CurBossIndexID = back.spriteid;
            Pawn boss = ActorsManager.Instance.GetActorById(back.spriteid) as Pawn;
            if (boss != null)
            {
                // A missing sound-table row ends the handler with nothing played and background
                // music untouched.
                Table_SoundListInfo soundInfo = TableManager.GetSoundInfo(ActorsManager.Instance.SelfPawn.CurPlayerMusicId);
                //播放战斗音乐
                if (soundInfo == null)
                    return;
                (ActorsManager.Instance.SelfPawn.PawnModule as IEngineActor).VPlaySound(soundInfo.filename, true, -1);
                // The fight sound is always started first; only when the music setting is 0 is the
                // background also paused.
                if (SetWindowManager.GetInstance().Info.music == 0)
                {
                    //静音
                    ActorsManager.Instance.PauseOrPlayBackGround(false);
                }
            }
        }
    }
}
