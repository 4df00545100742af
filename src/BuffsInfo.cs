/*
 * Keeps one actor's active buffs keyed by buff id and answers queries over them for display and
 * gameplay checks. A Buff stores only its timing fields and looks up its table row by id each time
 * content is read, so every filter works on that row. GetBuffList and GetDebuffList split iconed
 * buffs on buffType: 1 or 3 goes to the debuff list and any other value to the buff list. AddBuff
 * refreshes an existing entry in place, DelBuff and ReSet remove entries, and CreateBuffEffect
 * plays the configured effects on the actor whose index id is passed in.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;

public class BuffsInfo
{
    /// <summary>
    /// Keyed by Buff.id, so there is one entry per id; AddBuff keeps the first stored instance and
    /// overwrites its timing fields.
    /// </summary>
    private Dictionary<int, Buff> m_buffDic = new Dictionary<int, Buff>();
    
    public BuffsInfo()
    { 
    }

    /// <summary>
    /// Returns null when the id is absent instead of throwing.
    /// </summary>
    public Buff GetBuff(int buffId)
    {
        if (m_buffDic.ContainsKey(buffId))
        {
            return m_buffDic[buffId];
        }
        return null;
    }

    /// <summary>
    /// Exposes the live dictionary, so adding through it skips AddBuff's refresh-in-place rule.
    /// </summary>
    public Dictionary<int, Buff> AllBuffDic
    {
        get { return m_buffDic; }
    }

    /// <summary>
    /// Builds a new list of buffs whose table row exists, has a positive buffIcon and a buffType
    /// other than 1 or 3. A buff with no row is dropped here, not counted as a buff.
    /// </summary>
    public List<Buff> GetBuffList()
    {
        List<Buff> list = new List<Buff>();
        List<Buff> tlist = new List<Buff>(m_buffDic.Values);

        int t = 0;
        MelroLix.ARpg.GameInfo.Table.Table_BuffEffectContent content = null;
        for (int i = 0; i < tlist.Count; i++)
        {
            content = tlist[i].content;
            if (null != content && content.buffIcon > 0)
            {
                t = content.buffType;
                if (t == 1 || t == 3)//去除buff或者debuff的内容
                {
                }
                else
                {
                    list.Add(tlist[i]);
                }
            }
        }

        return list;
    }

	  /// <summary>
	  /// Narrower than the other lists: with isBuff true only buffType 2 is kept, with false only
	  /// buffType 1, so type 3 appears in neither result.
	  /// </summary>
	  public List<Buff> GetEnemyInfoBuffOrDebuffList(bool isBuff)
    {
        List<Buff> list = new List<Buff>();
        List<Buff> tlist = new List<Buff>(m_buffDic.Values);

        int t = 0;
        MelroLix.ARpg.GameInfo.Table.Table_BuffEffectContent content = null;
        for (int i = 0; i < tlist.Count; i++)
        {
            content = tlist[i].content;
            if (null != content && content.buffIcon > 0)
            {
                t = content.buffType;
                if (isBuff)
                {
                    if (t == 2)
                    {
                        list.Add(tlist[i]);
                    }
                }
                else
                {
                    if (t == 1)
                    {
                        list.Add(tlist[i]);
                    }
                }

            }
        }

        return list;
    }

    /// <summary>
    /// Complement of GetBuffList among iconed buffs: keeps rows with a positive buffIcon and
    /// buffType 1 or 3.
    /// </summary>
    public List<Buff> GetDebuffList()
    {
        List<Buff> list = new List<Buff>();
        List<Buff> tlist = new List<Buff>(m_buffDic.Values);

        int t = 0;
        MelroLix.ARpg.GameInfo.Table.Table_BuffEffectContent content = null;
        for (int i = 0; i < tlist.Count; i++)
        {
            content = tlist[i].content;
            if (null != content && content.buffIcon > 0)
            {
                t = content.buffType;
                if (t == 1 || t == 3)//去除buff或者debuff的内容
                {
                    list.Add(tlist[i]);
                }
            }
        }
        return list;
    }
    /// <summary>
    /// 中禁技能的debuff最大的持续时间
    /// </summary>
    /// <returns></returns>
    public int GetNOUseSkillDebuffMaxTime()
    { 
        // Only buffs from GetDebuffList are scanned, so their content is non-null here. Returns -1
        // when none carries NOUSESKILL, otherwise the largest TimeLeft; two such debuffs with 300
        // and 1200 left give 1200.
        List<Buff> list = GetDebuffList();
        int time = -1;
        for (int i = 0; i < list.Count; i++)
        {
            for (int j = 0; j < list[i].content.buffActionType.Length; j++)
            {
                if (list[i].content.buffActionType[j] == (int)DEBUFF_ACTION_TYPE.NOUSESKILL)
                {
                    if (time < list[i].TimeLeft)
                    {
                        time = (int)list[i].TimeLeft;
                    }
                    // One match per buff is enough, so the rest of its action types are skipped.
                    break;
                }
            }
        }

        return time;
    }

    /// <summary>
    /// Returns true when the id was already stored and that Buff was refreshed from the new one,
    /// false when the new object itself was stored.
    /// </summary>
    public bool AddBuff(Buff buff)
    {
        if (m_buffDic.ContainsKey(buff.id))
        {
            Buff oldBuff = m_buffDic[buff.id];
            if (UnityEngine.Time.realtimeSinceStartup - oldBuff.startTime > oldBuff.durationTime)//判断buff是否已经过期了
            {
                oldBuff.remainTime = buff.remainTime;
            }
            else //buff可叠加
            {
                oldBuff.remainTime = buff.remainTime;
            }
            // The stored instance is kept, so references to it elsewhere see the new timing and
            // stack count.
            oldBuff.durationTime = buff.durationTime;
            oldBuff.startTime = buff.startTime;
            oldBuff.overlayNum = buff.overlayNum;
            return true;
        }
        else
        {
            m_buffDic.Add(buff.id, buff);
            return false;
        }
    }

    /// <summary>
    /// Missing ids are ignored.
    /// </summary>
    public void DelBuff(int buffId)
    {
        if (m_buffDic.ContainsKey(buffId))
        {
            m_buffDic.Remove(buffId);
        }
    }

    /// <summary>
    /// Does nothing with no buffs. Otherwise it looks the actor up by indexId and, if found and
    /// showing avatars and effects, plays each buff's effect, skipping buffs with no row or an
    /// effectId of 0 or less.
    /// </summary>
    public void CreateBuffEffect(int indexId)
    {
        if (m_buffDic.Count == 0)
        {
            return;
        }
        Pawn pawn = (Pawn)ActorsManager.Instance.GetActorById(indexId);
        if (null != pawn)
        {
            List<Buff> tlist = new List<Buff>(m_buffDic.Values);
            for (int i = 0; i < tlist.Count; i++)
            {
                if (null != tlist[i].content
                    && tlist[i].content.effectId > 0
                    && pawn.AvatarAndEffectShow)
                {
                    pawn.PawnModule.VPlayEffect(tlist[i].content.effectId, pawn.PawnModule);
                }
            }
        }
    }
    /// <summary>
    /// Empties the dictionary; effects already started by CreateBuffEffect are not touched here.
    /// </summary>
    public void ReSet()
    {
        m_buffDic.Clear();
    }
}

/// <summary>
/// Timing state for one buff instance; its static settings come from the buff table through
/// content.
/// </summary>
public class Buff
{
    public int sequenceID;     //用来做排序
    public int id;//唯一ID
    public long durationTime;//持续时间
    public long remainTime;
    public float startTime;//buff计时的起点时间
    public int overlayNum;//层数
    /// <summary>
    /// 是否为增益buff
    /// </summary>
    public bool IsAdvBuff
    {
        get
        {
            // A buff with no table row keeps t at 0 and so reports true.
            int t = 0;
            if (null != content)
            {
                t = content.buffType;
            }
            if( t == 1 || t == 3)//去除buff或者debuff的内容
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Remaining time clamped at 0: remainTime minus the whole part of the seconds elapsed since
    /// startTime. With remainTime 10, startTime 3.0 and realtimeSinceStartup 7.6, the elapsed 4.6
    /// truncates to 4, giving 6.
    /// </summary>
    public long TimeLeft
    {
        get
        {
            //1,存储到aoi列表的时刻startTime
            //2,aoi给与的durationMiliSecond
            //3,当前时刻
            long tLeft = remainTime - (long)(UnityEngine.Time.realtimeSinceStartup - startTime);
            if (tLeft < 0)
            {
                return 0;
            }
            else
            {
                return tLeft;
            }
        }
    }

    /// <summary>
    /// Not cached: each read asks TableManager for the row of id, and callers in this file check it
    /// for null before use.
    /// </summary>
    public MelroLix.ARpg.GameInfo.Table.Table_BuffEffectContent content
    {
        get
        {
            return MelroLix.ARpg.GameInfo.Table.TableManager.GetBuffInfo(id);
        }
    }
    /// <summary>
    /// 这个buff是否含有某个actionType,传入的是debuff的actionType
    /// </summary>
    public bool IsContainsActionType(DEBUFF_ACTION_TYPE type)
    {
        // Reads content once. Returns false when the row or its action array is missing or the
        // array is empty, and true on the first matching action type.
        MelroLix.ARpg.GameInfo.Table.Table_BuffEffectContent tcontent = content;
        if (null == tcontent || null == tcontent.buffActionType || tcontent.buffActionType.Length == 0)
        {
            return false;
        }
        for (int i = 0; i < tcontent.buffActionType.Length; i++)
        {
            if (tcontent.buffActionType[i] == (int)type)
            {
                return true;
            }
        }
        return false;
    }
}
