/*
 * Converts Unity vectors, bounds and colours to fixed-size byte arrays and reads them back from an
 * offset in a larger buffer. Each getBytes overload pairs with a To* reader that uses the same
 * layout, so a value written at offset n is read back by the reader at n. Floats take four bytes
 * each through BitConverter, so their byte order is that of the running machine, while colours are
 * four raw bytes.
 */
using System;
using UnityEngine;

class BitHelper
{
    public static byte[] getBytes(Vector2 pos)
    {
        // x fills bytes 0-3 and y fills bytes 4-7.
        byte[] buf = new byte[8];
        BitConverter.GetBytes(pos.x).CopyTo(buf, 0);
        BitConverter.GetBytes(pos.y).CopyTo(buf, 4);
        return buf;
    }

    /// <summary>
    /// Reads two floats at pos and pos + 4, so the buffer must hold at least pos + 8 bytes or
    /// BitConverter throws.
    /// </summary>
    public static Vector2 ToVector2(byte[] buf, int pos)
    {
        Vector2 vt;
        vt.x = BitConverter.ToSingle(buf, pos);
        vt.y = BitConverter.ToSingle(buf, pos + 4);
        return vt;
    }

    public static byte[] getBytes(Vector3 pos)
    {
        byte[] buf = new byte[12];
        BitConverter.GetBytes(pos.x).CopyTo(buf, 0);
        BitConverter.GetBytes(pos.y).CopyTo(buf, 4);
        BitConverter.GetBytes(pos.z).CopyTo(buf, 8);
        return buf;
    }

    public static Vector3 ToVector3(byte[] buf, int pos)
    {
        Vector3 vt;

        vt.x = BitConverter.ToSingle(buf, pos);

        vt.y = BitConverter.ToSingle(buf, pos + 4);

        vt.z = BitConverter.ToSingle(buf, pos + 8);

        return vt;
    }

    public static byte[] getBytes(Vector4 pos)
    {
        byte[] buf = new byte[16];
        BitConverter.GetBytes(pos.x).CopyTo(buf, 0);
        BitConverter.GetBytes(pos.y).CopyTo(buf, 4);
        BitConverter.GetBytes(pos.z).CopyTo(buf, 8);
        BitConverter.GetBytes(pos.w).CopyTo(buf, 12);
        return buf;
    }

    public static Vector4 ToVector4(byte[] buf, int pos)
    {
        Vector4 vt;
        vt.x = BitConverter.ToSingle(buf, pos);
        vt.y = BitConverter.ToSingle(buf, pos + 4);
        vt.z = BitConverter.ToSingle(buf, pos + 8);
        vt.w = BitConverter.ToSingle(buf, pos + 12);
        return vt;
    }

    public static byte[] getBytes(Bounds bound)
    {
        // Center fills bytes 0-11 and size fills 12-23, each as a 12-byte Vector3, and ToBounds
        // reads the same split.
        byte[] buf = new byte[24];
        getBytes(bound.center).CopyTo(buf, 0);
        getBytes(bound.size).CopyTo(buf, 12);
        return buf;
    }

    public static Bounds ToBounds(byte[] bytes, int pos)
    {
        Bounds bound = new Bounds(ToVector3(bytes, pos), ToVector3(bytes, pos + 12));
        return bound;
    }

    public static byte[] getBytes(Color32 color)
    {
        byte[] buf = new byte[4];
        // Stored in a, r, g, b order rather than Color32's r, g, b, a field order, and ToColor32
        // must read the same order.
        buf[0] = color.a;
        buf[1] = color.r;
        buf[2] = color.g;
        buf[3] = color.b;
        return buf;
    }

    public static Color32 ToColor32(byte[] buf, int pos)
    {
        Color32 c1 = new Color32();
        c1.a = buf[pos];
        c1.r = buf[pos + 1];
        c1.g = buf[pos + 2];
        c1.b = buf[pos + 3];
        return c1;
    }
}
