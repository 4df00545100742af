/// <summary>
/// Model ids of the player jobs; a job's model id is its occupation minus one.
/// </summary>
public enum PlayerModelID
{
    PLAYERMODELID_DB = 4,
}
