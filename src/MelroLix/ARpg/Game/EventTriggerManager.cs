/*
 * Manages map transition points and map-placed objects: jump points used to change maps, transfer
 * points, and movie triggers and arrow markers loaded from the tables. The single shared instance
 * keeps the jump point data copied in by ReadJumpPoint and the transfer points whose base objects
 * have loaded. ReadTransList starts a chain of asynchronous asset loads. First the base transfer
 * point object is placed on the terrain and tracked, then its model is attached under its child
 * named bodyctrl. LoadMovie and LoadMoveJianTou filter table rows by the current map and load one
 * model per row in the same way, and ReleaseAll destroys the tracked transfer point objects before
 * the next map is read.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

namespace MelroLix.ARpg.Game
{
/// <summary>
/// Describes one jump between a start cell and a target cell, each stored as integer x and z plus
/// an area index.
/// </summary>
public class JumpPointData
{
    public int mapId;

    public string jumpName;
    public int startPosX;
    public int startPosZ;
    public int startPosAreaIndex;
    public int targetPosX;
    public int targetPosZ;
    public int targetPosAreaIndex;

    /// <summary>
    /// Built fresh on each read from the integer fields with y set to zero, so it is a ground-plane
    /// position that follows later changes to startPosX and startPosZ.
    /// </summary>
    public Vector3 startPos
    {
        get
        {
            return new Vector3(startPosX, 0, startPosZ);
        }
    }

    public Vector3 targetPos
    {
        get
        {
            return new Vector3(targetPosX, 0, targetPosZ);
        }
    }
   

}
public class EventTriggerManager
{
    private static EventTriggerManager g_inst = null;
    /// <summary>
    /// The first call creates the shared instance, and every later call returns that same one.
    /// </summary>
    public static EventTriggerManager GetInst()
    {
        if (g_inst == null)
        {
            g_inst = new EventTriggerManager();
        }
        return g_inst;
    }

    /// <summary>
    /// Replaced by a new list on each ReadJumpPoint call, so references taken earlier keep pointing
    /// at the old entries.
    /// </summary>
    public List<JumpPointData> jumpPointList = new List<JumpPointData>();
    /// <summary>
    /// Holds only transfer points whose base object has finished loading, because OnLoadTranspoint
    /// adds each point after instantiating it.
    /// </summary>
    private List<TransPoint> transpointList = new List<TransPoint>();


    /// <summary>
    /// 进入指定地图时清除上个地图的跳转传送数据
    /// </summary>
    public void ReleaseAll()
    {
        // Only the transfer point objects are destroyed here; jump point data and the movie and
        // arrow objects are left as they are.
        for (int i = 0; i < transpointList.Count; i++)
        {
            GameObject.Destroy(transpointList[i].obj);
        }
        transpointList.Clear();
    }     
    
    /// <summary>
    /// Finds the jump that matches the given grid position. When objects tagged jumppoint are in
    /// the scene, they decide the match, and the result carries only the target x and z read from
    /// the JumpDot's jumptag and truncated to int. When there are none, the table data in
    /// jumpPointList is searched instead. Returns null when nothing matches.
    /// </summary>
    public JumpPointData GetNearJumpPoint(Vector3 gridPosi)
    {
        //****************************************************
        //这里需要根据玩家当前角色的位置来遍历场景上所有的跳转点，找到对应的数据来进行跳转。
        //因为有的跳转点是不规则坐标，所以。。当用角色所在位置来和3个 / 1 个 jumpdot 身上记录下来的坐标（通过脚本给他们赋值上的）进行比较，
        //如果有和角色所在的坐标一致的话，就选择这个jumpdot进行场景跳转
        //****************************************************
        GameObject[] arr = GameObject.FindGameObjectsWithTag("jumppoint");//4个跳转点

        if (arr.Length > 0)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                GameObject jumpdot_tmp = arr[i];

                Vector3 pos_xml = jumpdot_tmp.transform.position;//transform.postion的是跳转点 确认过，不是传送点

                // The object named jump_0 is compared half a cell lower on x and z than its
                // transform position.
                if (jumpdot_tmp.name == "jump_0")
                {
                    //纹理变换
                    pos_xml.x -= 0.5f;
                    pos_xml.z -= 0.5f;
                }
                // A tolerance of 2 is passed to TTools.IsGridPositionEqualOffset; a matching
                // object without a JumpDot component is passed over and the search goes on.
                if (TTools.IsGridPositionEqualOffset(gridPosi, pos_xml, 2f))
                {
                    JumpDot jumpdot = jumpdot_tmp.GetComponent<JumpDot>();
                    if (jumpdot != null)
                        return new JumpPointData()
                        {
                            targetPosX = (int)jumpdot.jumptag.position.x,
                            targetPosZ = (int)jumpdot.jumptag.position.z
                        };
                }
            }

            return null;
        }
        else//1个跳转点
        {
            for (int i = 0; i < jumpPointList.Count; i++)
            {
                JumpPointData jpd = jumpPointList[i];

                // Both axes must differ by strictly less than 2, so start (10, 20) matches a
                // position of (11.5, 21) but not (12, 20). The first matching entry in list order
                // wins.
                if (Mathf.Abs(jpd.startPosX - gridPosi.x) < 2 &&
                    Mathf.Abs(jpd.startPosZ - gridPosi.z) < 2)
                {
                    return jpd;
                }
            }
            return null;
        }
    }

    #region read and load
    /// <summary>
    /// Copies each entry into a new JumpPointData, so the manager's list shares no objects with the
    /// input.
    /// </summary>
    public void ReadJumpPoint(List<JumpPointData> xmlele)
    {
        // The old list is dropped before the empty check, so empty input leaves no jump points at
        // all.
        jumpPointList = new List<JumpPointData>();
        if (xmlele.Count == 0)
        {
            return;
        }
        for (int i = 0; i < xmlele.Count; i++)
        {
            JumpPointData jumpPointData = new JumpPointData();
            jumpPointData.mapId = xmlele[i].mapId;
            jumpPointData.jumpName = xmlele[i].jumpName;
            jumpPointData.startPosX = xmlele[i].startPosX;
            jumpPointData.startPosZ = xmlele[i].startPosZ;
            jumpPointData.startPosAreaIndex = xmlele[i].startPosAreaIndex;
            jumpPointData.targetPosX = xmlele[i].targetPosX;
            jumpPointData.targetPosZ = xmlele[i].targetPosZ;
            jumpPointData.targetPosAreaIndex = xmlele[i].targetPosAreaIndex;
            jumpPointList.Add(jumpPointData);
        }

        // Reached only when the input had entries, so the table's jump point list is cleared only
        // after a non-empty read.
        TableManager.ClearJumpPointList();
    }

    /// <summary>
    /// Returns the first tracked transfer point at exactly this cell, or null; points whose base
    /// object is still loading are not found.
    /// </summary>
    public TransPoint GetTransPoint(int posx, int posz)
    {
        for (int i = 0; i < transpointList.Count; i++)
        {
            TransPoint data = transpointList[i];
            if (data.posx == posx && data.posz == posz)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Always returns a new list, which is empty when no tracked point belongs to the map.
    /// </summary>
    public List<TransPoint> GetTransPoint(int mapID)
    {
        List<TransPoint> list = new List<TransPoint>();
        for (int i = 0; i < transpointList.Count; i++)
        {
            TransPoint data = transpointList[i];
            if (data.mMapID == mapID)
            {
                list.Add(data);
            }
        }
        return list;
    }


    #endregion
    #region read
    /// <summary>
    /// Starts one asynchronous asset bundle load per row. The row itself travels as the callback
    /// parameter, so OnLoadMovie knows where to place the result. Model info must exist for each
    /// row's mModelId, because its file name is read directly.
    /// </summary>
    private void ReadMovie(List<Table_MovieListContent> lst)
    {
        for (int i = 0; i < lst.Count; i++)
        {
            Table_MovieListContent movie = lst[i];
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(movie.mModelId);
            ResourceLoad.Load(modelInfo.strFileName, OnLoadMovie, null, movie, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
        }
    }
    /// <summary>
    /// Same as ReadMovie but for arrow rows, with OnLoadMoveJianTou placing each instance.
    /// </summary>
    public void ReadMoveJianTou(List<Table_MoveJianTouContent> lst)
    {
        for (int i = 0; i < lst.Count; i++)
        {
            Table_MoveJianTouContent jiantou = lst[i];
            Table_ModelInfo modelInfo = TableManager.GetModelInfo(jiantou.mModelId);
            ResourceLoad.Load(modelInfo.strFileName, OnLoadMoveJianTou, null, jiantou, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
        }
    }
    /// <summary>
    /// Parses the movie table text only while the config is still empty, so a second call does
    /// nothing. After parsing, it loads the current map's movies.
    /// </summary>
    private void readMovieXML(string text, object obj)
    {
        if (TableManager.GetMovieListConfig().Count > 0)
            return;
        TableManager.TableMovieListContest(text);
        LoadMovie();
    }
    #endregion
    #region load transpint
    /// <summary>
    /// Keeps rows whose mMapID equals the current map's id, so TableManager.curMap must be set
    /// before this runs.
    /// </summary>
    public void LoadMovie()
    {
        List<Table_MovieListContent> movielist = new List<Table_MovieListContent>();
        for (int i = 0; i < TableManager.GetMovieListConfig().Count; i++)
        {
            if (TableManager.GetMovieListConfig()[i].mMapID == TableManager.curMap.mID)
            {
                movielist.Add(TableManager.GetMovieListConfig()[i]);
            }
        }
        ReadMovie(movielist);
    }
    /// <summary>
    /// Filters the arrow table the same way LoadMovie filters the movie table.
    /// </summary>
    public void LoadMoveJianTou()
    {
        List<Table_MoveJianTouContent> list = new List<Table_MoveJianTouContent>();
        for (int i = 0; i < TableManager.GetMoveJianTouConfig().Count; i++)
        {
            if (TableManager.GetMoveJianTouConfig()[i].mMapID == TableManager.curMap.mID)
            {
                list.Add(TableManager.GetMoveJianTouConfig()[i]);
            }
        }
        ReadMoveJianTou(list);
    }
    #endregion
    private Transform m_iTranspoint;
    /// <summary>
    /// Created on first use as a scene object named transpoint. Because Unity's equality treats a
    /// destroyed object as null, a destroyed root is recreated on the next read.
    /// </summary>
    public Transform TranspointRoot
    {
        get
        {
            if (m_iTranspoint == null)
            {
                m_iTranspoint = new GameObject("transpoint").transform;
            }
            return m_iTranspoint;
        }
    }
    
    /// <summary>
    /// Runs when a movie model finishes loading, and a null asset is ignored. The instance is
    /// stored on the row and placed at terrain height with z shifted by half a cell. It gets the
    /// row's radius on its SphereCollider, which the prefab must carry, and a ShowMovie component
    /// named after the row.
    /// </summary>
    private void OnLoadMovie(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        Table_MovieListContent pi = (Table_MovieListContent)parameter;
        GameObject comgo = UnityEngine.Object.Instantiate(obj) as GameObject;
        comgo.SetActive(true);
        pi.obj = comgo;
        float posy = TTools.GetAbsoluteTerrHei(pi.posx, pi.posz) ;
        float posx = pi.posx;
        float posz = pi.posz + 0.5f;
        pi.obj.transform.position = new Vector3(posx, posy, posz);
        pi.obj.GetComponent<SphereCollider>().radius = pi.radius;
        ShowMovie sm = pi.obj.AddComponent<ShowMovie>();
        sm.movieName = pi.name;
    }
    /// <summary>
    /// Works like OnLoadMovie but without the z shift. The arrow keeps the prefab's x and z
    /// rotation and takes its y rotation from the row.
    /// </summary>
    private void OnLoadMoveJianTou(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        Table_MoveJianTouContent pi = (Table_MoveJianTouContent)parameter;
        GameObject comgo = UnityEngine.Object.Instantiate(obj) as GameObject;
        comgo.SetActive(true);
        pi.obj = comgo;
        float posy = TTools.GetAbsoluteTerrHei(pi.posx, pi.posz);
        float posx = pi.posx;
        float posz = pi.posz;
        pi.obj.transform.position = new Vector3(posx, posy, posz);
        pi.obj.transform.localEulerAngles = new Vector3(pi.obj.transform.localEulerAngles.x, pi.rotation, pi.obj.transform.localEulerAngles.z);
        pi.obj.AddComponent<MoveJianTou>();
    }

    /// <summary>
    /// 
    /// 根据传送点 读取 要过渡到地图
    /// 
    /// </summary>
    public void ReadTransList(int mapId)
    {
        // This only drops references, so call ReleaseAll first to destroy earlier transfer point
        // objects. Each point whose target map has map info gets a fixed model id and the target
        // map's name, and then the shared base object is loaded. Points with an unknown target map
        // are skipped.
        transpointList.Clear();
        //*************************************************************
        //当前场景的跳转数据
        //*************************************************************
        List<TransPoint> tes = TransPointFinder.getInstance().GetTransPoint(mapId);
        for (int i = 0; i < tes.Count; i++)
        {
            TransPoint data = tes[i];
            if (TableManager.GetMapInfo(data.mTargetMapID) != null)
            {
                // This fixed model id is later looked up in the model table by OnLoadTranspoint to
                // find the model file.
                data.mModelId = 0x4e27;
                data.name = TableManager.GetMapInfo(data.mTargetMapID).mapname;
                ResourceLoad.Load("ArtRes/Other/BaseObject/transpoint.tresources", OnLoadTranspoint, null, data, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
            }            
        }
    }
    /// <summary>
    /// Second step of the chain. It puts the base object under TranspointRoot at terrain height
    /// with z shifted by half a cell and links it to a TransPointProc, reusing one already on the
    /// prefab. It then starts loading the model and only after that tracks the point, so a null
    /// asset leaves the point untracked.
    /// </summary>
    private void OnLoadTranspoint(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (obj == null)
        {
            return;
        }
        
        TransPoint point = (TransPoint)parameter;        
        GameObject comgo = UnityEngine.Object.Instantiate(obj) as GameObject;
        comgo.SetActive(true);
        point.obj = comgo;
        comgo.transform.parent = TranspointRoot;
        
        float posy = TTools.GetAbsoluteTerrHei(point.posx, point.posz);//由于新加载没有加动态遮挡物，所以不能减1
        float posx = point.posx;
        float posz = point.posz + 0.5f;
        point.obj.transform.position = new Vector3(posx, posy, posz);

        if (point.obj.GetComponent<TransPointProc>() != null)
        {
            point.obj.GetComponent<TransPointProc>().ts = point;
        }
        else
        {
            point.obj.AddComponent<TransPointProc>().ts = point;
        }
        string url = TableManager.GetModelInfo(point.mModelId).strFileName;

        ResourceLoad.Load(url, OnTransPointLoaded, null, point, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
        transpointList.Add(point);
    }
    /// <summary>
    /// Final step of the chain: a null asset unloads the bundle, and a point whose base object has
    /// been destroyed, for example by ReleaseAll, is skipped.
    /// </summary>
    void OnTransPointLoaded(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        if (this == null)
        {
            ResourceLoad.UnLoadAssetBundle(path, OnTransPointLoaded, true);
            return;
        }
        if (obj == null)
        {
            ResourceLoad.UnLoadAssetBundle(path, OnTransPointLoaded, true);
            return;
        }
        TransPoint ts = parameter as TransPoint;
        if (ts == null || ts.obj == null)
        {
            return;
        }
        GameObject comgo = UnityEngine.Object.Instantiate(obj) as GameObject;
        comgo.SetActive(true);
        // The base prefab must contain a child named bodyctrl, because its transform is used
        // directly and the model sits there at zero local offset.
        Transform bodyctrl = TTools.GetChildByName(ts.obj.transform, "bodyctrl");
        comgo.transform.parent = bodyctrl.transform;
        comgo.transform.localPosition = Vector3.zero;
    }
}
}
