/// <summary>
/// Collision type of a level mechanism (MechanismModel.collision).
/// </summary>
public enum COLLISION_TYPE
{
}
