/// <summary>
/// Unity layers of models shown in windows.
/// </summary>
public enum TUILayer
{
    TUILAYER_UIMODEL = 19,
}
