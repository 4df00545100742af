/*
 * Adjusts name colours on the health bar when another player's sprite is about to be destroyed.
 * The family colour is dropped once the local pawn's in-view family count reaches zero, and the
 * team colour once no teammate remains in view. Callers pass the departing actor's id, while the
 * colour calls target this component's own Data.IndexID.
 */
using System;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

public class HeadBarComp : BaseComp
{
	public const byte WHITE = 0;
	public const byte GREEN = 1;
	public const byte BULE = 2;
	public const byte PURPLE = 3;
	public const byte ORANGE = 4;
	public const byte RED = 5;

	public const byte RED_FLAGER = 100;
	public const byte RED_FLAGER_PEACE = 101;
	public const byte GREEN_FLAGER = 102;
	
	public HeadBarComp()
		: base()
	{
		
	}


    /// <summary>
    /// Acts only for player actors, and a missing actor returns at once. The family counter drops
    /// by one per call, so repeated calls for the same actor lower it again.
    /// </summary>
    public void ProcessHeroBeforeDestroySprite(int indexID,bool isIgnore = false)
    {
        Actor actor = ActorsManager.Instance.GetActorById(indexID);
        if (actor == null)
            return;
        if (actor.Data.Type == ActorType.AT_Player)
        {
            if (this.Data.GangID != -1 && actor.Data.Gangname == this.Data.Gangname)
            {
                ActorsManager.Instance.SelfPawn.Data.ViewInFMNum -- ;
                if (ActorsManager.Instance.SelfPawn.Data.ViewInFMNum == 0)
                {
                    HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor(this.Data.IndexID, NameColorTypeEnum.NAME_COLOR_FAMILY, false);
                }
            }
            if (TeamManager.teamMemberList.Count>0 && CheckTeamInfo(indexID,isIgnore))
            {
                HealthWindowManager.GetInst().SetPlayerNameOrFactionNameColor( this.Data.IndexID, NameColorTypeEnum.NAME_COLOR_TEAM, false);
            }
        }
    }

    /// <summary>
    /// True when the team has a single member or the in-view check fails; isIgnore picks the check
    /// overload that takes indexID.
    /// </summary>
    bool CheckTeamInfo(int indexID,bool isIgnore = false)
    {
        if (isIgnore)
            return TeamManager.teamMemberList.Count == 1 || !TeamManager.CheckTeamInEnterView(indexID);
        else
            return TeamManager.teamMemberList.Count == 1 || !TeamManager.CheckTeamInEnterView();
    }
}
