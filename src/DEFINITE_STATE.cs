/// <summary>
/// Definite state of a level mechanism (MechanismModel.definite).
/// </summary>
public enum DEFINITE_STATE
{
}
