using MelroLix.ARpg.GameInfo;

/// <summary>
/// Game parameters: the Unity layers.
/// </summary>
public class GameParamConfig
{
    public enum ELayers
    {
        Elayers_UI = (int)LayerType.UI,
    }
}
