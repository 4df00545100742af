/*
 * Lays out an int key, a float value and a long Experience sequentially, in declaration order.
 */
using System.Runtime.InteropServices;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Net
{
    [StructLayout(LayoutKind.Sequential)]
    public struct _Sprite_Attribute
    {
        public int key;
        public float _value;																
        public long Experience;
    }

}
