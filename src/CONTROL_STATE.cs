/// <summary>
/// Control state of a level mechanism (MechanismModel.control).
/// </summary>
public enum CONTROL_STATE
{
}
