/*
 * Base class for server message handlers. On construction it asks the subclass for its message IDs
 * through RegistMsg and registers itself with the shared FuncManager for each ID that has a
 * matching Recevie method. Subclass handlers parse their payload with the Read helpers, which all
 * pull from the public reader field and decode multi-byte numbers as big-endian. RegisterCommand
 * forwards parsed command objects to the same FuncManager.
 */
using UnityEngine;

using System;
using System.IO;

using Functions;
using MelroLix.ARpg.Net;

using System.Reflection;

namespace MelroLix.ARpg.Net
{
    public class TNetBack
    {
        private FuncManager m_FuncManager;

        public TNetBack()
        {
            m_FuncManager = FuncManager.GetInst();
            RegistMsgID();
        }

        /// <summary>
        /// Subclasses override this to list their message IDs. It is called from the base
        /// constructor, before any subclass constructor body runs, so an override must not depend
        /// on subclass fields set there.
        /// </summary>
        public virtual int[] RegistMsg() { return new int[] { }; }    
        private void RegistMsgID()
        {
            int[] msgIDList = RegistMsg();

            Type t = this.GetType();
     
            foreach (int msgID in msgIDList)
            {
                // An ID is registered only if the concrete type has a public method named Recevie
                // followed by the ID. IDs without one are skipped silently.
                MethodInfo mi = t.GetMethod("Recevie" + msgID);
                if (mi == null)
                    continue;
                m_FuncManager.RegistMsg(msgID, this);					
            }
        }

        public void RegisterCommand(CommandSys cmd)
        {
            m_FuncManager.RegisterCommand(cmd);
        }
        /// <summary>
        /// 读取一个短型整数
        /// </summary>
        public short ReadShort()
        {            
            short d = 0;
            // The two bytes are swapped before BitConverter, so they are read as big-endian. For
            // example, bytes 01 02 give 258 on a little-endian host.
            byte[] b = reader.ReadBytes(2);
            byte[] data = new byte[2];
            data[0] = b[1];
            data[1] = b[0];
            d=BitConverter.ToInt16(data, 0);
            return d;
        }

        /// <summary>
        /// 读取一个简型整数
        /// </summary>
        public byte ReadByte()
        {            
           return reader.ReadByte();
        }
        /// <summary>
        /// 读取一个简型整数
        /// </summary>
        public sbyte ReadSbyte()
        {
            return reader.ReadSByte();
        }


        /// <summary>
        /// 读取一个字符串
        /// </summary>
        public string ReadString()
        {
            // Strings are a two-byte big-endian length followed by that many UTF-8 bytes.
            int len = this.ReadShort();
            byte[] nameData = new byte[len];
            nameData = reader.ReadBytes(len);
            string name = System.Text.Encoding.UTF8.GetString(nameData);
            return name;
        }

        /// <summary>
        /// 读取一个长整数
        /// </summary>
        public long ReadLong()
        {
            long d = 0;
            byte[] b = reader.ReadBytes(8);
            byte[] data = new byte[8];
            data[0] = b[7];
            data[1] = b[6];
            data[2] = b[5];
            data[3] = b[4];
            data[4] = b[3];
            data[5] = b[2];
            data[6] = b[1];
            data[7] = b[0];
            d = BitConverter.ToInt64(data, 0);
            return d;
        }
             public Double ReadDouble()
        {
            Double d = 0;
            byte[] b = reader.ReadBytes(8);
            byte[] data = new byte[8];
            data[0] = b[7];
            data[1] = b[6];
            data[2] = b[5];
            data[3] = b[4];
            data[4] = b[3];
            data[5] = b[2];
            data[6] = b[1];
            data[7] = b[0];
            d = BitConverter.ToDouble(data, 0);
            return d;
        }
        /// <summary>
        /// 读取一个布尔值
        /// </summary>
        public bool ReadBool()
        {
            return reader.ReadBoolean();
        }

        /// <summary>
        /// 读取一个整数
        /// </summary>
        /// <returns></returns>
        public int ReadInt()
        {
            // This applies the same byte reversal over four bytes, so 00 00 01 2C decodes to 300.
            int d = 0;
            byte[] b = reader.ReadBytes(4);
            byte[] data = new byte[4];
            data[0] = b[3];
            data[1] = b[2];
            data[2] = b[1];
            data[3] = b[0];
            d = BitConverter.ToInt32(data, 0);
            return d;
        }

        public float ReadFloat()
        {
            float d = 0;
            byte[] b = reader.ReadBytes(4);
            byte[] data = new byte[4];
            data[0] = b[3];
            data[1] = b[2];
            data[2] = b[1];
            data[3] = b[0];
            d = BitConverter.ToSingle(data, 0);
            return d;
        }

        /// <summary>
        /// Must be assigned before any Read helper runs. Every helper pulls from it, so all reads
        /// in a handler advance one shared position.
        /// </summary>
        public BinaryReader reader;
    }
    
}
