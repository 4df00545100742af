using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Moves of the sprites in view (MoveNetLogic consumes them). Both are in FuncManager's
    /// important list, so they skip the receive queue.
    /// </summary>
    public class NetMoveBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //精灵移动
            11106,
            //精灵停止移动
            11112};
        }

        //精灵移动: sprite type, id, walktype, then the walktype's fields
        public void Recevie11106()
        {
            Command_ServerSpriteMoveBack cmd = new Command_ServerSpriteMoveBack();
            cmd.cmd = 11106;
            cmd.Data.Type = this.ReadByte();
            cmd.Data.IndexID = this.ReadInt();
            cmd.walktype = this.ReadByte();
            switch ((Command_ServerSpriteMoveBack.WalkType)cmd.walktype)
            {
                case Command_ServerSpriteMoveBack.WalkType.Jump:
                case Command_ServerSpriteMoveBack.WalkType.MoveTo:
                    // Start tile, then end tile, each turned into its centre.
                    cmd.startpos = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                    cmd.endpos = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                    break;
                case Command_ServerSpriteMoveBack.WalkType.Walk:
                    ReadPath(cmd.Data.m_path);
                    break;
                case Command_ServerSpriteMoveBack.WalkType.Dash:
                    cmd.endpos = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                    break;
                case Command_ServerSpriteMoveBack.WalkType.Fly:
                    cmd.flyMountSpeed = this.ReadShort();
                    cmd.flyMountId = this.ReadString();
                    // A byte count of points, each x, z and then the height, as in Recevie11201.
                    int count = this.ReadByte();
                    for (int i = 0; i < count; i++)
                    {
                        Vector3 p = new Vector3(this.ReadShort() + 0.5f, 0, this.ReadShort() + 0.5f);
                        p.y = this.ReadShort();
                        cmd.list_points.Add(p);
                    }
                    break;
                case Command_ServerSpriteMoveBack.WalkType.FlyWithoutArrivedMoveBack:
                    cmd._currDirNormalize.x = this.ReadFloat();
                    cmd._currDirNormalize.z = this.ReadFloat();
                    break;
            }
            RegisterCommand(cmd);
        }

        //精灵停止移动: sprite id and the tile it stands on
        public void Recevie11112()
        {
            Command_ServerSpriteStopBack cmd = new Command_ServerSpriteStopBack();
            cmd.cmd = 11112;
            cmd.spriteid = this.ReadInt();
            cmd.PlayerPosX = this.ReadShort();
            cmd.PlayerPosY = this.ReadShort();
            RegisterCommand(cmd);
        }

        /// <summary>
        /// The packed path of Recevie11201: start tile, step count, then two 4-bit PATH_DIR codes
        /// a byte. Nodes are in path units (10 a tile).
        /// </summary>
        private void ReadPath(List<Node> path)
        {
            Node pos = new Node();
            pos.x = this.ReadShort() * 10;
            pos.y = this.ReadShort() * 10;
            path.Add(pos);
            byte pathsize = this.ReadByte();
            int bytes = (pathsize / 2) + (pathsize % 2);
            int step = 0;
            for (int i = 0; i < bytes; i++)
            {
                int xy = this.ReadByte();
                pos = Step((xy & 0xF0) >> 4, pos);
                path.Add(pos);
                step++;
                if (step < pathsize)
                {
                    pos = Step(xy & 0x0F, pos);
                    path.Add(pos);
                    step++;
                }
            }
        }

        private Node Step(int direction, Node last)
        {
            Node next = new Node();
            next.x = last.x;
            next.y = last.y;
            switch ((PATH_DIR)direction)
            {
                case PATH_DIR.DOWNLEFT: next.x -= 10; next.y += 10; break;
                case PATH_DIR.DOWN: next.y += 10; break;
                case PATH_DIR.DOWNRIGHT: next.x += 10; next.y += 10; break;
                case PATH_DIR.RIGHT: next.x += 10; break;
                case PATH_DIR.UPRIGHT: next.x += 10; next.y -= 10; break;
                case PATH_DIR.UP: next.y -= 10; break;
                case PATH_DIR.UPLEFT: next.x -= 10; next.y -= 10; break;
                default: next.x -= 10; break;
            }
            return next;
        }
    }
}
