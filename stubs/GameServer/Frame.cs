// Stand-in for the game's servers (see Program.cs): the frame both sides of the game connection
// use. A frame is a 2-byte marker 127, a 4-byte frame size (header included), a 4-byte message
// code, then the payload: 10 header bytes, all numbers big-endian (RequestCommand writes it,
// FuncManager.ProcNetMessage reads it).
using System;
using System.IO;

namespace GameServer
{
    public static class Frame
    {
        public const short Marker = 127;
        public const int HeaderSize = 10;

        public static byte[] Build(int id, byte[] payload)
        {
            MemoryStream s = new MemoryStream();
            WriteBigEndian(s, BitConverter.GetBytes(Marker));
            WriteBigEndian(s, BitConverter.GetBytes(HeaderSize + payload.Length));
            WriteBigEndian(s, BitConverter.GetBytes(id));
            s.Write(payload, 0, payload.Length);
            return s.ToArray();
        }

        /// <summary>
        /// Writes the bytes of a little-endian BitConverter result in network order.
        /// </summary>
        public static void WriteBigEndian(Stream s, byte[] littleEndian)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(littleEndian);
            }
            s.Write(littleEndian, 0, littleEndian.Length);
        }

        /// <summary>
        /// Reads one frame; false at the end of the stream. A wrong marker or size throws.
        /// </summary>
        public static bool Read(Stream s, out int id, out byte[] payload)
        {
            id = 0;
            payload = null;
            byte[] header = new byte[HeaderSize];
            int got = ReadFully(s, header, 0);
            if (got == 0)
            {
                return false;
            }
            if (got < HeaderSize)
            {
                throw new EndOfStreamException("frame header cut short");
            }
            int marker = (header[0] << 8) | header[1];
            int size = (header[2] << 24) | (header[3] << 16) | (header[4] << 8) | header[5];
            id = (header[6] << 24) | (header[7] << 16) | (header[8] << 8) | header[9];
            if (marker != Marker || size < HeaderSize)
            {
                throw new InvalidDataException("not a frame: marker " + marker + ", size " + size);
            }
            payload = new byte[size - HeaderSize];
            if (ReadFully(s, payload, 0) < payload.Length)
            {
                throw new EndOfStreamException("frame payload cut short");
            }
            return true;
        }

        private static int ReadFully(Stream s, byte[] buffer, int offset)
        {
            int total = offset;
            while (total < buffer.Length)
            {
                int n = s.Read(buffer, total, buffer.Length - total);
                if (n == 0)
                {
                    break;
                }
                total += n;
            }
            return total - offset;
        }
    }
}
