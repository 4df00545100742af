namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Unity layers of the scene: the walkable ground and the effects.
    /// </summary>
    public enum EngineLayer
    {
        Terrain = 12,
        Effect = 13,
    }
}
