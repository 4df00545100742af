/// <summary>
/// Two static properties return fixed platform strings: "android" and, for the editor, "win".
/// </summary>
public class platform
{
    public static string platformString
    {
        get
        {
            return "android";
        }
    }
    public static string platformStringInEditor
    {
        get
        {
            return "win";
        }
    }
}
