/*
 * Obstacle blocks sent by message 27004: a type byte, a count, and one key per entry cut to its
 * first two underscore-separated parts.
 */
using System.Collections.Generic;

namespace MelroLix.ARpg.Net
{
    //机关-障碍块变换
    public class Command_MechainmAddBlock : CommandSys {
        public byte blockType;
        public int size;
        public List<string> blockList = new List<string>();
    }
}
