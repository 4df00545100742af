/*
 * One level-award row: three button states (accept, can't accept, already accepted), a level label
 * and an award item list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelAwardMod : MonoBehaviour
{
    public GameObject acceptBtn;
    public GameObject cantAcceptBtn;
    public GameObject alreadyAcceptBtn;
    public UILabel levelLbl;

    
    public List<itemSpriteData> awardItemsList = new List<itemSpriteData>();
}
