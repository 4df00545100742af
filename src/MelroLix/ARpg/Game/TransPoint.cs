/*
 * Holds one transfer point: its map and grid cell, the target map and cell, a display name and the
 * spawned object. pos and tarPos build ground-level vectors with y set to zero from the integer
 * coordinates.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
public class TransPoint
 {
     public GameObject obj;
     public int mModelId;
     public int mMapID;
     public int posx;
     public int posz;
     
     public int mTargetMapID;
     public int mTargetPosX;
     public int mTargetPosZ;

    public string name = "name";
  
        public Vector3 pos
        {
            get
            {
                return new Vector3(posx, 0, posz);
            }
            
        }
       
        public Vector3 tarPos
        {
            get{return new Vector3(mTargetPosX,0,mTargetPosZ);}
        }



 }
}
