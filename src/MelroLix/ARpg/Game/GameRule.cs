/*
 * Collects string constants for animation names, attribute tags and actor tags, plus static combat
 * helpers in GameRule. The helpers map hotkey numbers to hero and mount skill ids and step a
 * three-skill cycle. They also check whether an actor can be attacked or is in range, pick the
 * position a skill aims at, set an attack target and format seconds as time text. Most helpers
 * read skill, monster or map data through TableManager and actors through ActorsManager.Instance,
 * and they keep no state of their own.
 */
using UnityEngine;

using System;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Engine;


namespace MelroLix.ARpg.Game
{
    public class AnimEnum
    {
        public const string STAND = "stand";//静止动画
        public const string STAND02 = "stand02";//特殊静止动画
        public const string STANDC = "standC";
        public const string READY_FIGHT = "ready";//进入战斗动画
        public const string WALK = "walk";//走路动画
        public const string JUMP_START = "jumpstart";//跳开始动画
        public const string JUMP_MID = "jump";//跳中间动画
        public const string JUMP_END = "jumpend";//跳结束动画
        public const string ATTACK = "attack";//攻击动画
        public const string HURT = "injured";//受伤动画
        public const string DEATH = "death";//死亡动画
        public const string SIT = "sit";//坐下动画
        public const string COLLECT_DOUQI = "douqi";//采集动斗气画
        public const string COLLECT = "acquisition";//采集动画
        public const string MOUNT_STAND = "mount_stand";//坐骑站立
        public const string MOUNT_WALK = "mount_walk";//坐骑行走
        public const string RUN = "run";//奔跑
        public const string ATTACK_1 = "attack1";//攻击1
        public const string ATTACK_2 = "attack2";//攻击2
        public const string ATTACK_3 = "attack3";//攻击3
        public const string ATTACK02 = "attack02";//怪攻击2
        public const string DIZZ = "dizzy";//晕眩
        public const string DROWSY = "drowsy";//昏睡
        public const string FREEZE = "freeze";//冰冻
        public const string FEAR = "fear";//恐惧
        public const string WEAK = "weak";//虚弱状态
    }

    public class AttrTagEnum
    {
        public const string STATE = "state";
        public const string CRICT = "crict";
        public const string MISS = "miss";
        public const string IMMUNE = "immune";//免疫
        public const string FIRE = "fire";
        public const string BACK = "back";
        public const string HARM = "harm";
        public const string JUMP = "jump";
        public const string EXP = "exp";
        public const string ADDBLOOD = "AddBlood";
        public const string ADDMAGIC = "AddMagic";
        public const string ADDDOUQI = "AddDouqi";
        public const string SUBDOUQI = "SubDouqi";
        public const string BUFF = "buff";
        public const string DEBUFF = "debuff";
        public const string YW = "yw";

        public const string MAXBLOOD = "MaxBlood";

        public const string MAXMAGIC = "MaxMagic";

        public const string ATTACK = "Attack";

        public const string FANGYULI = "FangYuLi";

        public const string ZHILI = "ZhiLi";

        public const string LILIANG = "LiLiang";

        public const string MINJIE = "MinJie";

        public const string NAILI = "NaiLi";

        public const string MINGZHONG = "MingZhong";

        public const string SHANBIATTR = "shanBiAttr";

        public const string SHANBIZHUANJING = "ShanBiZhuanJing";

        public const string BAOJIZHUANJING = "BaoJiZhuanJing";

        public const string BAOJIKANGXING = "BaoJiKangXing";    

        public const string BAOJISHANGHAI = "BaoJiShangHai";

        public const string BAOJIJIANSHANG = "BaoJiJianShang";
    }

    public class TagEnum
    {
        public const string HERO = "hero";//玩家
        public const string PLAYER = "player";//玩家
        public const string MONSTER = "mob";//怪物

    }


    public class GameRule
    {
        public GameRule()
        {
        }


        /// <summary>
        /// Maps hotkeys 1 to 5, 113 and 115 to hero skill ids; any other key gives -1.
        /// </summary>
        public static int GetHeroSkillByFastKey(int fastKey)
        {
            switch (fastKey)
            {
                case 1:
                    return (int)SkillEnum.FAST_SKILL_ID_NUM1;
                case 2:
                    return (int)SkillEnum.FAST_SKILL_ID_NUM2;
                case 3:
                    return (int)SkillEnum.FAST_SKILL_ID_NUM3;
                case 4:
                    return (int)SkillEnum.FAST_SKILL_ID_NUM4;
                case 5:
                    return (int)SkillEnum.FAST_SKILL_ID_NUM5;
                case 113:
                    return (int)SkillEnum.FAST_SKILL_ID_NUM113;
                case 115:
                    return (int)SkillEnum.FAST_SKILL_ID_NUM115;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Same as the hero mapping but without 115, so key 115 gives -1 here.
        /// </summary>
        public static int GetMountSkillByFastKey(int fastKey)
        {
            switch (fastKey)
            {
                case 1:
                    return (int)SkillEnum.MOUNT_SKILL_1;
                case 2:
                    return (int)SkillEnum.MOUNT_SKILL_2;
                case 3:
                    return (int)SkillEnum.MOUNT_SKILL_3;
                case 4:
                    return (int)SkillEnum.MOUNT_SKILL_4;
                case 5:
                    return (int)SkillEnum.MOUNT_SKILL_5;
                case 113:
                    return (int)SkillEnum.MOUNT_SKILL_113;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// The value is compared against mount skill ids, which reverses GetMountSkillByFastKey.
        /// The id for key 113 gives Q, and any unlisted value gives a question mark.
        /// </summary>
        public static string GetMountUIKeyByFastKey(int fastKey)
        {
            switch (fastKey)
            {
                case (int)SkillEnum.MOUNT_SKILL_1:
                    return "1";
                case (int)SkillEnum.MOUNT_SKILL_2:
                    return "2";
                case (int)SkillEnum.MOUNT_SKILL_3:
                    return "3";
                case (int)SkillEnum.MOUNT_SKILL_4:
                    return "4";
                case (int)SkillEnum.MOUNT_SKILL_5:
                    return "5";
                case (int)SkillEnum.MOUNT_SKILL_113:
                    return "Q";

                default:
                    return "?";
            }
        }



     



        /// <summary>
        /// True only for 25, 26 and 27, the ids that GetA3ANextKey cycles through.
        /// </summary>
        public static bool IsA3ASkill(int key)
        {
			if(key == 25 || key == 26 || key == 27)
				return true;
			else
				return false;
        }

        /// <summary>
        /// A3A循环跳转
        /// </summary>
        /// <param name="key">技能ID</param>
        /// <returns></returns>
        public static int GetA3ANextKey(int key)
        {
            // Steps the cycle 25 to 26 to 27 and back to 25, so starting at 26, two calls give 27
            // and then 25. Ids outside the cycle give -1.
            switch (key)
            {
				case 25:
					return 26;
				case 26:
					return 27;
				case 27:
					return 25;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// 是否是主动技能
        /// </summary>
        /// <param name="skillID"></param>
        /// <returns></returns>
        public static bool IsZhudongSkill(int skillID)
        {
            // The skill must exist in the table, because its useType is read directly from the
            // looked-up content.
            Table_SkillContent content = TableManager.GetSkillContent(skillID);
            return content.useType == (int)UseTypeEnum.ZHUDONG;
        }

        public static int getDouQi()
        {
            // Always returns 1, whatever the game state.
            return 1;
        }

        /// <summary>
        /// 判断一个精灵是否能被攻击
        /// </summary>
        /// <param name="actor"></param>
        /// <returns></returns>
        public static bool IsValidAttackTarget(Actor actor)
        {
            // A null actor is never a valid target; otherwise the actor decides through
            // CanBeAttaced with true, while IsCastSkillDistOK passes false.
            if (actor == null)
            {
                return false;
            }
            return actor.CanBeAttaced(true);
        }

        ///<summary>
        ///填充攻击目标，包括设置目标和战斗列表的处理
        ///</summary>
        public static void FillAttackTarget(Pawn srcSpr, int destSpriteID)
        {
            //可能 Destroy
            Pawn destSpr = (Pawn)ActorsManager.Instance.GetActorById(destSpriteID);
            // Stops when the id no longer resolves to an actor.
            if (destSpr == null)
            {
                return;
            }
            if (destSpr.Data.isSelf)
            {
                //  添加战斗列表
                ActorsManager.Instance.SelfPawn.AramlistAdd(srcSpr);
            }
            // srcSpr and its current SeleteActor must be non-null here, because both are read; the
            // selection is reassigned only when the actor id differs.
            if (srcSpr.SeleteActor.ActorId != destSpr.ActorId)
            {
                srcSpr.SeleteActor = destSpr;
            }
        }


		/// <summary>
		/// Starts from the local player's position, and position type 0 with a given attacker uses
		/// the attacker's position instead. Each case of the switch passes its result through
		/// PathFindingHelp.CheckBlockPos from the player's position. A type the switch does not
		/// list returns the starting position.
		/// </summary>
		public static Vector3 GetSkillPos(int skillID, Actor attackSp, float mouseX, float mouseZ)
        {
            var ski = TableManager.GetSkillContent(skillID);

            var selfSprite = ActorsManager.Instance.SelfPawn;
            Vector3 pos = selfSprite.Postion;

            if (ski.positionType == 0 && attackSp != null)
            {
                pos = attackSp.Postion;
            }

            if (ski.positionType > 0)
            {
                switch (ski.positionType)
                {
                    case (int)SkillDistanceCalcTypeEnum.MOSHOU:

                        if (ski == null || attackSp == null)
                        {
                            return pos;
                        }
                        Vector3 des = attackSp.Postion;
                        // Stops positionValue short of the target along the line from the player:
                        // player at (0,0,0), target at (10,0,0) and value 2 give (8,0,0). Because
                        // y is zeroed after normalizing, the pull-back has no vertical part.
                        Vector3 dri = des - pos;
                        dri.Normalize();
                        dri.y = 0;
                        des -= dri * ski.positionValue;
                        return PathFindingHelp.GetInst().CheckBlockPos(pos, des, true);

                    case (int)SkillDistanceCalcTypeEnum.MOUSECLICK_POINT:

                        // The clicked point is taken at height 0 and pulled back toward the player
                        // by positionValue in the same way.
                        des = new Vector3(mouseX, 0, mouseZ);
                        dri = des - pos;
                        dri.Normalize();
                        dri.y = 0;
                        des -= dri * ski.positionValue;
                        return PathFindingHelp.GetInst().CheckBlockPos(pos, des, true);

                    case (int)SkillDistanceCalcTypeEnum.PLAYER_FIXED_DIST:

                        // Moves positionValue units along the player's facing direction.
                        des = pos + selfSprite.ActorModule.forward() * ski.positionValue;
                        return PathFindingHelp.GetInst().CheckBlockPos(pos, des, true);
                }
            }
            return pos;
        }
        

        #region 判断技能释放距离是否足够
        /// <summary>
        /// 判断技能释放距离是否足够
        /// </summary>
        /// <param name="sourSprite"></param>
        /// <param name="destSprite"></param>
        /// <param name="skillID"></param>
        /// <returns></returns>
        public static bool IsCastSkillDistOK(Actor sourSprite, Actor destSprite, int skillID)
        {
            if (sourSprite == null || destSprite == null)
            {
                return false;
            }

            // Range comes from the player's own skill data, so a skill the player does not hold is
            // never in range.
            SkillGui_ID skill = PlayerGameInfo.GetInst().GetSkillVO(skillID);
            if (skill == null)
            {
                return false;
            }

            if (destSprite == null)
            {
                return false;
            }
            //不能被选击
            if (!destSprite.CanBeAttaced(false))
            {
                return false;
            }

            Vector2 posSour = sourSprite.gridPosiV2;
            Vector2 posDest = destSprite.gridPosiV2;

            // Distance is measured between two-dimensional grid positions, so height is ignored.
            float posDist = Vector2.Distance(posSour, posDest);
            float skillDist = skill.skillDist;

            // Monsters widen the range by their body size, and a monster with no config entry
            // counts as out of range. For example, skill range 3, body size 2 and grid distance
            // 4.5 give 4.5 <= 5, which is in range, since the bound is inclusive.
            int monsterSize = 0;
            if (destSprite is MonsterPawn)
            {
                Table_MonsterInfo mf = TableManager.GetMonsterConfig(destSprite.Data.ModelID);
                if (mf == null)
                {
                    return false;
                }
                monsterSize = mf.bodysize;
            }
            skillDist += monsterSize;
            if (posDist <= skillDist)
            {
                return true;
            }
            return false;
        }
        #endregion
        ///<summary>
        ///精灵是否自己处理
        ///</summary>
        public static bool IsWithSelf(SpiritInfo otherData)
        {
            HumanPawn player = ActorsManager.Instance.SelfPawn;
            // No data or no local player gives false.
            if (otherData == null || player == null)
            {
                return false;
            }
            SpiritInfo selfData = player.Data;
            // True for the local player itself, for anything whose Owner equals the local player's
            // IndexID, and otherwise for actors in the local player's hurt actor list.
            if (otherData.isSelf)
            {
                return true;
            }
            if (otherData.Owner == selfData.IndexID)
            {
                return true;
            }
            return player.IsInHurtActorList(otherData.IndexID);
        }
        /// <summary>
        /// 根据数值获取对应的时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string GetTimeString(int time)
        {
            // Zero or negative input gives 00:00:00 with ASCII colons, while other values are
            // joined with full-width colons.
            if (time <= 0)
            {
                return "00:00:00";
            }
            // Hours wrap at 24, so whole days are dropped: 3725 gives 01：02：05, and 90000 gives
            // 01：00：00.
            int S = time % 60;
            int M = (time / 60) % 60;
            int H = (time / 3600) % 24;
            return string.Format("{0:00}", H) + "：" + string.Format("{0:00}", M) + "：" + string.Format("{0:00}", S);
        }      
        
        #region 根据_skillID得到对应的动画信息
        /// <summary>
        /// 根据_skillID得到对应的动画信息
        /// </summary>
        /// <param name="_skillId"></param>
        /// <param name="_effId"></param>
        /// <returns></returns>
        public static bool GetEffIdFromSkillID(int _skillId, ref int _effId)
        {
            Table_SkillContent skillcon = TableManager.GetSkillContent(_skillId);
            // _effId is left unchanged whenever false is returned, and an effectID of 0 counts the
            // same as a missing skill.
            if (skillcon == null || skillcon.effectID == 0)
            {
                return false;
            }

            _effId = skillcon.effectID;
            return true;
        }
        #endregion
    }
}
