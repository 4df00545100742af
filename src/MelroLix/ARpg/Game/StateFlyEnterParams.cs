/*
 * Holds the entry data for a flight (a list of positions, a speed and a mount id) and can be reset
 * for pooling.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;
using System.Collections.Generic;

namespace MelroLix.ARpg.Game
{
    public class StateFlyEnterParams : IResetable
    {
        public List<Vector3> posiList;
        public float flySpeed;
        public int flyMountID;

        public void ResetPoolItem()
        {
            if (posiList != null)
            {
                // The list is cleared before the reference is dropped, so any other holder of the
                // same list also sees it empty.
                posiList.Clear();
            }
            posiList = null;
            flySpeed = 0f;
            flyMountID = 0;
        }
    }
}
