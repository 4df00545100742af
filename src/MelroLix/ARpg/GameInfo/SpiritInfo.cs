/*
 * Holds the client-side state of one actor: combat stats, appearance, guild and title data, mount
 * values, combat-power parts and life attributes. Server updates arrive through the two SetValue
 * overloads, which map a FieldKey constant to a property setter. Some setters have side effects:
 * MoveSpeed recomputes fMoveSpeed, PkModel updates BattleModeManager when isSelf is set, CurrDouQi
 * and ManZhanLi notify DouHunWindowManager, and CurrExp plays the experience effect on the local
 * pawn. Level and CurrExp share m_npreLevel, so a level change must be written before the
 * experience value that follows it. ResetPoolItem clears the object for reuse as an IResetable,
 * and DeeppCopy produces a copy that does not share the skill or title lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;


namespace MelroLix.ARpg.GameInfo
{
	/// <summary>
	/// Reuse goes through ResetPoolItem, which writes the backing fields directly, so none of the
	/// setter side effects run during a reset.
	/// </summary>
	public class SpiritInfo:IResetable
	{
		public bool isInvincible;  //庇护状态
		public int FirelLevel;
		public ENUM_BATTLETYPE m_BattleType;
		public bool isSelf;
		public  Table_ModelInfo bodyModelMeta;
		public int initDir;
		public BuffsInfo buffsInfo = new BuffsInfo();
		public int ColorType;
		 /// <summary>
		 /// Eight flags, read by index through the properties below: 0, 3, 4, 5, 6 and 7. Indices 1
		 /// and 2 are not read in this class. ResetPoolItem replaces the array instead of clearing
		 /// it, so a reference to the old array kept elsewhere still holds the old flags.
		 /// </summary>
		 public bool [] SPRITE_SPECIAL_STATE=new bool[8];
	 
     
	    /// <summary>
	    /// Only TYPE_NULL counts as not fighting. ResetPoolItem puts m_BattleType back to
	    /// TYPE_NULL.
	    /// </summary>
	    public bool isInFightingMode { get { return m_BattleType!= ENUM_BATTLETYPE.TYPE_NULL; } }

	    public bool isFroze { get { return SPRITE_SPECIAL_STATE[0]; } }

		public bool isFrozePrivate { get { return SPRITE_SPECIAL_STATE[6]; } }

		public bool isUseTranspoint { get { return SPRITE_SPECIAL_STATE[7]; } }

		public bool isHide { get { return SPRITE_SPECIAL_STATE[3]; } }

		public bool isUnattackable { get { return SPRITE_SPECIAL_STATE[4]; } }

		public bool isTushabaohu { get { return SPRITE_SPECIAL_STATE[5]; } }

		/// <summary>
		/// Derived value that only the MoveSpeed setter and ResetPoolItem write. It is the raw
		/// MoveSpeed divided by 25, so the default of 5 matches a raw speed of 125.
		/// </summary>
		private float _fMoveSpeed = 5f;

		public float fMoveSpeed { get { return _fMoveSpeed; } }

		/// <summary>
		/// Any nonzero MagicAvatarId counts as transformed. Setting it back to 0 ends the state.
		/// </summary>
		public bool isSheep { get { return MagicAvatarId != 0; } }
	
        public bool isRedMonster;
		public byte NameColor; //姓名颜色

		public int NormalBodyAvatarID; //普通身体的时装

		public int FlyMountAvatarId;//飞行坐骑的时装

	    public int SevenDayWingID;
		//坐骑本身属性

		public bool isOpenMountFight;//是否处于坐骑栏出战状态

		public float CurrME = 0;//当前坐骑能量

		/// <summary>
		/// Starts at 1, and ResetPoolItem sets it back to 1, while CurrME starts at 0.
		/// </summary>
		public float MaxME = 1;//最大坐骑能量

		public float AttackME=0;//坐骑附加攻击力

		public float DefME=0;//坐骑附加防御力

		public string AvatarId
		{
			get {return m_AvatarId; }
			set { m_AvatarId=value; }
		}

		/// <summary>
		/// The four *_M values override the base appearance ids. The HeadWearId, DressId, PantsId
		/// and OutfitAvatarId getters return the _M value whenever it is nonzero.
		/// </summary>
		public int HeadWearId_M
		{
			get{return m_nHeadWearId_m;}
			set{m_nHeadWearId_m = value;}
		}
		public int DressId_M
		{
			get{return m_nDressId_m;}
			set{m_nDressId_m = value;}
		}
		public int PantsId_M
		{
			get{return m_nPantsId_m;}
			set{m_nPantsId_m = value;}
		}
		public int OutfitAvatarId_M
		{
			get{return m_nOutfitAvatarId_m;}
			set{m_nOutfitAvatarId_m = value;}
		}

		/// <summary>
		/// The getter and setter use different fields. With m_nHeadWearId at 3001 and HeadWearId_M
		/// at 0 it reads 3001. After HeadWearId_M = 5002 it reads 5002 whatever the base holds, and
		/// setting HeadWearId then only changes the hidden base value. Clearing the _M value to 0
		/// shows the base again.
		/// </summary>
		public int HeadWearId
		{
			get{return HeadWearId_M!=0?HeadWearId_M:m_nHeadWearId;}
			set{m_nHeadWearId = value;}
		}
		public int DressId
		{
			get{return DressId_M!=0?DressId_M:m_nDressId;}
			set{m_nDressId = value;}
		}
		public int PantsId
		{
			get{return PantsId_M!=0?PantsId_M:m_nPantsId;}
			set{m_nPantsId = value;}
		}
		public int OutfitAvatarId
		{
			get{return OutfitAvatarId_M!=0?OutfitAvatarId_M:m_nOutfitAvatarId;}
			set{m_nOutfitAvatarId = value;}
		}

		public int AircraftAvatarId
		{
			get{return m_nAircraftAvatarId;}
			set{m_nAircraftAvatarId = value;}
		}

		public int MagicAvatarId
		{
			get{return m_nMagicAvatarId;}
			set{m_nMagicAvatarId = value;}
		}

		/// <summary>
		/// Debug text for the mount values, for example "MF:True a:10 d:5 e:3/8" for fight on,
		/// attack 10, defence 5 and energy 3 of 8.
		/// </summary>
		public string ToString_MountDetail(){
			return string.Format("MF:{0} a:{1} d:{2} e:{3}/{4}"
			                     ,isOpenMountFight,AttackME,DefME,CurrME,MaxME);
		}

		/// <summary>
		/// Starts at -1, and ResetPoolItem sets it back to -1. The setter writes a trace line on
		/// each assignment, while ResetPoolItem writes the field directly with no trace.
		/// </summary>
		private int _mountID=-1;

		public int mountID{
			set{
				_mountID = value;
				TTrace.p("设置坐骑id:"+value);
			}
			get{
				return _mountID;
			}
		}

		/// <summary>
		/// Derived only from AircraftAvatarId being nonzero. SitState and mountID do not affect it.
		/// </summary>
		public bool horseState{get{ return AircraftAvatarId!=0;}}
		#region 属性
		private  int m_nIndexID;		   //
		public  int IndexID { get { return m_nIndexID; } set { m_nIndexID = value; } }
		
		private  int m_nType;			   //类型 玩家 1 怪物 2
		public  int Type { get { return m_nType; } set { m_nType = value; } }

		private  int m_nModelID;			   //配置ID
		public  int ModelID { get { return m_nModelID; } set { m_nModelID = value; } }
		
		private  string m_name;			     //名字

		public  string Name { get { return m_name; } set { m_name = value; } }

		private  short m_sPosX;			   //坐标X
		public  short PositionX { get { return m_sPosX; } set { m_sPosX = value; } }
		private  short m_sPosY;			   //坐标Y
		public  short PositionY { get { return m_sPosY; } set { m_sPosY = value; } }
		
		private  int m_nHeadIcon;			   //头像菜单id	
		public  int HeadIcon { get { return m_nHeadIcon; } set { m_nHeadIcon = value; } }

		private  int m_nOccupation;			   //职业

		public  int Occupation { get { return m_nOccupation; } set { m_nOccupation = value; } }

		public  int m_nFlyAvatarSpee=0;			   //速度

		private  int m_nGangID;			   //公会ID
		public  int GangID { get { return m_nGangID; } set { m_nGangID = value; } }

		private  string m_Gangname=string.Empty;		   //公会名字
		public  string Gangname { get { return m_Gangname; } set { m_Gangname = value; } }

		private  int m_GangLevel;		   //公会等级
		public  int GangLevel { get { return m_GangLevel; } set { m_GangLevel = value; } }

		private  int m_nViewInFMNum;		   //帮会战道具编号
		public  int ViewInFMNum { get { return  m_nViewInFMNum; } set { m_nViewInFMNum = value; } }

		private  int m_nDuty;			   //职位

		public  int Duty { get { return m_nDuty; } set { m_nDuty = value; } }

		private  short m_sFlyHeight;		//飞行高度
		public  short FlyHeight { get { return m_sFlyHeight; } set { m_sFlyHeight = value; } }
		
		 private string m_AvatarId;			   //八位数
		
		 private int m_nHeadWearId;			   //头饰
		 private int m_nDressId;			   //衣服
		 private int m_nPantsId;			   //裤子
		 private int m_nOutfitAvatarId;			   //外装
		 private int m_nAircraftAvatarId;			   //交通工具
		
		 private int m_nHeadWearId_m;			   //头饰
		 private int m_nDressId_m;			   //衣服
		 private int m_nPantsId_m;			   //裤子
		 private int m_nOutfitAvatarId_m;			   //外装
		
		private  int m_nMagicAvatarId;			   //变身
		
		private  sbyte m_nSitState;		   //坐骑状态

		public  sbyte SitState { get { return m_nSitState; } set { m_nSitState = value; } }

		private  int m_nIsShowTitle = 0;		   //是否显示称号

		public  int IsShowTitle { get { return m_nIsShowTitle; } set { m_nIsShowTitle = value; } }

		protected List<int> m_nChengHao = new List<int>();

		private  string m_nAchieveTitle;		    //称号
		public  string AchieveTitle { get { return m_nAchieveTitle; } set { m_nAchieveTitle = value; } }
		
		private  int m_nSuitLightId;		   //当前套装levelid
		public  int SuitLightId { get { return m_nSuitLightId; } set { m_nSuitLightId = value; } }
		
		private  int m_nLifeState;			   //人生状态

		public  int LifeState { get { return m_nLifeState; } set { m_nLifeState = value; } }

		private  int m_nOnStalling; //是否在摆摊
		public  int OnStalling { get { return m_nOnStalling; } set { m_nOnStalling = value; } }

		private  string m_StallName; //摆摊描述
		public  string StallName { get { return m_StallName; } set { m_StallName = value; } }
		
		private  int m_nPkModel;			   //PK模式

		/// <summary>
		/// The BattleModeManager calls run only when isSelf is already true. isSelf has to be set
		/// before PkModel for the local player's PK mode to reach the manager. Other actors only
		/// store the value.
		/// </summary>
		public  int PkModel { get { return m_nPkModel; }
			set { 
				m_nPkModel = value;
				if(isSelf)
				{
					BattleModeManager.GetInstance.ResetModel(value);
					BattleModeManager.GetInstance.SetPKSelectionChange(value);
				}

			}
		}
		
		private  float m_fRandomAttack;	   //随机一次攻击 
		public  float RandomAttack { get { return m_fRandomAttack; } set { m_fRandomAttack = value; } }
		
		private  float m_fAttcak;			   //攻击力
		public  float Attcak { get { return m_fAttcak; } set { m_fAttcak = value; } }

		private  float m_fDefence;			   //防御力
		public  float Defence { get { return m_fDefence; } set { m_fDefence = value; } }

		private  float m_fHit;				   //命击
		public  float Hit { get { return m_fHit; } set { m_fHit = value; } }

		private  float m_fDodge;			   //闪避

		public  float Dodge { get { return m_fDodge; } set { m_fDodge = value; } }

		private  float m_fCrit;			   //暴击
		public  float Crit { get { return m_fCrit; } set { m_fCrit = value; } }
		
		private  float m_fCritCalMultiple; //暴击倍数

		public  float CritCalMultiple { get { return m_fCritCalMultiple; } set { m_fCritCalMultiple = value; } }

		private  float m_fCritCalBreak;	   //抵抗暴击

		public  float CritCalBreak { get { return m_fCritCalBreak; } set { m_fCritCalBreak = value; } }

		private  float m_fCritCalBreakMultiple;//抵抗暴击倍数

		public  float CritCalBreakMultiple { get { return m_fCritCalBreakMultiple; } set { m_fCritCalBreakMultiple = value; } }

		private  float m_fMaxHP;				   //最大血量上限
		public  float MaxHP { get { return m_fMaxHP; } set { m_fMaxHP = value; } }

		private float m_fCurrHp = -1;			//当前血量
		public  float CurrHP { get { return m_fCurrHp; } set { m_fCurrHp = value; } }

		private  float m_fMaxMP;				   //蓝量上限
		public  float MaxMP { get { return m_fMaxMP; } set { m_fMaxMP = value; } }
		
		private  float m_nAttackSpeed;		   //攻击速度
		public  float AttackSpeed { get { return m_nAttackSpeed; } set { m_nAttackSpeed = value; } }
		
		private  float m_sMoveSpeed;		   //移动速度
		/// <summary>
		/// Stores the raw server value and keeps fMoveSpeed in step at value / 25. For example, a
		/// raw speed of 150 gives 6.
		/// </summary>
		public  float MoveSpeed { 
			get { return m_sMoveSpeed; } 
			set {
				m_sMoveSpeed = value;
				_fMoveSpeed = m_sMoveSpeed/25f;
			} 
		}
		
		private  float m_fHurt;			   //固定伤害

		public  float Hurt { get { return m_fHurt; } set { m_fHurt = value; } }

		private  float m_fHurtReduction;	   //固定减免

		public  float HurtReduction { get { return m_fHurtReduction; } set { m_fHurtReduction = value; } }

		private  float m_fHitRate;			   //命中概率

		public  float HitRate { get { return m_fHitRate; } set { m_fHitRate = value; } }

		private  float m_fDodgeRate;		   //闪避概率

		public  float DodgeRate { get { return m_fDodgeRate; } set { m_fDodgeRate = value; } }

		private  float m_fCriticalRate;	   //暴击概率
		public  float CriticalRate { get { return m_fCriticalRate; } set { m_fCriticalRate = value; } }

		private  float m_fCriticalBreakRate;//抗暴概率
		public  float CriticalBreakRate { get { return m_fCriticalBreakRate; } set { m_fCriticalBreakRate = value; } }

		private  float m_fStrength;			   //力量

		public  float Strength { get { return m_fStrength; } set { m_fStrength = value; } }

		private  float m_fAgility;			   //敏捷

		public  float Agility { get { return m_fAgility; } set { m_fAgility = value; } }

		private  float m_fIntelligence;		   //智力

		public  float Intelligence { get { return m_fIntelligence; } set { m_fIntelligence = value; } }

		private  float m_fStamina;			   //耐力

		public  float Stamina { get { return m_fStamina; } set { m_fStamina = value; } }

		private  float m_fRen_Dps;			   //人攻击
		public  float Ren_Dps { get { return m_fRen_Dps; } set { m_fRen_Dps = value; } }

		private  float m_fDi_Dps;			   //地攻击
		public  float Di_Dps { get { return m_fDi_Dps; } set { m_fDi_Dps = value; } }

		private  float m_fShui_Dps;			   //水攻击
		public  float Shui_Dps { get { return m_fShui_Dps; } set { m_fShui_Dps = value; } }

		private  float m_fHou_Dps;			   //火攻击
		public  float Hou_Dps { get { return m_fHou_Dps; } set { m_fHou_Dps = value; } }

		private  float m_fFeng_Dps;			   //风攻击
		public  float Feng_Dps { get { return m_fFeng_Dps; } set { m_fFeng_Dps = value; } }

		private  float m_fRen_Resisit;		   //人抗性

		public  float Ren_Resisit { get { return m_fRen_Resisit; } set { m_fRen_Resisit = value; } }

		
		private  float m_fDi_Resisit;		   //地抗性
		public  float Di_Resisit { get { return m_fDi_Resisit; } set { m_fDi_Resisit = value; } }

		private  float m_fShui_Resisit;		   //水抗性
		public  float Shui_Resisit { get { return m_fShui_Resisit; } set { m_fShui_Resisit = value; } }

		private  float m_fHuo_Resisit;		   //火抗性
		public  float Huo_Resisit { get { return m_fHuo_Resisit; } set { m_fHuo_Resisit = value; } }

		private  float m_fFeng_Resisit;		   //风抗性

		public  float Feng_Resisit { get { return m_fFeng_Resisit; } set { m_fFeng_Resisit = value; } }

		private  float m_fFreePoints;		   //属性点
		public  float FreePoints { get { return m_fFreePoints; } set { m_fFreePoints = value; } }
		
		private  float m_npreLevel;			   //玩家前一个等级
		private  float m_nLevel;			   //玩家等级

		/// <summary>
		/// Each assignment first copies the old level into m_npreLevel. CurrExp compares the two to
		/// detect a level-up, so two Level writes without a CurrExp write between them lose the
		/// first old level.
		/// </summary>
		public float Level
        {
            get { return m_nLevel; }
            set 
            {
                m_npreLevel = m_nLevel;
                m_nLevel = value; 
            }
        }

		/// <summary>
		/// The result is truncated to int. Level 10 gives 2316 + 1200 = 3516, and a fractional
		/// level 10.5 gives 3576.
		/// </summary>
		public  int getAttackValue(){
			return (int)(2316+Level*120);
		}

		private  long  m_fCurrExp;		     //当前玩家经验
		/// <summary>
		/// Besides storing the value, the setter works out how much experience was gained and shows
		/// it on the local pawn. The effect only plays when a SelfPawn exists and the stored
		/// experience is not negative. The stored value and m_npreLevel are updated in either case.
		/// </summary>
		public  long  CurrExp { 
			get { return m_fCurrExp; } 
			set
			{
				// This is the plain difference, used when the level has not changed since the last
				// write.
				long expValue = value - m_fCurrExp;
				if(m_fCurrExp >= 0 && ActorsManager.Instance.SelfPawn != null)//正式升级的时候忽略
				{
					// A level-up is detected by Level differing from m_npreLevel, which Level's
					// setter recorded. A drop in experience at the same level also falls through
					// to the else branch.
					if(m_fCurrExp < value && Level == m_npreLevel)//当经验没有升级而且增加
					{
						ActorsManager.Instance.SelfPawn.ShowExpEffect(expValue);
					}
					else
					{
						// The level count uses PlayerGameInfo's current level, not this object's
						// Level. With old level 10 and current level 11, loopT is 1.
						int loopT = (int)(PlayerGameInfo.GetInst().Data.Level - m_npreLevel);
						expValue = value;
						for(; loopT > 0; loopT --)
						{
							// This adds the experience table value of each level passed. Example:
							// old exp 800, new exp 100, level 10 to 11, table exp for level 10 is
							// 1000. That gives 100 + 1000, and after the next step 300.
							expValue +=	TableManager.GetUpLevelInfoFromLevel((int)PlayerGameInfo.GetInst().Data.Level - loopT).exp;		
						}
						// Subtracting the old amount gives the total earned across the level
						// boundary.
						expValue -= m_fCurrExp;
						
						ActorsManager.Instance.SelfPawn.ShowExpEffect(expValue);
					}
				}
				
				m_fCurrExp =value;
				// This resyncs m_npreLevel so the next experience write at the same level takes
				// the simple branch.
				m_npreLevel = Level;
			}
		}
		private  float m_fPrestige;		   //声望
		public  float Prestige { get { return m_fPrestige; } set { m_fPrestige = value; } }
		
		private  float m_fCurrMP;			   //当前内力值
		public  float CurrMP { get { return m_fCurrMP; } set { m_fCurrMP = value; } }
		
		private  float m_fPetLoyal;			   //当前宠物忠诚度

		public  float PetLoyal { get { return m_fPetLoyal; } set { m_fPetLoyal = value; } }

		private  float m_fClearDebuff;		   //客户端展示值 解除防护
		public  float ClearDebuff { get { return m_fClearDebuff; } set { m_fClearDebuff = value; } }
		
		private  float m_fCurrDouQi;		   //当前值
		/// <summary>
		/// The window manager is notified on every assignment, including one with an unchanged
		/// value and ones made through SetValue.
		/// </summary>
		public  float CurrDouQi { get { return m_fCurrDouQi; } set { m_fCurrDouQi = value;DouHunWindowManager.GetInst().OnUpdateDouQi();} }
		
		private  float m_fMaxDouQi;		   //最大斗气
		public  float MaxDouQi { get { return m_fMaxDouQi; } set { m_fMaxDouQi = value; } }
		
		private  float m_ManZhanLi;			   //个人战力
		/// <summary>
		/// Like CurrDouQi, every assignment refreshes the combat display through
		/// DouHunWindowManager.
		/// </summary>
		public  float ManZhanLi { get { return m_ManZhanLi; } set { m_ManZhanLi = value;DouHunWindowManager.GetInst().OnUpdateCombat();} }

		private  float m_fAttriCombat;			   //属性战力
		public  float AttriCombat { get { return m_fAttriCombat; } set { m_fAttriCombat = value; } }

		private  float m_fSkillCombat;			   //技能战力 
		public  float SkillCombat { get { return m_fSkillCombat; } set { m_fSkillCombat = value; } }

		private  float m_fDouHunCombat;			   //斗魂战力
		public  float DouHunCombat { get { return m_fDouHunCombat; } set { m_fDouHunCombat = value; } }

		private  float m_fZuoQiCombat;			   //坐骑战力
		public  float ZuoQiCombat { get { return m_fZuoQiCombat; } set { m_fZuoQiCombat = value; } }
		
		private  float m_fYiHuoCombat;			   //异火战力
		public  float YiHuoCombat { get { return m_fYiHuoCombat; } set { m_fYiHuoCombat = value; } }
		
		private  float m_fDouYiCombat;			   //斗翼战力
		public  float DouYiCombat { get { return m_fDouYiCombat; } set { m_fDouYiCombat = value; } }
		
		private  float m_fLianDanCombat;			   //炼丹战力
		public  float LianDanCombat { get { return m_fLianDanCombat; } set { m_fLianDanCombat = value; } }
		
		private  float m_fVitality;		   //活力值
		public  float Vitality { get { return m_fVitality; } set { m_fVitality = value; } }
		
		private  float m_fCurrPopularity;	   //人气
		public  float CurrPopularity { get { return m_fCurrPopularity; } set { m_fCurrPopularity = value; } }
		
		private  float m_fCurrPrestige;	   //规定时间获得声望上限
		public  float CurrPrestige { get { return m_fCurrPrestige; } set { m_fCurrPrestige = value; } }
		
		private  int m_fContribute;		     //帮派建设度
		public  int Contribute { get { return m_fContribute; } set { m_fContribute = value; } }
		
		private bool  m_iIsPhoto;			   //是否拍照
		public bool IsPhoto { get { return m_iIsPhoto; } set { m_iIsPhoto = value; } }
		
		private  byte m_fYiHuoSword;		   //异火飞剑类型id
		public  byte YiHuoSword { get { return m_fYiHuoSword; }
		set { m_fYiHuoSword = value;
		}
	}
		
		protected int m_wingID;			   //斗翼翅膀 1-5,0表示没有
		public int DouYiWingID { get { return m_wingID; } set { m_wingID = value;
		} }
		
		protected int m_wingID_m;			   //斗翼模型
		public int DouYiMustID { get { return m_wingID_m; } set { m_wingID_m = value; } }
		
		protected int m_wingID_YX;			   //勇行翼ID
		public int DouYiWingIDYX { get { return m_wingID_YX; } set { m_wingID_YX = value; } }

		private byte m_FirstLogin; // 第一次上线角色展示

		public byte FirstLogin { get { return m_FirstLogin; } set { m_FirstLogin = value; } }

		private byte m_bMarry;

		private  byte m_fYiHuoFuse;		   //异火融合
		public  byte YiHuoFuse { get { return m_fYiHuoFuse; } set { m_fYiHuoFuse = value; } }
	
//生活属性
	protected float m_nSavvy;
	public float savvy{
		get{return m_nSavvy;}
		set{m_nSavvy = value;}
	}		//悟性
	protected float m_nFight;
	public float fight{
		get{return m_nFight;}
		set{m_nFight = value;}
	}	//战力
	protected float m_nProtect;
	public float protect{
		get{return m_nProtect;}
		set{m_nProtect = value;}
	}	//保护力
	protected float m_nStrength;
	public float strength{
		get{return m_nStrength;}
		set{m_nStrength = value;}
	}	//体质
	protected float m_nInteligence;
		public float inteligence{
		get{return m_nInteligence;}
		set{m_nInteligence = value;}
	}		//智力
	protected float m_nFightAblity;
		public float fightAblity{	
		get{return m_nFightAblity;}
		set{m_nFightAblity = value;}
	}	//战斗
	protected float m_nProtectAblity;
		/// <summary>
		/// The field declared just above is not the one this property uses. strengthAblity reads
		/// and writes m_nStrengthAblity, which is declared below.
		/// </summary>
		public float strengthAblity{
		get{return m_nStrengthAblity;}
		set{m_nStrengthAblity = value;}
	}	//保护
	protected float m_nStrengthAblity;
		/// <summary>
		/// This maps to m_nProtectAblity, declared above strengthAblity. SetValue routes
		/// ROLE_LIFE_PROTECT_ABLITY here.
		/// </summary>
		public float protectAblity{
		get{return m_nProtectAblity;}
		set{m_nProtectAblity = value;}
	}	//体质
	protected float m_nInteligenceAblity;
		public float inteligenceAblity{
		get{return m_nInteligenceAblity;}
		set{m_nInteligenceAblity = value;}
	}	//智力
	protected float m_nMood;
	public float moodValue{
		get{return m_nMood;}
		set{m_nMood = value;}
	}
	protected float m_nEatFullValue;
	public float eatFullValue{
		get{return m_nEatFullValue;}
		set{m_nEatFullValue = value;}
	}
	protected int m_nDouHun;
	public int DouHun{
		get { return m_nDouHun;	}
		set { m_nDouHun = value; }
	}
	/// <summary>
	/// This returns the live list, not a copy. Callers that add to it change this actor's titles,
	/// and ResetPoolItem clears the same list object.
	/// </summary>
	public List<int> ShowChengHao{
		get{return m_nChengHao;}
	}
	
	protected int m_Shaluzhi;
	public int Shaluzhi{
		get{return m_Shaluzhi;}
		set{m_Shaluzhi = value;}
	}
	protected int m_MaxXuanShangCount;
	public int XuanShangMaxCount{
		get{return m_MaxXuanShangCount;}
		set{m_MaxXuanShangCount = value;}
	}
	protected int m_CurrentXuanShangCount;
	public int XuanShangCurrentCount{
		get{return m_CurrentXuanShangCount;}
		set{m_CurrentXuanShangCount = value;}
	}
	protected int m_nOwner;
	public int Owner{
		get{return m_nOwner;}
		set{m_nOwner = value;}
	}
	protected int m_nCurMapId;
	public int CurMapId{
		get{return m_nCurMapId;}
		set{m_nCurMapId = value;}
	}
	protected string m_PartnerName;
	public string ParterName{
		get{return m_PartnerName;}
		set{m_PartnerName = value;}
	}
	#endregion
	

    public List<int> SpectialSkill = new List<int>();
		


		public bool canBeCollected=true;

		/// <summary>
		/// ResetPoolItem clears this list instead of replacing it. DeeppCopy does not copy it, so a
		/// copy and its source share the same path list.
		/// </summary>
		public List<Node> m_path = new List<Node>();

		public SpiritInfo()
		{
		
		}

		/// <summary>
		/// MemberwiseClone copies every field shallowly. Only SpectialSkill and m_nChengHao get new
		/// lists. buffsInfo, the SPRITE_SPECIAL_STATE array, m_path and bodyModelMeta stay shared,
		/// so changing a special-state flag on the copy also changes the source.
		/// </summary>
		public SpiritInfo DeeppCopy()
		{
			SpiritInfo spirit = (SpiritInfo)this.MemberwiseClone();
			// New lists are made before copying so the two objects can add or remove skills and
			// titles without affecting each other.
			spirit.SpectialSkill = new List<int>();
			spirit.m_nChengHao = new List<int>();
			foreach (int skill in SpectialSkill)
			{
				spirit.SpectialSkill.Add(skill);
			}
			foreach (int number in m_nChengHao)
			{
				spirit.m_nChengHao.Add(number);
			}
			return spirit;
		}
		/// <summary>
		/// Only the experience key is handled here, and it goes through the CurrExp setter so the
		/// gain effect runs. Every other key is ignored.
		/// </summary>
		public void SetValue(int key,long _value)
		{
			switch (key)
			{
				case FieldKey.ROLE_CURROLELASTEXP:
					{
						CurrExp = _value;
					}
					break;
				default:
				break;
			}
		}
		/// <summary>
		/// The overload is picked from the static type of the value. An int argument converts more
		/// directly to long than to float, so it binds to the long overload above and is dropped
		/// for every key except experience. Callers need to pass a float for these keys.
		/// </summary>
		public void SetValue(int key,float _value)
		{
			switch (key)
			{
				case FieldKey.ROLE_RANDOMATTACK:
					{
						RandomAttack = _value;
					}
					break;


				case FieldKey.ROLE_ATTACK:
					{
						Attcak = _value;
					}
					break;


				case FieldKey.ROLE_DEFENCE:
					{
						Defence = _value;
					}
					break;

				case FieldKey.ROLE_HIT:
					{
						Hit = _value;
					}
					break;


				case FieldKey.ROLE_DODGE:
					{
						Dodge = _value;
					}
					break;


				case FieldKey.ROLE_CRIT:
					{
						Crit = _value;
					}
					break;


				case FieldKey.ROLE_CRITCALMULTIPLE:
					{
						CritCalMultiple = _value;
					}
					break;


				case FieldKey.ROLE_CRITCALBREAK:
					{
						CritCalBreak = _value;
					}
					break;


				case FieldKey.ROLE_CRITCALBREAKMULTIPLE:
					{
						CritCalBreakMultiple = _value;
					}
					break;

				case FieldKey.ROLE_MAXHP:
					{
						MaxHP = _value;
					}
					break;

				case FieldKey.ROLE_MAXMP:
					{
						MaxMP = _value;
					}
					break;

				case FieldKey.ROLE_MAXME:
					{
						MaxME = _value;
					}
					break;

				case FieldKey.ROLE_ATTACKSPEED:
					{
						AttackSpeed = _value;
					}
					break;

				// This goes through the property rather than the field, so fMoveSpeed is
				// recomputed from the new raw value.
				case FieldKey.ROLE_MOVESPEED:
					{
						MoveSpeed = _value;
					}
					break;

				case FieldKey.ROLE_HURT:
					{
						Hurt = _value;
					}
					break;

				case FieldKey.ROLE_HURTREDUCTION:
					{
						HurtReduction = _value;
					}
					break;

				case FieldKey.ROLE_HITRATE:
					{
						HitRate = _value;
					}
					break;

				case FieldKey.ROLE_DODGERATE:
					{
						DodgeRate = _value;
					}
					break;

				case FieldKey.ROLE_CRITICALRATE:
					{
						CriticalRate = _value;
					}
					break;

				case FieldKey.ROLE_CRITICALBREAKRATE:
					{
						CriticalBreakRate = _value;
					}
					break;



				case FieldKey.ROLE_STRENGTH:
					{
						Strength = _value;
					}
					break;

				case FieldKey.ROLE_STAMINA:
					{
						Stamina = _value;
					}
					break;

				case FieldKey.ROLE_AGILITY:
					{
						Agility = _value;
					}
					break;

				case FieldKey.ROLE_INTELLIGENCE:
					{
						Intelligence = _value;
					}
					break;

				case FieldKey.ROLE_REN_DPS:
					{
						Ren_Dps = _value;
					}
					break;

				case FieldKey.ROLE_DI_DPS:
					{
						Di_Dps = _value;
					}
					break;

				case FieldKey.ROLE_SHUI_DPS:
					{
						Shui_Dps = _value;
					}
					break;

				case FieldKey.ROLE_HOU_DPS:
					{
						Hou_Dps = _value;
					}
					break;

				case FieldKey.ROLE_FENG_DPS:
					{
						Feng_Dps = _value;
					}
					break;

				case FieldKey.ROLE_REN_RESISIT:
					{
						Ren_Resisit = _value;
					}
					break;

				case FieldKey.ROLE_DI_RESISIT:
					{
						Di_Resisit = _value;
					}
					break;

				case FieldKey.ROLE_SHUI_RESISIT:
					{
						Shui_Resisit = _value;
					}
					break;

				case FieldKey.ROLE_HUO_RESISIT:
					{
						Huo_Resisit = _value;
					}
					break;

				case FieldKey.ROLE_FENG_RESISIT:
					{
						Feng_Resisit = _value;
					}
					break;

				case FieldKey.ROLE_FREEPOINTS:
					{
						FreePoints = _value;
					}
					break;
				
				// This goes through the Level setter, so m_npreLevel takes the old level. The
				// CurrExp write that follows a level-up relies on it.
				case FieldKey.ROLE_LEVEL:
					{
						Level = _value;
					}
					break;
			case FieldKey.ROLE_ATTACK_ME_VALUE:			//坐骑攻击力
				{
					AttackME = _value;
				}
				break;
			case FieldKey.ROLE_DEFENCE_ME_VALUE:			//坐骑防御力
				{
					DefME = _value;
				}
				break;
	
				case FieldKey.ROLE_PRESTIGE:
					{
						Prestige = _value;
					}
					break;

				// A direct store with no clamp against MaxHP. A value of -1 is stored as given.
				case FieldKey.ROLE_CURRHP:
					{
					CurrHP = _value;
					}
					break;

				case FieldKey.ROLE_CURRMP:
					{
						CurrMP = _value;
					}
					break;

			case FieldKey.ROLE_CURRME:
				{
					CurrME = _value;
				}
				break;


				case FieldKey.ROLE_PETLOYAL:
					{
						PetLoyal = _value;
					}
					break;

				case FieldKey.ROLE_CLEAR_DEBUFF:
					{
						ClearDebuff = _value;
					}
					break;

				// This goes through the property, which refreshes DouHunWindowManager.
				case FieldKey.ROLE_CURR_DOUQI:
					{
						CurrDouQi = _value;
					}
					break;

				case FieldKey.ROLE_MAX_DOUQI:
					{
						MaxDouQi = _value;
					}
					break;
				case FieldKey.ROLE_MANZHANLI:
					{
						ManZhanLi = _value;
					}
					break;

				case FieldKey.ROLE_Vitality:
					{
						Vitality = _value;
					}
					break;

				case FieldKey.ROLE_CURRPOPULARITY:
					{
						CurrPopularity = _value;
					}
					break;

				case FieldKey.ROLE_CURRPRESTIGE:
					{
						CurrPrestige = _value;
					}
					break;

				

			case FieldKey.ROLE_LIFE_SAVVY_POINTS:
				{
					savvy = _value;
				}
				break;
	

			case FieldKey.ROLE_LIFE_FIGHTING_POINTS:
				{
					fight = _value;
				}
				break;
			
			case FieldKey.ROLE_LIFE_PROTECT_POINTS:
				{
					protect = _value;
				}
				break;

		
			case FieldKey.ROLE_LIFE_STRENGTH_POINTS:
				{
					strength = _value;
				}
				break;
			
			case FieldKey.ROLE_LIFE_INTELIGENCE_POINTS:
				{
					inteligence =_value;
				}
				break;
			
			case FieldKey.ROLE_LIFE_FIGHTING_ABLITY:
				{
					fightAblity = _value;
				}
				break;
			
			case FieldKey.ROLE_LIFE_PROTECT_ABLITY:
				{
					protectAblity = _value;
				}
				break;
			
			case FieldKey.ROLE_LIFE_STRENGTH_ABLITY:
				{
					strengthAblity = _value;
				}
				break;
	
			
			case FieldKey.ROLE_LIFE_INTELIGENCE_ABLITY:
				{
					inteligenceAblity = _value;
				}
				break;
		
			case FieldKey.ROLE_LIFE_MOOD_VALUE:
				{
					moodValue = _value;
				}
				break;
			
			case FieldKey.ROLE_LIFE_EAT_FULL_VALUE:
				{
					eatFullValue = _value;
				}
				break;
				
			// Keys this overload does not know, including the long-only experience key, are
			// ignored silently.
			default:
				break;
			}
		}


	/// <summary>
	/// Puts the pooled instance back to the values a new SpiritInfo has, except that strings become
	/// empty rather than null. Lists and buffsInfo are cleared in place when they exist. Fields are
	/// written directly, so PkModel, CurrExp, CurrDouQi and ManZhanLi side effects do not fire.
	/// </summary>
	public void ResetPoolItem()
	{
		// The existing BuffsInfo object is reused where possible, so references to it held
		// elsewhere stay valid but see reset buffs.
		if (this.buffsInfo != null)
		{
			this.buffsInfo.ReSet();
		}
		else
		{
			buffsInfo = new BuffsInfo();
		}
		this.isInvincible = false;
		this.FirelLevel = 0;
		this.m_BattleType = ENUM_BATTLETYPE.TYPE_NULL;
		// A new array, unlike the lists below, which are cleared in place.
		this.SPRITE_SPECIAL_STATE = new bool[8];

		this.isSelf = false;
		this.bodyModelMeta = null;
		this.initDir = 0;
		ColorType = 0;
		this.isRedMonster = false;
         // The derived speed goes back to 5 while the raw m_sMoveSpeed below goes to 0. The two
         // are only linked again when MoveSpeed is next set.
         _fMoveSpeed = 5f;
         this.NameColor = 0;
         NormalBodyAvatarID = 0;
         FlyMountAvatarId = 0;
         SevenDayWingID = 0;
         isOpenMountFight = false;
         CurrME = 0;
         MaxME = 1;
         AttackME = 0;
         DefME = 0;
         // Goes back to the same -1 as the initializer, bypassing the traced setter.
         _mountID = -1;
         m_nIndexID = 0;
         m_nType = 0;
         m_nModelID = 0;
         // A reused instance returns an empty name, while a new instance returns null until Name
         // is set.
         m_name = string.Empty;
         m_sPosX = 0;
         m_sPosY = 0;
         m_nHeadIcon = 0;
         m_nOccupation = 0;
         m_nGangID = 0;
         m_Gangname = string.Empty;
         m_GangLevel = 0;
         m_nViewInFMNum = 0;
         m_nDuty = 0;
         m_sFlyHeight = 0;
         m_AvatarId = string.Empty;
         m_nHeadWearId = 0;
         m_nDressId = 0;
         m_nPantsId = 0;
         m_nOutfitAvatarId = 0;
         m_nAircraftAvatarId = 0;
         m_nHeadWearId_m = 0;
         m_nDressId_m = 0;
         m_nPantsId_m = 0;
         m_nOutfitAvatarId_m = 0;
         m_nFlyAvatarSpee = 0;
         m_nMagicAvatarId = 0;
         m_nSitState = 0;
         m_nIsShowTitle = 0;
         m_nAchieveTitle = string.Empty;
         m_nSuitLightId = 0;
         m_nLifeState = 0;
         m_nOnStalling = 0;
         m_StallName = string.Empty;
         // Written to the field, so BattleModeManager is not told about the PK mode change during
         // a reset.
         m_nPkModel = 0;
         m_fRandomAttack = 0;
         m_fAttcak = 0;
         m_fDefence = 0;
         m_fHit = 0;
         m_fDodge = 0;
         m_fCrit = 0;
         m_fCritCalMultiple = 0;
         m_fCritCalBreak = 0;
         m_fCritCalBreakMultiple = 0;
         m_fMaxHP = 0;
         m_fMaxMP = 0;
         m_nAttackSpeed = 0;
         m_sMoveSpeed = 0;
         m_fHurt = 0;
         m_fHurtReduction = 0;
         m_fHitRate = 0;
         m_fDodgeRate = 0;
         m_fCriticalRate = 0;
         m_fCriticalBreakRate = 0;
         m_fStrength = 0;
         m_fStamina = 0;
         m_fAgility = 0;
         m_fIntelligence = 0;
         m_fRen_Dps = 0;
         m_fDi_Dps = 0;
         m_fShui_Dps = 0;
         m_fHou_Dps = 0;
         m_fFeng_Dps = 0;
         m_fRen_Resisit = 0;
         m_fDi_Resisit = 0;
         m_fShui_Resisit = 0;
         m_fHuo_Resisit = 0;
         m_fFeng_Resisit = 0;
         m_fFreePoints = 0;
         // Zeroing both levels keeps them equal. The first CurrExp write after reuse takes the
         // same-level branch unless Level is set first.
         m_npreLevel = 0;
         m_nLevel = 0;
         m_fCurrExp = 0;
         m_fPrestige = 0;
         // Matches the -1 initializer, so a reused actor starts with the same current HP value as
         // a new one.
         m_fCurrHp = -1;
         m_fCurrMP = 0;
         m_fPetLoyal = 0;
         m_fClearDebuff = 0;
         m_fCurrDouQi = 0;
         m_fMaxDouQi = 0;
         m_ManZhanLi = 0;
         m_fVitality = 0;
         m_fCurrPopularity = 0;
         m_fCurrPrestige = 0;
         m_fAttriCombat = 0;
         m_fSkillCombat = 0;
         m_fDouHunCombat = 0;
         m_fZuoQiCombat = 0;
         m_fYiHuoCombat = 0;
         m_fDouYiCombat = 0;
         m_fLianDanCombat = 0;
         m_fContribute = 0;
         m_iIsPhoto = false;
         m_fYiHuoSword = 0;
         m_fYiHuoFuse = 0;
         // Clearing keeps the same list object, so anyone holding a reference from before the
         // reset sees it empty. A new list is made only if a null was assigned.
         if (SpectialSkill != null)
         {
             SpectialSkill.Clear();
         }
         else
         {
             SpectialSkill = new List<int>();
         }
         this.m_nSavvy = 0;
         this.m_nFight = 0;
         this.m_nProtect = 0;
         this.m_nStrength = 0;
         this.m_nInteligence = 0;
         this.m_nFightAblity = 0;
         this.m_nProtectAblity = 0;
         this.m_nStrengthAblity = 0;
         this.m_nInteligenceAblity = 0;
         this.m_nMood = 0;
         this.m_nEatFullValue = 0;
         this.m_wingID = 0;
         m_nDouHun = 0;
         // m_nChengHao is exposed through ShowChengHao. Clearing in place keeps that property
         // pointing at the list callers already hold.
         if (m_nChengHao != null)
         {
             m_nChengHao.Clear();
         }
         else
         {
             m_nChengHao = new List<int>();
         }
         this.m_wingID_YX = 0;
         this.m_wingID_m = 0;
         this.canBeCollected = true;
         // The path list is emptied here even though DeeppCopy copies may share it, so resetting
         // one instance also empties the other's path.
         if (m_path != null)
         {
             m_path.Clear();
         }
         else
         {
             m_path = new List<Node>();
         }
         this.m_Shaluzhi = 0;
         this.m_MaxXuanShangCount = 0;
         this.m_CurrentXuanShangCount = 0;
         this.m_nOwner = 0;
         this.m_nCurMapId = 0;
         this.m_FirstLogin = 0;
         this.m_bMarry = 0;
         // Reset to an empty string rather than the null a new instance has. The same holds for
         // the other string fields here.
         this.m_PartnerName = string.Empty;
	}
	}
}
