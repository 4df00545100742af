/// <summary>
/// Unity layers of windows; NGUI windows are drawn by the UI camera on layer 19.
/// </summary>
public enum Layer
{
    NGUI = 19,
}
