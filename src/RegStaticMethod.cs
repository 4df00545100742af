/// <summary>
/// Static state the login registers: whether the account was logged in through an "A" package
/// (IsLoginA of the login reply). Main clears it at start.
/// </summary>
public static class RegStaticMethod
{
    public static byte APacket = 0;

    public static void ResMethod()
    {
        APacket = 0;
    }

    public static void SetAPacket(byte isLoginA)
    {
        APacket = isLoginA;
    }
}
