/*
 * Pairs a GameObject socket with a float DotCos in one value-type struct.
 */
using UnityEngine;

namespace MelroLix.ARpg.Engine
{
    public struct SocketRef
    {
        public UnityEngine.GameObject socket;
        public float DotCos;
    }
}
