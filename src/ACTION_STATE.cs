/// <summary>
/// Action state of a level mechanism (MechanismModel.action).
/// </summary>
public enum ACTION_STATE
{
}
