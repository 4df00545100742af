/*
 * Case reward window: title labels, a reward table, and next-case and complete-all buttons.
 */
using UnityEngine;

public class LoopTaskRewardWindowData : Window
{
    public GameObject closeBtn;
    public UILabel titleLbl;
    public UILabel titleDesLbl;
    public UITable caseRewardTbl;
    public GameObject nextCaseBtn;
    public GameObject completeAllCaseBtn;
}
