/*
 * Builds a binary request packet in a MemoryStream. The constructor writes a 2-byte and a 4-byte
 * header, and the add overloads append fields with multi-byte numbers in reversed byte order.
 * getbuff then writes the total length into the 4 bytes at offset 2 before returning the stream.
 */
using System;
using System.Text;
using System.IO;

namespace MelroLix.ARpg.Net{
	/// <summary>
	/// 封装向服务器请求接口
	/// </summary>
	public partial class RequestCommand{

		/*封包格式
		 归属功能模组范围	//一级范围
		 子范围			二级范围
		 包长			四字节
		 命令顺序		全服唯一
		 请求ID			二字节
		 正文
		 校验和(保留)	四字节
		 */
		//写入流
		private BinaryWriter _buffer;
		//内存流
		private Stream _stream = new MemoryStream();
		//包体ID
		public int requestID=-1;

		public RequestCommand(){
			_buffer = new BinaryWriter(_stream, Encoding.UTF8);
			//二级分支
			this.add((short)127);
			//大范围

			int type=10;
			add(type);

			// add(int) keeps the first int it writes as requestID, and the header int 10 would
			// otherwise be taken; resetting here makes the caller's first int the ID.
			requestID=-1;

		}

		public void add(string field){
			field = field.Trim();		//去掉字符串两端的空格、制表符、换行
			byte[] items=Encoding.UTF8.GetBytes(field);
			// The prefix is the UTF-8 byte count, not the character count; above 32767 bytes the
			// cast to short wraps.
			short len=(short)items.Length;
			this.add(len);		//字符串长度
			_buffer.Write(items);
		}

		public void add(short field){
			byte[] items = BitConverter.GetBytes(field);
			_buffer.Write(items[1]);
			_buffer.Write(items[0]);
		}
		public void add(byte field){
			_buffer.Write(field);
		}
		public void add(sbyte field){
			_buffer.Write(field);
		}
		public void add(int field){
			if(requestID==-1){
				requestID=field;
			}
			byte[] items = BitConverter.GetBytes(field);
			_buffer.Write(items[3]);
			_buffer.Write(items[2]);
			_buffer.Write(items[1]);
			_buffer.Write(items[0]);
		}
		public void add(long field){
			byte[] items = BitConverter.GetBytes(field);
			_buffer.Write(items[7]);
			_buffer.Write(items[6]);
			_buffer.Write(items[5]);
			_buffer.Write(items[4]);
			_buffer.Write(items[3]);
			_buffer.Write(items[2]);
			_buffer.Write(items[1]);
			_buffer.Write(items[0]);
		}

		public void add(bool field){
			_buffer.Write(field);
		}
		public void add(float field){
			byte[] items=BitConverter.GetBytes(field);
			_buffer.Write(items[3]);
			_buffer.Write(items[2]);
			_buffer.Write(items[1]);
			_buffer.Write(items[0]);
		}
		/// <summary>
		/// Seeks to offset 2, writes the stream length there, then seeks back to the end so later
		/// adds append; a 30-byte packet gets 00 00 00 1E at bytes 2 to 5.
		/// </summary>
		private void CompLen(){
			int lenPtr=2;					//长度指针
			int len=(int)_stream.Length;
			_buffer.Seek(lenPtr,SeekOrigin.Begin);
			add(len);
			_buffer.Seek(len, SeekOrigin.Begin);
		}

		/// <summary>
		/// The stream comes back with its position at the end, so a reader must set Position to 0
		/// first.
		/// </summary>
		public Stream getbuff(){
			CompLen();
			return _stream;
		}
	}
}
