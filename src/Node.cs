/// <summary>
/// One point of a walk path, in path units: a tile is 10 units, so tile (25, 40) is node
/// (250, 400). NetViewBack builds paths from the wire and LandBattleNetLogic sends them.
/// </summary>
public class Node
{
    /// <summary>
    /// Stands for "no node yet" (MapWindowManager compares against it).
    /// </summary>
    public static readonly Node Init = new Node();

    public int x;
    public int y;
}
