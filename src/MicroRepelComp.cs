/*
 * Knocks a monster back a short way from its attacker by tweening it to a nearby point. MicroRepel
 * filters out non-monsters. Repel then computes the direction, scales it by distance s, clamps the
 * target with the path-finding block check and moves the monster there over time seconds.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

public class MicroRepelComp
{

    public MicroRepelComp()
	{
    }

    //短距离击退
    public void MicroRepel(Actor actor, int skillId, int killerId, float time, float s)
    {
        if (this == null)
            return;
        if (ActorsManager.Instance.ActorIsCurrType(actor, ActorType.AT_Monster))
        {
            Repel(actor, skillId, killerId, time, s);
        }
    }

    void Repel(Actor actor, int skillId, int killerId, float time, float s)
    {
        Transform killerTrm = null;
        float angles = -35;
        Actor killer = ActorsManager.Instance.GetActorById(killerId);
        if (killer != null && killer.ActorModule != null)
        {
            killerTrm = killer.ActorModule.transform;
        }
        Transform monTrans = null;
        if (actor != null && actor.ActorModule != null)
        {
            monTrans = actor.ActorModule.transform;
        }
        else
        {
            return;
        }

        float yAngles = 0;
        if (monTrans != null)
        {
            //得到的角度和蓝图相仿，是为了让方向面向杀手.
            yAngles = monTrans.eulerAngles.y;
            if (killerTrm != null)
            {
                // The direction runs from killer to victim, and identical positions return.
                // Without a killer the monster's own yaw is used.
                Vector3 forwardLook = (actor.Postion - killerTrm.position).normalized;
                if (forwardLook.Equals(Vector3.zero))
                    return;
                //这个角度和蓝图是一致的，它是让杀手背向人物.所以前面会有一个反方向。
                Quaternion qua = Quaternion.LookRotation((actor.Postion - killerTrm.position).normalized);
                yAngles = qua.eulerAngles.y;
            }
        }
        else
        {
            return;
        }
        //然后让它的角度是绝对方向。让它在绝对方向上向后.
        Quaternion targetRot = Quaternion.Euler(angles, yAngles, 0);
        Vector3 boo1 = targetRot * Vector3.forward;
        boo1.x *= s;
        boo1.z *= s;
        Vector3 pos = actor.Postion + boo1;
        //2. 检查碰撞盒.
        pos = PathFindingHelp.GetInst().CheckBlockPos(actor.Postion, pos);
        iTween.MoveTo(monTrans.gameObject, pos, time);
    }
}
