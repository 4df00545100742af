/// <summary>
/// A line (分线) of the game server with its load. State is 1 smooth, 2 crowded, 3 busy.
/// </summary>
public class ServerLine
{
    public byte lineId;
    public string lineName;
    public int playerCount;

    public int State
    {
        get
        {
            if (playerCount < 200)
            {
                return 1;
            }
            return playerCount < 500 ? 2 : 3;
        }
    }
}
