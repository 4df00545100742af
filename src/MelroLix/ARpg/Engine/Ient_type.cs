namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Sprite types (SpiritInfo.Type) with a player body: the players (own and remote share the
    /// player type) and the robot, a copy of a player.
    /// </summary>
    public enum Ient_type
    {
        ient_player = 0x00,
        ient_remoteplayer = 0x00,
        ient_op = 0x0B,
    }
}
