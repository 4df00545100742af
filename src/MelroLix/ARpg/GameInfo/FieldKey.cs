/*
 * Holds the attribute numbers as const ints so SpiritInfo.SetValue can use them as case labels.
 * Each value must equal the number carried in the attribute messages. Two keys with the same value
 * could not both be case labels in one switch.
 */
namespace MelroLix.ARpg.GameInfo
{
	/// <summary>
	/// Attribute keys of the sprite attribute messages, as SpiritInfo.SetValue switches on them.
	/// The numbers follow ResourcesManager.GetPropertyName (1 attack, 9 max HP, 35 level, 36
	/// experience, 40 current HP); keys it does not name take free numbers.
	/// </summary>
	public static class FieldKey
	{
		/// <summary>
		/// Key 0 is a real attribute, so 0 cannot serve as a "no attribute" marker.
		/// </summary>
		public const int ROLE_RANDOMATTACK = 0;
		public const int ROLE_ATTACK = 1;
		public const int ROLE_DEFENCE = 2;
		public const int ROLE_HIT = 3;
		public const int ROLE_DODGE = 4;
		public const int ROLE_CRIT = 5;
		public const int ROLE_CRITCALMULTIPLE = 6;
		public const int ROLE_CRITCALBREAK = 7;
		public const int ROLE_CRITCALBREAKMULTIPLE = 8;
		public const int ROLE_MAXHP = 9;
		public const int ROLE_MAXMP = 10;
		public const int ROLE_MAXME = 11;
		public const int ROLE_ATTACKSPEED = 12;
		public const int ROLE_MOVESPEED = 13;
		public const int ROLE_HURT = 14;
		public const int ROLE_HURTREDUCTION = 15;
		/// <summary>
		/// Keys 16 to 19 are separate attributes from keys 3, 4, 5 and 7, not aliases of them.
		/// </summary>
		public const int ROLE_HITRATE = 16;
		public const int ROLE_DODGERATE = 17;
		public const int ROLE_CRITICALRATE = 18;
		public const int ROLE_CRITICALBREAKRATE = 19;
		public const int ROLE_STRENGTH = 20;
		public const int ROLE_STAMINA = 21;
		public const int ROLE_AGILITY = 22;
		public const int ROLE_INTELLIGENCE = 23;
		/// <summary>
		/// Keys 24 to 28 and keys 29 to 33 use the same order of prefixes, so each resist key is
		/// its DPS key plus 5. For example, ROLE_SHUI_DPS 26 pairs with ROLE_SHUI_RESISIT 31.
		/// </summary>
		public const int ROLE_REN_DPS = 24;
		public const int ROLE_DI_DPS = 25;
		public const int ROLE_SHUI_DPS = 26;
		public const int ROLE_HOU_DPS = 27;
		public const int ROLE_FENG_DPS = 28;
		public const int ROLE_REN_RESISIT = 29;
		public const int ROLE_DI_RESISIT = 30;
		public const int ROLE_SHUI_RESISIT = 31;
		public const int ROLE_HUO_RESISIT = 32;
		public const int ROLE_FENG_RESISIT = 33;
		public const int ROLE_FREEPOINTS = 34;
		public const int ROLE_LEVEL = 35;
		public const int ROLE_CURROLELASTEXP = 36;	//经验，消息中为long
		/// <summary>
		/// 37 is left unassigned between experience and vitality.
		/// </summary>
		public const int ROLE_Vitality = 38;		//当前活力
		public const int ROLE_PRESTIGE = 39;		//战场声望
		public const int ROLE_CURRHP = 40;
		public const int ROLE_CURRMP = 41;
		public const int ROLE_CURRME = 42;
		public const int ROLE_ATTACK_ME_VALUE = 43;	//坐骑攻击力
		public const int ROLE_DEFENCE_ME_VALUE = 44;	//坐骑防御力
		public const int ROLE_CURR_DOUQI = 45;
		public const int ROLE_MAX_DOUQI = 46;
		/// <summary>
		/// Keys 47 to 53 are unassigned.
		/// </summary>
		public const int ROLE_PETLOYAL = 54;
		public const int ROLE_CLEAR_DEBUFF = 55;
		public const int ROLE_MANZHANLI = 56;		//个人战力
		/// <summary>
		/// The numbering jumps from 56 to 102.
		/// </summary>
		public const int ROLE_CURRPOPULARITY = 102;
		public const int ROLE_CURRPRESTIGE = 103;
		/// <summary>
		/// The life keys start at 200 and then skip 201 to 219.
		/// </summary>
		public const int ROLE_LIFE_SAVVY_POINTS = 200;
		public const int ROLE_LIFE_FIGHTING_POINTS = 220;
		public const int ROLE_LIFE_PROTECT_POINTS = 221;
		public const int ROLE_LIFE_STRENGTH_POINTS = 222;
		public const int ROLE_LIFE_INTELIGENCE_POINTS = 223;
		public const int ROLE_LIFE_FIGHTING_ABLITY = 224;
		public const int ROLE_LIFE_PROTECT_ABLITY = 225;
		public const int ROLE_LIFE_STRENGTH_ABLITY = 226;
		public const int ROLE_LIFE_INTELIGENCE_ABLITY = 227;
		public const int ROLE_LIFE_MOOD_VALUE = 228;
		/// <summary>
		/// From 220 to 229 the life keys are contiguous.
		/// </summary>
		public const int ROLE_LIFE_EAT_FULL_VALUE = 229;
	}
}
