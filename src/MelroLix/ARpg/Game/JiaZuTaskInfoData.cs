using System.Collections.Generic;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// One row of the family task list with the task it shows.
    /// </summary>
    public class JiaZuTaskInfoData : MonoBehaviour
    {
        public UISprite bgSpt;
        public UILabel taskNameLbl;
        public List<GameObject> starObjList;    //品质星级
        public GameObject progressStateObj;     //完成标记

        public int cachedTaskId;
        public int cachedTaskState;             //TaskState
    }
}
