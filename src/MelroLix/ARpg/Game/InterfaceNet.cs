/*
 * Declares a network contract: connect by ip and port, disconnect, send a RequestCommand, tick
 * with a count limit, and register message and connect callbacks.
 */
using UnityEngine;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    public interface InterfaceNet
    {
        bool VConnect(string ip,int port);
        bool VDisconnect();
        bool VSendMessage(RequestCommand iSendMessage);

        void VTick(uint nLimitedCount);
        void VRelease();

        bool ConnectStatus { get; }

        void SetHandleMessage(HandleMessage handleMessage);
        void SetHandleConnected(HandleConnected handleConnected);
    }
}
