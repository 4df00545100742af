using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The node path of the DouHun realm scene: cameraNodePath[0] is the overview, each later entry
/// a realm node with its levels (the level balls, the lines between them and the node effect).
/// RunPath and BackPath move pathCamera from one level to another, forward or back, through the
/// levels between.
/// </summary>
public class RealmNodePath : MonoBehaviour
{
    /// <summary>
    /// One level of a realm node: the point the camera goes to, the ball, the grade line parent
    /// with its two lines and the node effect.
    /// </summary>
    [Serializable]
    public class RealmNode
    {
        public GameObject node;
        public GameObject ball;
        public GameObject gradeLine;
        public GameObject line1;
        public GameObject line2;
        public ParticleAndAnimation niudong;
    }

    /// <summary>
    /// The levels of one realm node.
    /// </summary>
    [Serializable]
    public class CameraNodePath
    {
        public List<RealmNode> realmNodeList = new List<RealmNode>();
    }

    public List<CameraNodePath> cameraNodePath = new List<CameraNodePath>();
    public CameraPath pathCamera;

    /// <summary>
    /// Moves the camera forward from one level to a later one; returns whether it moves.
    /// </summary>
    public bool RunPath(int fromNode, int fromLevel, int toNode, int toLevel, bool hideShow, List<CameraPath.AlphaObj> alphaObjList)
    {
        List<Vector3> path = GetPath(fromNode, fromLevel, toNode, toLevel);
        return pathCamera.MoveAlong(path, hideShow ? alphaObjList : null);
    }

    /// <summary>
    /// Moves the camera back from one level to an earlier one; returns whether it moves.
    /// </summary>
    public bool BackPath(int toNode, int toLevel, int fromNode, int fromLevel, bool hideShow, List<CameraPath.AlphaObj> alphaObjList)
    {
        List<Vector3> path = GetPath(toNode, toLevel, fromNode, fromLevel);
        path.Reverse();
        return pathCamera.MoveAlong(path, hideShow ? alphaObjList : null);
    }

    /// <summary>
    /// Stops the camera and puts it back at the overview.
    /// </summary>
    public void ResetMoveCamera()
    {
        pathCamera.ResetPosition();
    }

    /// <summary>
    /// The level points from (fromNode, fromLevel) to (toNode, toLevel), both included.
    /// </summary>
    private List<Vector3> GetPath(int fromNode, int fromLevel, int toNode, int toLevel)
    {
        List<Vector3> path = new List<Vector3>();
        for (int n = fromNode; n <= toNode && n < cameraNodePath.Count; n++)
        {
            List<RealmNode> levels = cameraNodePath[n].realmNodeList;
            int first = n == fromNode ? fromLevel : 0;
            int last = n == toNode ? toLevel : levels.Count - 1;
            for (int l = first; l <= last && l < levels.Count; l++)
            {
                if (levels[l].node != null)
                {
                    path.Add(levels[l].node.transform.position);
                }
            }
        }
        return path;
    }
}
