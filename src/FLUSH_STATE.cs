/// <summary>
/// Refresh state of a level mechanism (MechanismModel.flush).
/// </summary>
public enum FLUSH_STATE
{
}
