using UnityEngine;

/// <summary>
/// The big skill splash: where its art is placed and the parts found in it.
/// </summary>
public class QBigSkillWindowData : Window
{
    public Transform offsetTran;
    public GameObject roleObj;
    public GameObject backGroundObj;
    public GameObject artWordObj;
}
