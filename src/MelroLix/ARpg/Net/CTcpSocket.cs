using System;
using System.IO;
using System.Net.Sockets;
using Functions;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The client's one TCP connection to the game server.
    /// Outgoing: each RequestCommand is sent as the frame it builds (short 127, int frame size,
    /// int message code, payload, all big-endian).
    /// Incoming: VTick reads what has arrived into the current buffer after any bytes carried
    /// over (refreadpos) and hands it to FuncManager.OnReadStream, which cuts the same frames,
    /// queues them for the TNetBack handlers and copies an incomplete frame to the start of the
    /// next buffer. The handlers' commands then come back through NetWorkMessageResp and VTick
    /// passes them to the HandleMessage that the current module set.
    /// </summary>
    public class CTcpSocket : InterfaceNet
    {
        /// <summary>
        /// A frame longer than one buffer is dropped by FuncManager.
        /// </summary>
        private const int BUFFER_SIZE = 256 * 1024;

        private static CTcpSocket g_inst = null;

        /// <summary>
        /// Count of bytes that FuncManager carried over to the start of the next buffer.
        /// </summary>
        public int refreadpos = 0;

        private Socket m_socket = null;
        private byte[][] m_buffers = new byte[][] { new byte[BUFFER_SIZE], new byte[BUFFER_SIZE] };
        private int m_iCurBuffer = 0;
        private HandleMessage m_handleMessage = null;
        private HandleConnected m_handleConnected = null;

        /// <summary>
        /// The handlers are created with the socket, so every message code is known before the
        /// first connect.
        /// </summary>
        public static CTcpSocket GetInst()
        {
            if (g_inst == null)
            {
                g_inst = new CTcpSocket();
                FuncManager.GetInst().RegistFunctions();
            }
            return g_inst;
        }

        public byte[] GetCurrentBuffer()
        {
            return m_buffers[m_iCurBuffer];
        }

        public byte[] GetNextBuffer()
        {
            return m_buffers[1 - m_iCurBuffer];
        }

        public bool ConnectStatus
        {
            get { return m_socket != null && m_socket.Connected; }
        }

        public bool ClientISConnect()
        {
            return ConnectStatus;
        }

        /// <summary>
        /// Connects synchronously; an earlier connection is closed first. ip may be a host name.
        /// </summary>
        public bool VConnect(string ip, int port)
        {
            CloseConnect();
            try
            {
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.NoDelay = true;
                socket.Connect(ip, port);
                m_socket = socket;
            }
            catch (Exception)
            {
                return false;
            }
            if (m_handleConnected != null)
            {
                m_handleConnected();
            }
            return true;
        }

        public bool VDisconnect()
        {
            CloseConnect();
            return true;
        }

        /// <summary>
        /// Drops the connection and whatever part of a frame was waiting for its rest.
        /// </summary>
        public void CloseConnect()
        {
            if (m_socket != null)
            {
                try
                {
                    m_socket.Shutdown(SocketShutdown.Both);
                }
                catch (Exception)
                {
                }
                m_socket.Close();
                m_socket = null;
            }
            refreadpos = 0;
        }

        public bool VSendMessage(RequestCommand iSendMessage)
        {
            if (iSendMessage == null || !ConnectStatus)
            {
                return false;
            }
            Stream stream = iSendMessage.getbuff();
            byte[] data = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(data, 0, data.Length);
            try
            {
                m_socket.Send(data);
            }
            catch (Exception)
            {
                CloseConnect();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads what has arrived, then passes at most nLimitedCount queued commands to the
        /// message handler. Without a handler the commands wait in the queue.
        /// </summary>
        public void VTick(uint nLimitedCount)
        {
            Receive();
            if (m_handleMessage == null)
            {
                return;
            }
            uint count = 0;
            while (count < nLimitedCount && NetWorkMessageResp.CmdlistCount() > 0)
            {
                m_handleMessage(NetWorkMessageResp.CmdlistDequeue());
                count++;
            }
        }

        private void Receive()
        {
            try
            {
                while (m_socket != null && m_socket.Available > 0)
                {
                    byte[] buffer = GetCurrentBuffer();
                    int n = m_socket.Receive(buffer, refreadpos, buffer.Length - refreadpos, SocketFlags.None);
                    int end = refreadpos + n;
                    refreadpos = 0;
                    FuncManager.GetInst().OnReadStream(buffer, end);
                    // A split frame now starts the other buffer; the next read appends to it.
                    if (refreadpos > 0)
                    {
                        m_iCurBuffer = 1 - m_iCurBuffer;
                    }
                }
                // Readable with nothing to read means the server closed the connection.
                if (m_socket != null && m_socket.Poll(0, SelectMode.SelectRead) && m_socket.Available == 0)
                {
                    CloseConnect();
                }
            }
            catch (SocketException)
            {
                CloseConnect();
            }
        }

        /// <summary>
        /// Drops the handlers of the module being left; the connection stays for the next module
        /// (GameLogin releases it on 10008 and still sends 10009 on it).
        /// </summary>
        public void VRelease()
        {
            m_handleMessage = null;
            m_handleConnected = null;
        }

        public void SetHandleMessage(HandleMessage handleMessage)
        {
            m_handleMessage = handleMessage;
        }

        public void SetHandleConnected(HandleConnected handleConnected)
        {
            m_handleConnected = handleConnected;
        }
    }
}
