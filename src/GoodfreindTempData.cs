using System.Collections.Generic;

/// <summary>
/// Friend data kept between windows: the friend and enemy list, the last search results and the
/// details of the player last looked at.
/// </summary>
public class GoodfreindTempData
{
    private static GoodfreindTempData instance;

    public List<GoodFriendFriendAndEnemyVo> fridenAndEnemyVoArr = new List<GoodFriendFriendAndEnemyVo>();
    private List<GoodFriendSearchVo> searchVoArr = new List<GoodFriendSearchVo>();

    //最后查看的玩家详情
    public int middleFightNum;
    public string middleHome;
    public string middleLine;
    public string middleMapDate;

    public static GoodfreindTempData GetInstance()
    {
        if (instance == null)
        {
            instance = new GoodfreindTempData();
        }
        return instance;
    }

    /// <summary>
    /// The friends and enemies. With isSort the list is a copy ordered for display: online players
    /// first, then by level, highest first.
    /// </summary>
    public List<GoodFriendFriendAndEnemyVo> GetFridenAndEnemyVoArr(bool isSort)
    {
        if (!isSort)
        {
            return fridenAndEnemyVoArr;
        }
        List<GoodFriendFriendAndEnemyVo> list = new List<GoodFriendFriendAndEnemyVo>(fridenAndEnemyVoArr);
        list.Sort((a, b) =>
        {
            if (a.isLine != b.isLine)
            {
                return a.isLine ? -1 : 1;
            }
            return b.lv.CompareTo(a.lv);
        });
        return list;
    }

    /// <summary>
    /// The friend or enemy with this id, or null.
    /// </summary>
    public GoodFriendFriendAndEnemyVo GetPlayerData(int id)
    {
        for (int i = 0; i < fridenAndEnemyVoArr.Count; i++)
        {
            if (fridenAndEnemyVoArr[i].id == id)
            {
                return fridenAndEnemyVoArr[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Adds the players, replacing an entry with the same id.
    /// </summary>
    public void SetFriendAndEnemyDate(List<GoodFriendFriendAndEnemyVo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            DeleteFriendAndEnemyDate(list[i].id);
            fridenAndEnemyVoArr.Add(list[i]);
        }
    }

    public void DeleteFriendAndEnemyDate(int id)
    {
        fridenAndEnemyVoArr.RemoveAll(vo => vo.id == id);
    }

    public List<GoodFriendSearchVo> GetSearchDate()
    {
        return searchVoArr;
    }

    public void SetSearchDate(GoodFriendSearchVo vo)
    {
        DeleteSearchDate(vo.id);
        searchVoArr.Add(vo);
    }

    public void DeleteSearchDate(int id)
    {
        searchVoArr.RemoveAll(vo => vo.id == id);
    }

    public void DeleteAllSearchDate()
    {
        searchVoArr.Clear();
    }

    public void SetMiddleDate(int fightNum, string home, string line, string mapDate)
    {
        middleFightNum = fightNum;
        middleHome = home;
        middleLine = line;
        middleMapDate = mapDate;
    }
}
