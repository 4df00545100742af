/*
 * Parses framed big-endian messages out of a received byte buffer and hands each one to a
 * registered handler object through reflection. OnReadStream wraps the buffer in the static reader
 * that all the Read* helpers share. ProcNetMessage then walks the frames: a 2-byte marker, a
 * 4-byte total size, a 4-byte command id and the body. Bodies for registered ids go to
 * receiveQueue, or to an action queue when the id is in importantMessageList, and a trailing
 * partial frame is copied into the network layer's next buffer. GetInst hooks CheckTask and
 * ReceiveMessages into ZLib.Tick, and those two drain the queues through ReceivedMessage.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using MelroLix.ARpg.Net;
using System.Reflection;
using System.Collections.Generic;

namespace Functions
{
    /// <summary>
    /// 功能管理器
    /// </summary>
    public class FuncManager
    {
        public delegate void AnalyzerHandler();
        private static FuncManager g_inst = null; //单件

        public string[] string_param;	//用于通用解析的字符应变量
        /// <summary>
        /// Shared by every static Read* helper and replaced on each OnReadStream call, so these
        /// helpers read from the buffer currently being parsed.
        /// </summary>
        private static BinaryReader reader;

        /// <summary>
        /// Ids listed here skip receiveQueue; CheckImportantMsg wraps them as actions, and
        /// CheckTask runs every queued action in one pass.
        /// </summary>
        static readonly int[] importantMessageList = {11106, 11012, 11112,
            40302, };

        /// <summary>
        /// Ids listed here also set IsNeedImneduately, so the next CheckTask drains the whole
        /// receiveQueue before it runs the queued actions.
        /// </summary>
        static readonly int[] isNeedExecuteAllList = {
            
        };

        /// <summary>
        /// 接收网络消息队列 
        /// </summary>
        public static SafeQueue<RecevieMessage> receiveQueue = new SafeQueue<RecevieMessage>();
        /// <summary>
        /// 处理消息队列
        /// </summary>
        static SafeQueue<Action> queue = new SafeQueue<Action>(); 

        /// <summary>
        /// Set by CheckImportantMsg and cleared by CheckTask once it has drained receiveQueue
        /// completely.
        /// </summary>
        static bool IsNeedImneduately = false;

        /// <summary>
        /// Counts frames that were complete and had a size above 6, incremented just before each is
        /// dispatched.
        /// </summary>
        public static int eventid = 0;
        
        /// <summary>
        /// Lazily creates the single instance; the two Tick hooks are added only on that first
        /// creation, so later calls do not register duplicates.
        /// </summary>
        public static FuncManager GetInst()
        {
            if (g_inst == null)
            {
                g_inst = new FuncManager();
                ZLib.Tick.AddUpdate(CheckTask);//添加任务处理
                ZLib.Tick.AddUpdate(ReceiveMessages);
            }
            return g_inst;

        }
        /// <summary>
        /// 所有的消息解析回调函数
        /// </summary>
        public Dictionary<int, TNetBack> MainAnalyzer = new Dictionary<int, TNetBack>();
        /// <summary>
        /// Number of valid bytes in the current stream, as passed to OnReadStream; parsing never
        /// reads past it.
        /// </summary>
        private int buffercount = 0;
        /// <summary>
        /// Stream offset where the current frame starts; adding a frame's size gives the offset
        /// where the next frame should begin.
        /// </summary>
        private int rdmsg = 0;

        #region 功能注册
        /// <summary>
        /// The constructed objects are not stored here, so each line has an effect only through
        /// what its constructor does.
        /// </summary>
        public void RegistFunctions()
        {
            new NetLoginBack();//登录流程	

            new NetViewBack();//接收游客	

            new NetMoveBack();//移动

            new NetSkillBack();//角色技能	

            new NetDeathReliveBack();//死亡与复活	

            new NetDouHunBack();//斗魂系统	

            new NetTaskBack();//任务

            new NetChatBack();//聊天功能

            new NetBackPackItemBack();//背包功能

            new NetAnOtherFireBack();//其他玩家接收

            new NetMountBack();//骑乘系统

            new NetDropItemBack();//击杀掉落

            new NetTeamBack();//组队系统	

            new NetFriendBack();//好友系统	

            new NetSceneBack();//场景		

            new NetActivityBack();//活动		

            new NetMessageBack();//消息弹窗	

            new NetSpriteStateBack();//buff状态	

            new NetOtherBack();//接收新坐骑处理	

            new NetNewEquipBack();//装备强化升级
            new NetNaJieBack();//纳戒
            new NetFuBenJieSuanBack();//副本结算

            new NetInstZoneBack();//分区系统

            new NetKuaFuBack();//跨服战

            new NetRankingBack();//角色排行榜

            new NetInstZoneBack();//分区系统处理
            new NetFengYunBangBack();  // 风云榜处理
            new NetSetWindowBack();  // 窗口设置 处理
            new NetMovie();
            new NetDouYiBack();
            new NetBaiTanBack();

            new NetDouYiBack();//天榜接收

            new NetJiaZuBack();//家族
            new NetJiangLIBack();//奖励
            new NetXuanShangBack();//悬赏轮回
            new NetWorldBossBack();//世界BOSS
            new NetMailBack();//邮件
            new NetHongYanBack();//红颜系统
            new NetQiYuBack();//奇遇系统
            new NetChengHaoBack();//称号系统
            new NetYunBiaoBack();//运镖系统
            new NetFieldFightBack();//历劫试炼
            new NetUnlockNewSystemBack();
            new NetRedPacketBack();//红包
            new NetJiaZuBossBack();//家族BOSS
            new NetPersonalChallengeBack();//个人挑战

            
        }

        /// <summary>
        /// 功能注册函数
        /// </summary>
        /// <param name="id">功能id</param>
        /// <param name="callBack">注册回调函数</param>
        /// <param name="back">回调网络接收管理类</param>
        public void RegistFunctions(int id, AnalyzerHandler callBack, TNetBack back)
        {
        }

        /// <summary>
        /// 功能注册函数
        /// </summary>
        /// <param name="msgID">消息id</param>
        /// <param name="back">回调网络接收管理类</param> 
        public void RegistMsg(int msgID, TNetBack back)
        {
            // A later registration for the same id replaces the earlier handler instead of
            // throwing.
            if (MainAnalyzer.ContainsKey(msgID))
                MainAnalyzer[msgID] = back;
            else
                MainAnalyzer.Add(msgID, back);
        }

        #endregion

        #region 逻辑处理
        void ProcNetMessage()
        {
            // Resets to 0 because OnReadStream always starts a fresh reader at position 0.
            rdmsg = 0;
            while (reader.BaseStream.Position < buffercount)
            {
                // If fewer than 6 bytes remain, not even the marker and size can be read, so those
                // bytes are carried to the start of the next buffer and parsing stops.
                long length = buffercount - reader.BaseStream.Position;
                // 小于消息头长度
                if (length < 6)
                {
                    byte[] curBuffer = NetWorkMessageResp.GetClientNet().GetCurrentBuffer();
                    byte[] nextBuffer = NetWorkMessageResp.GetClientNet().GetNextBuffer();
                    for (int i = 0; i < length; i++)
                    {
                        nextBuffer[i] = curBuffer[reader.BaseStream.Position + i];
                    }
                    // Tells the network layer how many carried bytes sit at the front of the next
                    // buffer, for example 4 when only 4 bytes were left.
                    NetWorkMessageResp.GetClientNet().refreadpos = (int)length;
                    return;
                }

                // Every frame must start with the marker 127; any other value abandons the rest of
                // this buffer with nothing carried over.
                int msgClean = ReadShort();
                if (msgClean != 127)
                    break;
                int size = ReadInt();
                // The size counts the whole frame, including the 6-byte marker and size fields. A
                // value of 6 or less cannot hold a command id, so the code scans ahead in 2-byte
                // steps for the next marker.
                if (size <= 6)
                {
                    //原地等待传输完毕
                    bool foundHead = false;
                    while (reader.BaseStream.Position + 2 <= buffercount)
                    {
                        if (ReadShort() == 127)
                        {
                            foundHead = true;
                            break;
                        }
                    }
                    if (!foundHead)
                        break;
                    // Steps back over the marker just found so that the next loop pass reads it
                    // again as a frame start, and records that position as the new frame start.
                    reader.BaseStream.Position -= 2;
                    rdmsg = (int)reader.BaseStream.Position;
                    continue;
                }

                length = buffercount - reader.BaseStream.Position;
                // 小于消息长度
                if (length < (size - 6))
                {
                    byte[] curBuffer = NetWorkMessageResp.GetClientNet().GetCurrentBuffer();
                    byte[] nextBuffer = NetWorkMessageResp.GetClientNet().GetNextBuffer();
                    // A frame larger than the next buffer could never fit there, so parsing stops
                    // without carrying it.
                    if (size > nextBuffer.Length)
                        break;
                    for (int i = 0; i < length + 6; i++)
                    {
                        nextBuffer[i] = curBuffer[reader.BaseStream.Position + i - 6];
                    }
                    NetWorkMessageResp.GetClientNet().refreadpos = (int)length + 6;
                    return;
                }

                int cmdID = ReadInt();
                FuncManager.eventid++;
                bool bError = false;
                try
                {
                    if (MainAnalyzer.ContainsKey(cmdID))
                    {
                        // The body is size - 10 bytes, after the 2-byte marker, 4-byte size and
                        // 4-byte id. For example, size 30 gives a 20-byte body.
                        byte[] buf = reader.ReadBytes(size - 10);
                        // Important messages have already been queued as actions by
                        // CheckImportantMsg; only the other messages go to receiveQueue.
                        if(!CheckImportantMsg(cmdID, buf))
                        {
                            RecevieMessage rev = new RecevieMessage();
                            rev.id = cmdID;
                            rev.content = buf;
                            receiveQueue.Enqueue(rev);
                        }
                    }
                    else
                    {
                        // Skips the size - 10 body bytes of a frame whose id has no handler.
                        for (int i = 10; i < size; i++)
                            ReadByte();
                    }
                }
                catch (Exception)
                {
                    // For example, size 8 makes size - 10 equal -2, so ReadBytes throws; the
                    // finally block still moves to the end of the frame.
                    bError = true;
                }
                finally
                {
                    // Puts the reader back at the frame end whenever the bytes read do not match
                    // the declared size, so the next frame starts in the right place.
                    rdmsg += size;
                    if (reader.BaseStream.Position != rdmsg)
                    {
                        bError = true;
                        string errorMsg = "消息处理函数读取数据错误!" + cmdID;
                        reader.BaseStream.Position = rdmsg;
                    }

                    if (bError)
                        UnRegisterCommand(cmdID);

                }
            }
        }

        void UnRegisterCommand(int cmdID)
        {
        }

        /// <summary>
        /// nEnd is the count of valid bytes in stream. The whole buffer is parsed synchronously
        /// before this returns.
        /// </summary>
        public void OnReadStream(byte[] stream, int nEnd)
        {
            buffercount = nEnd;
            MemoryStream m = new MemoryStream(stream);
            reader = new BinaryReader(m, Encoding.UTF8);
            ProcNetMessage();
        }
        #endregion

        #region //二进制读写

        /// <summary>
        /// The stream is big-endian, so the bytes are swapped before BitConverter converts them,
        /// which gives the right value on a little-endian host.
        /// </summary>
        public static short ReadShort()
        {
            short ret = 0;
            byte[] buff = reader.ReadBytes(2);
            byte[] intBuff = new byte[2];
            intBuff[0] = buff[1];
            intBuff[1] = buff[0];
            ret = BitConverter.ToInt16(intBuff, 0);
            return ret;
        }

        public static byte ReadByte()
        {
            byte ret = reader.ReadByte();
            return ret;
        }
        public static sbyte ReadSbyte()
        {
            sbyte ret = reader.ReadSByte();
            return ret;
        }

        /// <summary>
        /// A 2-byte big-endian length prefix followed by that many UTF-8 bytes.
        /// </summary>
        public static string ReadString()
        {
            int size = ReadShort();
            byte[] buf = new byte[size];
            buf = reader.ReadBytes(size);
            string str = Encoding.UTF8.GetString(buf);
            return str;
        }

        /// <summary>
        /// Reverses all 8 bytes from big-endian order before converting.
        /// </summary>
        public static long ReadLong()
        {
            long ret = 0;
            byte[] buff = reader.ReadBytes(8);
            byte[] intBuff = new byte[8];
            intBuff[0] = buff[7];
            intBuff[1] = buff[6];
            intBuff[2] = buff[5];
            intBuff[3] = buff[4];
            intBuff[4] = buff[3];
            intBuff[5] = buff[2];
            intBuff[6] = buff[1];
            intBuff[7] = buff[0];

            ret = BitConverter.ToInt64(intBuff, 0);
            return ret;
        }

        /// <summary>
        /// Same 8-byte reversal as ReadLong, interpreted as an IEEE double.
        /// </summary>
        public static double ReadDouble()
        {
            double ret = 0;
            byte[] buff = reader.ReadBytes(8);
            byte[] intBuff = new byte[8];
            intBuff[0] = buff[7];
            intBuff[1] = buff[6];
            intBuff[2] = buff[5];
            intBuff[3] = buff[4];
            intBuff[4] = buff[3];
            intBuff[5] = buff[2];
            intBuff[6] = buff[1];
            intBuff[7] = buff[0];

            ret = BitConverter.ToDouble(intBuff, 0);
            return ret;
        }

        public static bool ReadBool()
        {
            bool ret = reader.ReadBoolean();
            return ret;
        }

        /// <summary>
        /// Reverses 4 bytes. ProcNetMessage uses this for the frame size and the command id.
        /// </summary>
        public static int ReadInt()
        {
            int ret = 0;
            byte[] buff = reader.ReadBytes(4);
            byte[] intBuff = new byte[4];
            intBuff[0] = buff[3];
            intBuff[1] = buff[2];
            intBuff[2] = buff[1];
            intBuff[3] = buff[0];

            ret = BitConverter.ToInt32(intBuff, 0);
            return ret;
        }

        public static float ReadFloat()
        {
            float ret = 0;
            byte[] buff = reader.ReadBytes(4);
            byte[] intBuff = new byte[4];
            intBuff[0] = buff[3];
            intBuff[1] = buff[2];
            intBuff[2] = buff[1];
            intBuff[3] = buff[0];
            ret = BitConverter.ToSingle(intBuff, 0);
            return ret;
        }
        #endregion

        #region 消息处理逻辑

        /// <summary>
        /// A null command is ignored; anything else is passed to NetWorkMessageResp.
        /// </summary>
        public void RegisterCommand(CommandSys cmd)
        {
            if (cmd == null)
                return;
            NetWorkMessageResp.AddCommandSys(cmd);
        }

        #endregion

        /// <summary>
        /// Runs every tick. When the flag is set it first empties receiveQueue with no time limit,
        /// then runs all queued important-message actions in order.
        /// </summary>
        public static void CheckTask()
        {
            if (IsNeedImneduately)
            {
                while (receiveQueue.Count > 0)
                {
                    RecevieMessage rev = receiveQueue.Dequeue();
                    ReceivedMessage(rev.id, rev.content);
                }

                IsNeedImneduately = false;
            }

            while (queue.Count > 0)
            {
                queue.Dequeue().Invoke();
            }
        }

        static bool isImportantMessage(int __msgCode)
        {
            return Array.IndexOf(importantMessageList, __msgCode) != -1;
        }

        static bool isNeedExecuteAll(int __msgCode)
        {
            return Array.IndexOf(isNeedExecuteAllList, __msgCode) != -1;
        }

        /// <summary>
        /// Returns true when the message has been queued here, so ProcNetMessage does not also add
        /// it to receiveQueue. The closure captures the id and the body array.
        /// </summary>
        public static bool CheckImportantMsg(int __msgCode, byte[] __data)
        {
            //重要数据需先执行
            if (isImportantMessage(__msgCode))
            {
                if (isNeedExecuteAll(__msgCode))
                {
                    IsNeedImneduately = true;
                }

                Action reciveAct = delegate() {
                    FuncManager.ReceivedMessage(__msgCode, __data);
                };

                queue.Enqueue(reciveAct);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Dispatches ordinary messages in FIFO order and stops once Time.time minus the start time
        /// reaches 0.005; any that remain wait for a later tick.
        /// </summary>
        public static void ReceiveMessages()
        {
            float Secstart = Time.time;
            while (receiveQueue.Count > 0)
            {
                RecevieMessage rev = receiveQueue.Dequeue();
                ReceivedMessage(rev.id, rev.content);
                if (Time.time - Secstart >= 0.005)
                    break;
            }
        }

        /// <summary>
        /// Looks up the public method named "Recevie" plus the id, for example Recevie11106, on the
        /// handler's runtime type, and invokes it with no arguments. The handler reads the body
        /// through the reader field set just before the call.
        /// </summary>
        static void ReceivedMessage(int __msgCode, byte[] __msgContent)
        {
            if (GetInst().MainAnalyzer.ContainsKey(__msgCode))
            {
                TNetBack reciveBack = GetInst().MainAnalyzer[__msgCode];
                if (reciveBack == null)
                {
                    return;
                }

                MemoryStream m = new MemoryStream(__msgContent);
                reciveBack.reader = new BinaryReader(m, Encoding.UTF8);
                Type type = reciveBack.GetType();
                if (type == null)
                    return;
                MethodInfo m1 = type.GetMethod("Recevie" + __msgCode);

                lock ("dd")
                {
                    if (m1 != null && reciveBack != null)
                    {
                        m1.Invoke(reciveBack, null);
                    }
                    // The reader is closed after the call even when no matching method exists.
                    reciveBack.reader.Close();
                }
                m.Close();
                m.Dispose();
            }
        }

    }
}
