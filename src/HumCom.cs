/*
 * Keeps prefabs attached to a character's head mount point, one per normalized path. AddObj starts
 * an asynchronous asset-bundle load. Its callback instantiates the prefab, stores it under its
 * '.prefab' path, clears the mount's existing children and parents the new object there. DelObj
 * detaches and destroys a stored entry, so it finds one only when given that normalized path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using MelroLix.ARpg.Engine;
/// <summary>
/// 头顶挂点对象管理
/// </summary>
public class HumCom:MonoBehaviour
{
    Dictionary<string, GameObject> m_mapObj = new Dictionary<string, GameObject>();

    public HumCom() {}

    public void AddObj(string strPath)
    {
        ResourceLoad.Load(strPath, new AssetNode.OnLoadOver(this.LoadResObjOk), null, null, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, Int32.MaxValue, true);
    }

    public void DelObj(string strPath)
    {
        if (m_mapObj.ContainsKey(strPath) && m_mapObj[strPath] != null)
        {
            m_mapObj[strPath].transform.parent = null;
            Destroy(m_mapObj[strPath]);
            m_mapObj.Remove(strPath);
        }
    }

    /// <summary>
    /// Gives up on a null asset or when this object has no parent, because the mount is looked up
    /// from the parent's GORootComp.
    /// </summary>
    void LoadResObjOk(string path, UnityEngine.Object obj, System.Object parameter, bool isPoolRes)
    {
        if (this == null || obj == null || transform == null || transform.parent == null)
            return;
        path = GetReplacePath(path);

        // A second load of the same path replaces the earlier instance.
        if (m_mapObj.ContainsKey(path))
        {
            Destroy(m_mapObj[path]);
            m_mapObj.Remove(path);
        }
        GameObject perfabPrefab = GameObject.Instantiate(obj) as GameObject;
        if (perfabPrefab != null)
        {
            perfabPrefab.SetActive(true);
            m_mapObj.Add(path, perfabPrefab);
        }
        //处理挂点
        Transform tempHud = transform.parent.GetComponent<GORootComp>().goRoot.hudTrm;
		// Falls back to this object's own GORootComp when the parent's has no hud transform.
		if(tempHud == null) tempHud = this.GetComponent<GORootComp>().goRoot.hudTrm;
        if (null != tempHud)
        {
            //手动的方式将挂在头顶的骨骼销毁掉。
			if (tempHud.childCount > 0)
			{
				// Children are collected before DetachChildren because detaching changes
				// childCount and the indices.
				List<GameObject> removeList = new List<GameObject>();
				for (int i = 0; i < tempHud.childCount; ++i)
				{
					removeList.Add(tempHud.GetChild(i).gameObject);
				}
				tempHud.DetachChildren();
				for (int i = 0; i < removeList.Count; ++i)
				{
					Destroy(removeList[i]);
				}
			}
        }
        if (perfabPrefab != null)
        {
            perfabPrefab.transform.parent = tempHud;
            perfabPrefab.transform.localPosition = new Vector3(0f, -5f, 0f);
            perfabPrefab.transform.localScale = Vector3.one * 20;
            TTools.SetLayer(perfabPrefab.transform, gameObject.layer);
        }
    }

    /// <summary>
    /// Swaps whatever follows the last dot for '.prefab', so 'a/hat.ab' becomes 'a/hat.prefab' and
    /// 'a/hat' gains the suffix.
    /// </summary>
    string GetReplacePath(string path)
    {
        StringBuilder tempSb = new StringBuilder();
        int pos = path.LastIndexOf('.');
        if (pos == -1)
        {
            tempSb.Append(string.Format("{0}.prefab", path));
        }
        else
        {
            tempSb.Append(string.Format("{0}.prefab", path.Substring(0, pos)));
        }
        return tempSb.ToString();
    }
}
