/*
 * Game logic that turns the movie-send command into a server request: it registers a factory for
 * eCmdType_MovieSendMsg, listens for that command, and for each one sends the enter-notify
 * protocol id followed by the movie name.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Lib;
using MelroLix.ARpg.Net;
using UnityEngine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Game
{
    public class MovieNteLogic : TLogicBase
    {
        /// <summary>
        /// Base registration runs first, then the factory that builds Send_MovieMsg.
        /// </summary>
        protected override void VRegisterCommand()
        {
            base.VRegisterCommand();  
            TEngineFactory.RegisterCommand(CommandType.eCmdType_MovieSendMsg, () => { return new Send_MovieMsg(); });
        }

        protected override void VAddListenerToICommandManagerPtr()
        {
            base.VAddListenerToICommandManagerPtr();
            CommandManager.GetIns().VAddListener(sendMsg, (int)CommandType.eCmdType_MovieSendMsg);
        }

        /// <summary>
        /// Removes the listener added by VAddListenerToICommandManagerPtr.
        /// </summary>
        protected override void VRemoveListenerToICommandManagerPtr()
        {
            base.VRemoveListenerToICommandManagerPtr();
            CommandManager.GetIns().VRemoveListener(sendMsg, (int)CommandType.eCmdType_MovieSendMsg);
        }

        private void sendMsg(IEngineCommandDataPtr cmd)
        {
            // Cast to Send_MovieMsg, the type the registered factory builds for this command.
            Send_MovieMsg reqmsg = (Send_MovieMsg)cmd;
            SendMoviePlay(reqmsg.name);
        }


        public override bool VHandleMessage(CommandSys msCommandSys)
        {
            // Reports every server message as not handled.
            return false;
        }

        public void SendMoviePlay(string name)
        {
            RequestCommand msg = new RequestCommand();
            // Payload order matters: protocol id first, then the name.
            msg.add((int)MovieNteProto.CMD_MOVIE_NTF_SERVER_ENTER);
            msg.add(name);
            Net.VSendMessage(msg);
        }


    }
}
