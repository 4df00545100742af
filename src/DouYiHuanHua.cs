using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using UnityEngine;

/// <summary>
/// The transform (幻化) panel of the wing window: the looks that 18008 lists, each a row named by
/// its wing make id with its name, the worn one marked (wear); a click on a look asks to wear it
/// (18005) and the answer (18006) marks it.
/// </summary>
public class DouYiHuanHua
{
    private DouYiWindowData winData;

    public DouYiHuanHua(DouYiWindowData data)
    {
        winData = data;
    }

    /// <summary>
    /// On opening the panel (isChange false) lists the looks, the one of the worn wing marked.
    /// With the answer of a choice (18006: wid its model, mid its wing make id) marks that one and
    /// shows its name.
    /// </summary>
    public void SetData(int wid, int mid, bool isChange)
    {
        if (!isChange)
        {
            DouYiHuanHuaInfo info = DouYiWindowManager.GetInstance().huanHuaMsgInfo;
            winData.huanHuaTable.DestroyChildren(true);
            for (int i = 0; i < info.huanHuaList.Count; i++)
            {
                GameObject item = winData.huanHuaTable.AddItemToTable(info.huanHuaList[i].ToString());
                Table_WindMakeContent look = TableManager.GetWindMakeContent(info.huanHuaList[i]);
                item.GetChildByName("name").GetComponent<UILabel>().text = look != null ? look.name : string.Empty;
                UIEventListener.Get(item).onClick = OnClickLook;
            }
            winData.huanHuaTable.Reposition();
            wid = PlayerGameInfo.GetInst().Data.DouYiWingIDYX;
        }
        else if (mid != 0)
        {
            Table_WindMakeContent content = TableManager.GetWindMakeContent(mid);
            if (content != null)
            {
                winData.dyName.text = content.name;
            }
        }
        foreach (Transform row in winData.huanHuaTable.children)
        {
            Table_WindMakeContent look = TableManager.GetWindMakeContent(int.Parse(row.name));
            row.GetChildByName("wear").gameObject.SetActive(look != null && look.modelId == wid);
        }
    }

    // 幻化: asks to wear the look (its wing make id is the row's name).
    private void OnClickLook(GameObject go)
    {
        DouYiWindowManager.GetInstance().send18005(byte.Parse(go.name));
    }
}
