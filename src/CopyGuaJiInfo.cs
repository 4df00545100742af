/*
 * Drives auto-hunting inside an instance by walking the hook positions from the current instance's
 * table entry. StartAuto trims the list so it begins at the point nearest the player and starts
 * pathing there. Each CheckCopyGuaJiInfo call waits on a timer once no in-range monster remains or
 * combat ends, then advances to the next point. When the list runs out, Clear resets the state.
 * The position list, timer and excluded-monster list are shared by all these calls.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;

//主角副本状态下的挂机打怪的相关信息
public class CopyGuaJiInfo
{
    /// <summary>
    /// 是否开启副本自动挂机
    /// </summary>
    bool m_bIsCopyAuto = false;
    public bool IsCopyAuto 
    {
        get{
            return m_bIsCopyAuto; 
        }
    }
    /// <summary>
    /// 是否是副本挂机状态下的寻路的状态
    /// </summary>
    bool m_bIsCopyGuaJiAutoGoToPos = false;
    public bool IsCopyGuaJiAutoGoToPos
    {
        get{
            return m_bIsCopyGuaJiAutoGoToPos; 
        }
    }
    /// <summary>
    /// 副本信息
    /// </summary>
    Table_InstanceInfo m_cCopyInfo = null;
    /// <summary>
    /// 副本挂机中的遍历点信息
    /// </summary>
    List<Vector2> posList = new List<Vector2>();
    
    /// <summary>
    /// Delay built with 2.0f. CheckCopyGuaJiInfo starts it when no targets remain, and it is
    /// stopped whenever pathing to a new point begins or the state is cleared.
    /// </summary>
    SafeTimer time = new SafeTimer(2.0f, false);
    /// <summary>
    /// 挂机中需要排除的怪物id
    /// </summary>
    private List<int> eliminateMonsterList = new List<int>();
    
    /// <summary>
    /// 开启副本自动挂机
    /// </summary>
    public bool StartAuto()
    {
        // Fails when the player is not in an instance or the instance has no hook positions;
        // otherwise it builds the route.
        if(false == PlayerGameInfo.GetInst().IsInCopy)
        {
            return false;
        }
        m_cCopyInfo = TableManager.getXMLInstanceVoByID(PlayerGameInfo.GetInst().CurrInstaceId);
        if(null == m_cCopyInfo || m_cCopyInfo.HookPosList.Count == 0)
        {
            return false;
        }
        CheckMinDis();
        return true;
    }
    
    /// <summary>
    /// Finds the hook point nearest the player and drops every point before it, so the walk starts
    /// there and continues in table order. Example: with P0, P1, P2 and the player closest to P1,
    /// P0 is removed and pathing heads to P1. Returns false without changes if the player or the
    /// instance entry is missing.
    /// </summary>
    private bool CheckMinDis()
    {
        if (ActorsManager.Instance.SelfPawn == null || m_cCopyInfo == null)
        {
            return false;
        }
        float dis = float.MaxValue;
        float index = -1;
        posList = new List<Vector2>(m_cCopyInfo.HookPosList);
        Vector3 pos = TTools.Vector3ToVector2( ActorsManager.Instance.SelfPawn.Postion );
        for (int i = 0; i < posList.Count; i++)
        {
            float d = Vector2.Distance(pos, posList[i]);
            if (d < dis)
            {
                dis = d;
                index = i;
            }
        }
        for (int i = 0; i < posList.Count;)
        {
            if (index <= 0)
            {
                break;
            }
            posList.RemoveAt( 0 );
            index--;
        }
        this.m_bIsCopyAuto = true;
        return AutoGoPos();
    }
    
    /// <summary>
    /// With isCheckPos false the reached point is removed and pathing goes to the next one,
    /// clearing all state when none remain. With true the route is rebuilt from the nearest point.
    /// </summary>
    public bool AutoGoToNextPos(bool isCheckPos = false)
    {
        if (!isCheckPos)
        {
            if (posList.Count >= 1)
            {
                posList.RemoveAt(0);
                return AutoGoPos();
            }
            else
            {
                Clear();
            }
            return false;
        }
        
        return CheckMinDis();
    }
    
    /// <summary>
    /// Paths to the first remaining point and resets the excluded monsters and the timer for that
    /// leg. An empty list clears all state.
    /// </summary>
    public bool AutoGoPos()
    {
        if(posList.Count > 0)
        {
            this.m_bIsCopyGuaJiAutoGoToPos = true;
            eliminateMonsterList.Clear();
            time.Stop();
            if(ActorsManager.Instance.SelfPawn == null)
            {
                return false;
            }
            ActorsManager.Instance.SelfPawn.StateHandler.CopyGuaJiAutoFind(posList[0].x, posList[0].y, TableManager.curMap.mID);
            return true;
        }
        Clear();
        return false;
    }
    
    public void ResetCopyGuaJiAutoGoToPos()
    {
        this.m_bIsCopyGuaJiAutoGoToPos = false;    
    }
    
    /// <summary>
    /// Adds a monster id to the exclusion list only while auto is on and the id is not already
    /// present, then calls MainWindowManager.TabEnemy.
    /// </summary>
    public void SetEliminateMonster(int index)
    {
        if (IsCopyAuto && !eliminateMonsterList.Contains(index))
        {
            eliminateMonsterList.Add(index);
            MainWindowManager.GetInstance().TabEnemy();
        }
    }
    
    /// <summary>
    /// Returns false while auto is off, the player cannot move, or the player is already pathing to
    /// a point. With no in-range monster left or the player out of combat, the timer is started if
    /// idle. Once it expires the route advances, or is rebuilt from the nearest point if the player
    /// is in the ePawnState_RobotBackHome state.
    /// </summary>
    public bool CheckCopyGuaJiInfo()
    {
        if(this.IsCopyAuto)
        {
            HumanPawn Player = ActorsManager.Instance.SelfPawn;
            if(Player == null || !Player.CanInputMove(true) || Player.CurrentState.IsCurrState(Pawn_State_Type.ePanwState_CopyGuaJiAutoFind))
            {
                return false;
            }
            
            // CheckMonsterList removes excluded and out-of-range entries from this list before the
            // count is checked.
            List<Actor> monster = ActorsManager.Instance.GetAliveActorByType((int)ActorType.MONSTER);
            CheckMonsterList(monster);
            if ((monster != null && monster.Count == 0) || !PlayerGameInfo.GetInst().IsCombat)
            {
                if(!time.IsRunning)
                {
                    time.Reset();
                }
                if(!time.IsOK())
                {
                    return false;
                }
                if(Player.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_RobotBackHome))
                {
                    return AutoGoToNextPos(true);
                }
                Player.Stand(false);
                return AutoGoToNextPos(false);
            }
        }
        return false;
    }
    
    /// <summary>
    /// Removes excluded monsters and those farther than fightRadius from GuajiPosi in the XZ plane.
    /// i advances only when nothing was removed, so the entry shifted into slot i is checked next.
    /// Null entries are kept.
    /// </summary>
    private void CheckMonsterList(List<Actor> monster)
    {
        if (monster == null || monster.Count == 0)
        {
            return;
        }
        Vector3 pos = AutoFightManager.Instance.GuajiPosi;
        Vector3 p;
        RobotSettingInfo setting = AutoFightManager.Instance.Info;
        for (int i = 0; i < monster.Count; )
        {
            if (monster[i] != null)
            {
                if (eliminateMonsterList.Contains(monster[i].Data.IndexID))
                {
                    monster.RemoveAt(i);
                }
                else
                {
                    p = monster[i].Postion;
                    if (TGameUtils.GetXOZDistance(pos, p) > setting.fightRadius)
                    {
                        monster.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            else
            {
                i++;
            }
        }
    }

    
    public void StopCombatTime()
    {
        time.Stop();
    }
    
    /// <summary>
    /// A non-compulsory clear is skipped while pathing to a point, and the default clears
    /// unconditionally.
    /// </summary>
    public void Clear(bool compulsory = true)
    {
        if (compulsory == false && this.IsCopyGuaJiAutoGoToPos)
        {
            return;
        }
        eliminateMonsterList.Clear();
        m_bIsCopyAuto = false;
        m_cCopyInfo = null;
        posList.Clear();
        time.Stop();
    }
}
