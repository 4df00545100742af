/*
 * Case row with a complete state (object, label, marker) and an uncomplete state.
 */
using UnityEngine;

public class LoopCaseTemplate : MonoBehaviour
{
    public GameObject completeObj;
    public UILabel completeLbl;
    public GameObject completeSpt;

    public GameObject unCompleteObj;
    public UILabel unCompleteLbl;
}
