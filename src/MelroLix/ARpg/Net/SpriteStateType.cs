namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Recevie14006 reads one bool per sprite state; SpiritInfo.SPRITE_SPECIAL_STATE holds the
    /// same eight.
    /// </summary>
    public enum SpriteStateType
    {
        SPRITE_STATE_TOTAL = 8,
    }
}
