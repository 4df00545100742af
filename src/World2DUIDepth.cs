/// <summary>
/// Panel depth offsets (BaseUIWindowManager.nUIdepth) of full-screen windows.
/// </summary>
public enum World2DUIDepth
{
    YinDao = 3,
}
