/*
 * Window with the award table, close and collider objects, a row template transform and the list
 * of LevelAwardMod rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelAwardWindowData : Window
{
    public UITable awardListTable;
    public GameObject closeBtn;
    public GameObject bigCollider;
    public Transform rowContainerTemplate;

    public List<LevelAwardMod> levelAwardModels = new List<LevelAwardMod>();
}
