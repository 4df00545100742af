/*
 * Tracks dropped items by index id. When a drop appears, it loads a grade effect prefab
 * asynchronously and parents it under the drop's transform, and later removes that effect along
 * with any pickup sound. CheckSendPickupRequest scans simple actors near the player's own pawn and
 * sends one pickup request per eligible drop, flagging it so it is skipped until a failure reply
 * clears the flag. Entries in dicPicks are added by CreateDropItemPickInfo, read when the pickup
 * sound plays, and removed by RemoveGradeEffectAndSound.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
public class DropItemLogic : TBaseClass
{
    /// <summary>
    /// Created on the first GetInst call; VRelease clears the tracked drops but keeps this
    /// reference, so later GetInst calls return the same object.
    /// </summary>
    static DropItemLogic instance;

    /// <summary>
    /// 掉落物品路径
    /// </summary>
    string hong = "ArtRes/Effect/Public/Prefab/chengxulianru/diaoluowupin/ShiQu_Hong";
    string huang = "ArtRes/Effect/Public/Prefab/chengxulianru/diaoluowupin/ShiQu_Huang";
    string lan = "ArtRes/Effect/Public/Prefab/chengxulianru/diaoluowupin/ShiQu_Lan";
    string zi = "ArtRes/Effect/Public/Prefab/chengxulianru/diaoluowupin/ShiQu_Zi";

    /// <summary>
    /// Keyed by the drop's index id with one entry per id; a repeated id overwrites the entry, so
    /// later lookups see only the newest info.
    /// </summary>
    Dictionary<int, PickDropItemInfo> dicPicks = new Dictionary<int, PickDropItemInfo>();

    public static DropItemLogic GetInst()
    {
        if (instance == null)
        {
            instance = new DropItemLogic();
        }
        return instance;
    }

    public override void VRelease()
    {
        dicPicks.Clear();
        base.VRelease();
    }

    public DropItemLogic()
    {
            
    }
    

    //出现掉落物品时，生成一个拾取掉落物品的辅助信息
    public void CreateDropItemPickInfo(Transform tran,int indexId,int modelId,int gradeId)
    {
        PickDropItemInfo pInfo = new PickDropItemInfo(tran, indexId,modelId, gradeId);
        // An id that is already tracked replaces the stored info instead of throwing, as Add
        // would.
        if (dicPicks.ContainsKey(indexId))
        {
            dicPicks[indexId] = pInfo;
        }
        else
        {
            dicPicks.Add(indexId, pInfo);
        }

        // The effect load starts after the entry is stored; the info travels to ItemGradeLoadOver
        // as the load parameter, and the spawned effect is recorded on it there.
        CreateGradeEffect(gradeId, pInfo);
    }

    //根据掉落物品品阶，创建不同的效果
    void CreateGradeEffect(int gradeId,PickDropItemInfo info)
    {
       string path= GetPath(gradeId);
        // Grades outside 2–9 have no path, so grade 1 or 10 loads no effect at all.
        if (!string.IsNullOrEmpty(path))
        {
            ResourceLoad.Load(path, ItemGradeLoadOver, null, info, 
                ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue,true);
        }
    }


    string GetPath(int gradeId)
    {
        // Grades share paths in pairs, 2–3, 4–5, 6–7 and 8–9; for example, gradeId 5 returns zi.
        switch (gradeId)
        { 
            case 2:
            case 3:
                return lan;
            case 4:
            case 5:
                return zi;
            case 6:
            case 7:
                return huang;
            case 8:
            case 9:
                return hong;
            default:
                return null;

        }
    }

    private void ItemGradeLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // A failed load yields null and leaves the info without an effect object.
        if (obj == null)
            return;
        
        PickDropItemInfo info = (PickDropItemInfo)parameter;
        if (info.Equals(null) || info.tran.Equals(null))
            return;//刚加载完所在sprite已经被删除
        
        GameObject go = UnityEngine.Object.Instantiate(obj) as GameObject;
        if (go != null)
        {
            info.go = go;
            // Parenting with zero local position and unit scale makes the effect sit on the drop
            // and move with it.
            go.transform.parent = info.tran;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
    }

    //检查拾取物品的请求
    public void CheckSendPickupRequest()
    {
        // Nothing is requested while the own pawn is missing or dead.
        HumanPawn pawn = ActorsManager.Instance.SelfPawn;

        if (pawn == null)
            return;
        if (pawn.IsDie)
            return;

        ActorList<Actor> acList = ActorsManager.Instance.GetActorByType(5);//简单物件
        if (acList == null)
            return;

        // Positions are truncated to ints and the height (y) is ignored, so proximity is judged in
        // whole units on the ground plane.
        int pawnX = (int)pawn.Postion.x;
        int pawnZ = (int)pawn.Postion.z;

        SimpleActor sa = null;
        for (int i = 0; i < acList.Count; i++)
        {
            sa = acList[i] as SimpleActor;
            if (sa != null && sa.ActorModule != null)
            {
                // Already-requested drops are skipped, so a pending request is not resent on every
                // scan.
                if (sa.IsPickUpRequested) continue;
                 
                int tmpX = (int)sa.Postion.x;
                int tmpZ = (int)sa.Postion.z;


                // A drop is in range only when both truncated gaps are at most 1; a pawn at (10.7,
                // 4.2) becomes (10, 4) and reaches drops whose truncated x is 9–11 and z is 3–5.
                if (Mathf.Abs(pawnX - tmpX) < 2
                    && Mathf.Abs(pawnZ - tmpZ) < 2)
                {
                }
                else
                {
                    continue;
                }

                // While auto-fighting, only items accepted by the auto-fight filter are picked.
                if (AutoFightManager.Instance.IsAutoFight && !AutoFightManager.Instance.IsWantedItem(sa))
                {
                    continue;
                }
                // A full bag skips the drop without flagging it, so later scans retry it and show
                // the message again.
                if ( PlayerGameInfo.GetInst().GoodsInfo.IsFullOfBackbag(sa.DropItem))
                {
                    SystemMessageManager.GetInst().Msg(StringUtil.GetText("背包已满！"),false,false);
                    continue;
                }

                // The flag is set before sending so that the next scan skips this drop.
                sa.IsPickUpRequested = true;
                SendPickItem(sa.Data.IndexID);
                //拾取时   播放声音数据
                if(dicPicks.ContainsKey(sa.Data.IndexID))
                    PlayPickSound(dicPicks[sa.Data.IndexID].modelId, dicPicks[sa.Data.IndexID]);
            }
        }
    }

    //播放拾取时的声音
    void PlayPickSound(int id,PickDropItemInfo info)
    {
        // The sound is resolved as model id → item content row → collectSoundId parsed to int →
        // sound row filename; a missing row or a non-numeric id means no sound plays.
        Table_ItemContent itemData = TableManager.GetItemContent(id);
        if (itemData != null)//拾取物件音效
        {
            int soundId = -1;
            if (int.TryParse(itemData.collectSoundId, out soundId))
            {
                Table_SoundListInfo soundData = TableManager.GetSoundInfo(soundId);
                if (soundData != null)
                {
                    // The filename is stored so RemoveGradeEffectAndSound can stop this sound
                    // later.
                    info.soundFile = soundData.filename;
                    ActorsManager.Instance.SelfPawn.PawnModule.VPlaySound(soundData.filename, false, -1);
                }
            }
        }
    }

    //删除掉落物品的特效和声音
    public void RemoveGradeEffectAndSound(int itemId)
    {
        if (dicPicks != null && dicPicks.ContainsKey(itemId))
        {
            // Effect cleanup runs only for grades that have a path, since only those ever loaded
            // an effect.
            if (!string.IsNullOrEmpty(GetPath(dicPicks[itemId].gradeId)))
            {
                ResourceLoad.UnLoadAssetBundle(GetPath(dicPicks[itemId].gradeId), ItemGradeLoadOver, true);
                // The effect instance exists only if the load finished before removal.
                if(dicPicks[itemId].go!=null)
                    UnityEngine.Object.Destroy(dicPicks[itemId].go);
            }
  
            if (!string.IsNullOrEmpty(dicPicks[itemId].soundFile))
            {
                HumanPawn pawn = ActorsManager.Instance.SelfPawn;
                if (pawn != null && pawn.PawnModule != null)
                {
                    pawn.PawnModule.VStopSound(dicPicks[itemId].soundFile, true);
                }
            }
            // The entry is removed last because every check above reads it.
            dicPicks.Remove(itemId);
        }
    }

    //发送拾取请求
    public void SendPickItem(int indexId)
    {
        // The payload is the command value followed by the drop's index id.
        RequestCommand cmd = new RequestCommand();
        cmd.add(15008);
        cmd.add(indexId);
        Net.VSendMessage(cmd);
    }

    //收到服务器端的返回
    public void OnServerBackPickItemSuccess(int type,int indexId)
    {
        //type用来表示是否是自动拾取
    }

    public void OnServerBackPickItemFailure(int indexId)
    {
        // A failure reply clears the flag so the next scan may request this drop again.
        SimpleActor sa = ActorsManager.Instance.GetActorById(5, indexId) as SimpleActor;
        if (sa != null)
        {
            sa.IsPickUpRequested = false;
        }
    }
 
}

//拾取掉落物品前的辅助信息
public class PickDropItemInfo
{
    public int modelId;//服务端数据表中的modelId,通过索引找到具体是哪种掉落物品
    public int gradeId;//掉落物品品阶
    public int indexId;//掉落物品唯一Id
    public GameObject go;//掉落物品的物件
    public Transform tran;//特效需要附着到的节点
    public string soundFile;//拾取时的声音

    /// <summary>
    /// go and soundFile start null and are filled later, by the load callback and by sound
    /// playback.
    /// </summary>
    public PickDropItemInfo(Transform tran, int indexId, int modelId,int gradeId)
    {
        this.tran = tran;
        this.indexId = indexId;
        this.modelId = modelId;
        this.gradeId = gradeId;
    }
}
}
