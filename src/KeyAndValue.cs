/// <summary>
/// An activity switch as message 130010 gives it: the activity id and whether it is on (1).
/// </summary>
public class KeyAndValue
{
    public int key;
    public byte value;
}
