/// <summary>
/// State of a level mechanism (MechanismModel.state).
/// </summary>
public enum MECHANISM_STATE
{
}
