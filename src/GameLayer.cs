using MelroLix.ARpg.GameInfo;

/// <summary>
/// Unity layers of the game's objects.
/// </summary>
public enum GameLayer
{
    LM_UI = (int)LayerType.UI,
}
