/*
 * Defines a flat set of integer constants, each a distinct number named after a label or message,
 * split into numeric bands by feature area. Each band is framed by a Base value and an End value;
 * the End value always equals the next band's Base, so the bands touch without overlapping. Within
 * a band, entries count up by one from Base + 1 in the order they are declared. The one exception
 * is the Other band, which skips from 10115287 to 10115301. There are no methods and no state:
 * callers only read the public values, and because they are const, those values are compiled into
 * every caller.
 */
namespace MelroLix.ARpg.GameInfo
{
	/// <summary>
	/// Contains only compile-time constants, so code reads them as I18NDefines.Name and never needs
	/// an instance. Because C# substitutes const values into callers at compile time, a renumbered
	/// entry reaches other assemblies only after they are rebuilt too.
	/// </summary>
	public class I18NDefines
	{
		/// <summary>
		/// Lower bound of the general band. Its entries run from 10000001 to 10000159, and
		/// Const_End_ID (10001000) leaves room for 999 values. Like most bounds here it is private,
		/// so only this class can name it.
		/// </summary>
		private const int Const_Use_Base_ID = 10000000;
		/// <summary>
		/// The three Line_Status entries occupy Base + 1 to Base + 3 in order, so
		/// Line_Status_Smooth + 2 equals Line_Status_Full (10000003).
		/// </summary>
		public const int Line_Status_Smooth = 10000001;
		public const int Line_Status_Good = 10000002;
		public const int Line_Status_Full = 10000003;
		public const int Someone_Booth = 10000004;
		public const int Line = 10000005;
		/// <summary>
		/// Time_Second through Time_Year are consecutive (10000006 to 10000011), so Time_Second + 3
		/// gives Time_Day (10000009). Time_Half_Hour and Time_One_Week lie outside this run, at
		/// 10000068 and 10000069, and cannot be reached by an offset from it.
		/// </summary>
		public const int Time_Second = 10000006;
		public const int Time_Minitue = 10000007;
		public const int Time_Hour = 10000008;
		public const int Time_Day = 10000009;
		public const int Time_Month = 10000010;
		public const int Time_Year = 10000011;
		/// <summary>
		/// The four Confirm_ entries take 10000012 to 10000015 in the order OK, Cancle, Refuse,
		/// Agree.
		/// </summary>
		public const int Confirm_OK = 10000012;
		public const int Confirm_Cancle = 10000013;
		public const int Confirm_Refuse = 10000014;
		public const int Confirm_Agree = 10000015;
		/// <summary>
		/// Channel names form nine SHORT/LONG pairs from 10000016 to 10000033. Every SHORT value is
		/// even and its LONG partner is that value plus one, e.g. Channel_Team_SHORT 10000018 and
		/// Channel_Team_LONG 10000019. Channel_SHORT + 1 is therefore always the matching LONG
		/// entry.
		/// </summary>
		public const int Channel_World_SHORT = 10000016;
		public const int Channel_World_LONG = 10000017;
		public const int Channel_Team_SHORT = 10000018;
		public const int Channel_Team_LONG = 10000019;
		public const int Channel_Family_SHORT = 10000020;
		public const int Channel_Family_LONG = 10000021;
		public const int Channel_Invite_SHORT = 10000022;
		public const int Channel_Invite_LONG = 10000023;
		public const int Channel_Private_SHORT = 10000024;
		public const int Channel_Private_LONG = 10000025;
		public const int Channel_Normal_SHORT = 10000026;
		public const int Channel_Normal_LONG = 10000027;
		public const int Channel_Speaker_SHORT = 10000028;
		public const int Channel_Speaker_LONG = 10000029;
		public const int Channel_All_SHORT = 10000030;
		public const int Channel_All_LONG = 10000031;
		public const int Channel_System_SHORT = 10000032;
		public const int Channel_System_LONG = 10000033;
		/// <summary>
		/// Shop, Use, the two MONEY_ entries and Buy are single values from 10000034 to 10000038.
		/// Buy follows the money pair rather than sitting next to Use.
		/// </summary>
		public const int Shop = 10000034;
		public const int Use = 10000035;
		public const int MONEY_Jinbi = 10000036;
		public const int MONEY_Jingzuan = 10000037;
		public const int Buy = 10000038;
		public const int Boss_Window_Enter = 10000039;
		public const int Boss_Window_Open = 10000040;
		/// <summary>
		/// The occupation names run Element, Fighter, Lone, Hunter at 10000041 to 10000044, with
		/// Occupation_All at 10000045. The _Des and _Point runs below start with Fighter and end
		/// with Element, so an offset taken from this run picks the wrong class there. For example,
		/// Occupation_Element + 5 is 10000046, which is Occupation_Fighter_Des.
		/// </summary>
		public const int Occupation_Element = 10000041;
		public const int Occupation_Fighter = 10000042;
		public const int Occupation_Lone = 10000043;
		public const int Occupation_Hunter = 10000044;
		public const int Occupation_All = 10000045;
		public const int Occupation_Fighter_Des = 10000046;
		public const int Occupation_Lone_Des = 10000047;
		public const int Occupation_Hunter_Des = 10000048;
		public const int Occupation_Element_Des = 10000049;
		/// <summary>
		/// The four Occupation_Weapon_ entries (10000050 to 10000053) sit between the _Des run and
		/// the _Point run.
		/// </summary>
		public const int Occupation_Weapon_Two_Hands = 10000050;
		public const int Occupation_Weapon_One_Hand = 10000051;
		public const int Occupation_Weapon_Bow = 10000052;
		public const int Occupation_Weapon_Wand = 10000053;
		/// <summary>
		/// The _Point run keeps the Fighter, Lone, Hunter, Element order of the _Des run, so each
		/// class's _Point value is its _Des value plus eight. For example, Occupation_Lone_Des is
		/// 10000047 and Occupation_Lone_Point is 10000055.
		/// </summary>
		public const int Occupation_Fighter_Point = 10000054;
		public const int Occupation_Lone_Point = 10000055;
		public const int Occupation_Hunter_Point = 10000056;
		public const int Occupation_Element_Point = 10000057;
		/// <summary>
		/// Chinse_Num_0 to Chinse_Num_7 are consecutive (10000058 to 10000065), so Chinse_Num_0 + n
		/// only works for n from 0 to 7. Chinse_Num_0 + 8 gives 10000066, which is Delete;
		/// Chinse_Num_8 to Chinse_Num_10 sit much later, at 10000144 to 10000146.
		/// </summary>
		public const int Chinse_Num_0 = 10000058;
		public const int Chinse_Num_1 = 10000059;
		public const int Chinse_Num_2 = 10000060;
		public const int Chinse_Num_3 = 10000061;
		public const int Chinse_Num_4 = 10000062;
		public const int Chinse_Num_5 = 10000063;
		public const int Chinse_Num_6 = 10000064;
		public const int Chinse_Num_7 = 10000065;
		public const int Delete = 10000066;
		/// <summary>
		/// Occupation_None comes after Delete rather than beside the other occupation entries. A
		/// range test over 10000041 to 10000045 does not include it.
		/// </summary>
		public const int Occupation_None = 10000067;
		public const int Time_Half_Hour = 10000068;
		public const int Time_One_Week = 10000069;
		/// <summary>
		/// The PropertyName entries start here at 10000070. For suffixes 0 to 42, the value happens
		/// to be 10000070 + suffix (PropertyName42 is 10000112). This formula breaks right after,
		/// so the suffix cannot be treated as an offset for the set as a whole.
		/// </summary>
		public const int PropertyName0 = 10000070;
		public const int PropertyName1 = 10000071;
		public const int PropertyName2 = 10000072;
		public const int PropertyName3 = 10000073;
		public const int PropertyName4 = 10000074;
		public const int PropertyName5 = 10000075;
		public const int PropertyName6 = 10000076;
		public const int PropertyName7 = 10000077;
		public const int PropertyName8 = 10000078;
		public const int PropertyName9 = 10000079;
		public const int PropertyName10 = 10000080;
		public const int PropertyName11 = 10000081;
		public const int PropertyName12 = 10000082;
		public const int PropertyName13 = 10000083;
		public const int PropertyName14 = 10000084;
		public const int PropertyName15 = 10000085;
		public const int PropertyName16 = 10000086;
		public const int PropertyName17 = 10000087;
		public const int PropertyName18 = 10000088;
		public const int PropertyName19 = 10000089;
		public const int PropertyName20 = 10000090;
		public const int PropertyName21 = 10000091;
		public const int PropertyName22 = 10000092;
		public const int PropertyName23 = 10000093;
		public const int PropertyName24 = 10000094;
		public const int PropertyName25 = 10000095;
		public const int PropertyName26 = 10000096;
		public const int PropertyName27 = 10000097;
		public const int PropertyName28 = 10000098;
		public const int PropertyName29 = 10000099;
		public const int PropertyName30 = 10000100;
		public const int PropertyName31 = 10000101;
		public const int PropertyName32 = 10000102;
		public const int PropertyName33 = 10000103;
		public const int PropertyName34 = 10000104;
		public const int PropertyName35 = 10000105;
		public const int PropertyName36 = 10000106;
		public const int PropertyName37 = 10000107;
		public const int PropertyName38 = 10000108;
		public const int PropertyName39 = 10000109;
		public const int PropertyName40 = 10000110;
		public const int PropertyName41 = 10000111;
		public const int PropertyName42 = 10000112;
		/// <summary>
		/// Here the suffix jumps from 42 to 45 while the values stay consecutive. In this run only,
		/// the value is 10000068 + suffix: PropertyName45 is 10000113 and PropertyName53 is
		/// 10000121.
		/// </summary>
		public const int PropertyName45 = 10000113;
		public const int PropertyName46 = 10000114;
		public const int PropertyName47 = 10000115;
		public const int PropertyName48 = 10000116;
		public const int PropertyName49 = 10000117;
		public const int PropertyName50 = 10000118;
		public const int PropertyName51 = 10000119;
		public const int PropertyName52 = 10000120;
		public const int PropertyName53 = 10000121;
		/// <summary>
		/// Suffixes 100 to 103, 200, 220 to 229 and 300 to 306 are packed back to back into
		/// 10000122 to 10000143. Each of these has to be referenced by name.
		/// </summary>
		public const int PropertyName100 = 10000122;
		public const int PropertyName101 = 10000123;
		public const int PropertyName102 = 10000124;
		public const int PropertyName103 = 10000125;
		public const int PropertyName200 = 10000126;
		public const int PropertyName220 = 10000127;
		public const int PropertyName221 = 10000128;
		public const int PropertyName222 = 10000129;
		public const int PropertyName223 = 10000130;
		public const int PropertyName224 = 10000131;
		public const int PropertyName225 = 10000132;
		public const int PropertyName226 = 10000133;
		public const int PropertyName227 = 10000134;
		public const int PropertyName228 = 10000135;
		public const int PropertyName229 = 10000136;
		public const int PropertyName300 = 10000137;
		public const int PropertyName301 = 10000138;
		public const int PropertyName302 = 10000139;
		public const int PropertyName303 = 10000140;
		public const int PropertyName304 = 10000141;
		public const int PropertyName305 = 10000142;
		public const int PropertyName306 = 10000143;
		/// <summary>
		/// The Chinse_Num run continues here at 10000144 to 10000146. Code that computes
		/// Chinse_Num_n from Chinse_Num_0 needs a separate case for n of 8 and above.
		/// </summary>
		public const int Chinse_Num_8 = 10000144;
		public const int Chinse_Num_9 = 10000145;
		public const int Chinse_Num_10 = 10000146;
		public const int ZhanLi = 10000147;
		/// <summary>
		/// A second group of PropertyName entries, 10000148 to 10000158, takes suffixes in the
		/// order 68, 70, 63, 64, 401 to 405, 65, 66. Neither the order nor the value of a suffix
		/// predicts the number here; PropertyName63, for example, is 10000150.
		/// </summary>
		public const int PropertyName68 = 10000148;
		public const int PropertyName70 = 10000149;
		public const int PropertyName63 = 10000150;
		public const int PropertyName64 = 10000151;
		public const int PropertyName401 = 10000152;
		public const int PropertyName402 = 10000153;
		public const int PropertyName403 = 10000154;
		public const int PropertyName404 = 10000155;
		public const int PropertyName405 = 10000156;
		public const int PropertyName65 = 10000157;
		public const int PropertyName66 = 10000158;
		/// <summary>
		/// This is the last entry of the general band, at Base + 159. The next value in this band
		/// would be 10000160, and everything up to 10000999 stays below Const_End_ID.
		/// </summary>
		public const int CanNotFindPlayerData = 10000159;
		/// <summary>
		/// Upper bound of the general band. It holds the same 10001000 as Task_Base_ID, and no
		/// public entry uses that value.
		/// </summary>
		private const int Const_End_ID = 10001000;
		/// <summary>
		/// The Task band spans 10001000 to 10002000. Its entries take 10001001 to 10001048 without
		/// gaps, leaving 10001049 to 10001999 free.
		/// </summary>
		private const int Task_Base_ID = 10001000;
		/// <summary>
		/// The first four Task entries take Base + 1 to Base + 4. Task_Back_Task_Npc follows at
		/// Base + 5.
		/// </summary>
		public const int Task_Take_Task_Npc = 10001001;
		public const int Task_Recommand_Copy = 10001002;
		public const int Task_Large_EXP = 10001003;
		public const int Task_More_Ways_Levelup = 10001004;
		public const int Task_Back_Task_Npc = 10001005;
		/// <summary>
		/// Task_Type_Main, Line, Copy, Active and Family sit at 10001006 to 10001010.
		/// Task_Type_Juan and Task_Type_Juqing sit further down at 10001023 and 10001024, so this
		/// five-value run does not cover every Task_Type_ constant.
		/// </summary>
		public const int Task_Type_Main = 10001006;
		public const int Task_Type_Line = 10001007;
		public const int Task_Type_Copy = 10001008;
		public const int Task_Type_Active = 10001009;
		public const int Task_Type_Family = 10001010;
		/// <summary>
		/// The status run Can_Get, Un_Finish, Finished, Gived, Failed, Give_Up occupies 10001011 to
		/// 10001016. Task_Status_Not_Get lies outside it at 10001025, so Task_Status_Can_Get + k
		/// reaches only these six statuses.
		/// </summary>
		public const int Task_Status_Can_Get = 10001011;
		public const int Task_Status_Un_Finish = 10001012;
		public const int Task_Status_Finished = 10001013;
		public const int Task_Status_Gived = 10001014;
		public const int Task_Status_Failed = 10001015;
		public const int Task_Status_Give_Up = 10001016;
		/// <summary>
		/// Each action label here is followed directly by its _Des entry: Task_Submit 10001017 with
		/// Task_Submit_Des 10001018, and Task_Recive 10001019 with Task_Recive_Des 10001020.
		/// </summary>
		public const int Task_Submit = 10001017;
		public const int Task_Submit_Des = 10001018;
		public const int Task_Recive = 10001019;
		public const int Task_Recive_Des = 10001020;
		public const int Task_Track_Achieve = 10001021;
		public const int Task_Track_Cur_Progress = 10001022;
		public const int Task_Type_Juan = 10001023;
		public const int Task_Type_Juqing = 10001024;
		public const int Task_Status_Not_Get = 10001025;
		public const int Task_Daily_Btn_Find_Path = 10001026;
		public const int Task_Daily_Btn_Open = 10001027;
		/// <summary>
		/// The eight Task_Award_Name_ entries occupy 10001028 to 10001035, ending with
		/// Task_Award_Name_noitem.
		/// </summary>
		public const int Task_Award_Name_exp = 10001028;
		public const int Task_Award_Name_douqi = 10001029;
		public const int Task_Award_Name_jinbi = 10001030;
		public const int Task_Award_Name_yuanbao = 10001031;
		public const int Task_Award_Name_huoneng = 10001032;
		public const int Task_Award_Name_item = 10001033;
		public const int Task_Award_Name_gongxiandu = 10001034;
		public const int Task_Award_Name_noitem = 10001035;
		/// <summary>
		/// The eleven Task_DircextName_ entries run without gaps from shaguai at 10001036 to
		/// dewenti at 10001046.
		/// </summary>
		public const int Task_DircextName_shaguai = 10001036;
		public const int Task_DircextName_caiji = 10001037;
		public const int Task_DircextName_shouji = 10001038;
		public const int Task_DircextName_jisha = 10001039;
		public const int Task_DircextName_huode = 10001040;
		public const int Task_DircextName_yu = 10001041;
		public const int Task_DircextName_jiaotan = 10001042;
		public const int Task_DircextName_tansuo = 10001043;
		public const int Task_DircextName_xianzhitiaojian = 10001044;
		public const int Task_DircextName_huida = 10001045;
		public const int Task_DircextName_dewenti = 10001046;
		public const int Task_task = 10001047;
		public const int Task_FindNpc_With_Npc = 10001048;
		private const int Task_End_ID = 10002000;
		/// <summary>
		/// The Copy band spans 10002000 to 10004000, twice the width of the Task band. It uses
		/// 10002001 to 10002034, so the next free value is 10002035.
		/// </summary>
		private const int Copy_Base_ID = 10002000;
		public const int Copy_Open_After_Level = 10002001;
		public const int Copy_Open_After_Copy = 10002002;
		public const int Copy_Raids_Times = 10002003;
		public const int Copy_Find_Times = 10002004;
		public const int Copy_Result_Twice = 10002005;
		public const int Copy_Kill_Soilders = 10002006;
		public const int Copy_More_Kill_More_Energy = 10002007;
		public const int Copy_Turntabl_Round_Times = 10002008;
		public const int Copy_Turntabl_Des = 10002009;
		public const int Copy_ZhuanPan_Des = 10002010;
		public const int Copy_Left_Times = 10002011;
		public const int Copy_Level_Not_Open = 10002012;
		/// <summary>
		/// The three COPY_Diff_ entries Normal, Hard, Hell are consecutive at 10002013 to 10002015.
		/// The enter-confirm and top-difficulty entries follow them.
		/// </summary>
		public const int COPY_Diff_Normal = 10002013;
		public const int COPY_Diff_Hard = 10002014;
		public const int COPY_Diff_Hell = 10002015;
		public const int COPY_Enter_Confirm = 10002016;
		public const int COPY_Top_Diff_Over = 10002017;
		public const int Copy_Break_After_Beat_Jiguai = 10002018;
		/// <summary>
		/// The ten Copy_Turntabl_EventDes entries are consecutive, _0 at 10002019 through _9 at
		/// 10002028, so _0 + n gives _n for n from 0 to 9. An n of 10 would give Copy_BaoMing
		/// (10002029).
		/// </summary>
		public const int Copy_Turntabl_EventDes_0 = 10002019;
		public const int Copy_Turntabl_EventDes_1 = 10002020;
		public const int Copy_Turntabl_EventDes_2 = 10002021;
		public const int Copy_Turntabl_EventDes_3 = 10002022;
		public const int Copy_Turntabl_EventDes_4 = 10002023;
		public const int Copy_Turntabl_EventDes_5 = 10002024;
		public const int Copy_Turntabl_EventDes_6 = 10002025;
		public const int Copy_Turntabl_EventDes_7 = 10002026;
		public const int Copy_Turntabl_EventDes_8 = 10002027;
		public const int Copy_Turntabl_EventDes_9 = 10002028;
		/// <summary>
		/// The BaoMing and begin/end entries take 10002029 to 10002034. Copy_BaoMing_Yet comes
		/// after Copy_Have_End rather than next to Copy_BaoMing_Not.
		/// </summary>
		public const int Copy_BaoMing = 10002029;
		public const int Copy_BaoMing_Not = 10002030;
		public const int Copy_BaoMing_Result = 10002031;
		public const int Copy_Have_Begin = 10002032;
		public const int Copy_Have_End = 10002033;
		public const int Copy_BaoMing_Yet = 10002034;
		private const int Copy_End_ID = 10004000;
		/// <summary>
		/// The Achieve band spans 10004000 to 10006000. Its three entries take Base + 1 to Base +
		/// 3, so the next free value is 10004004.
		/// </summary>
		private const int Achieve_Base_ID = 10004000;
		public const int ACHIVE_HAVE_FINISHED = 10004001;
		public const int Achieve_Have_No_Card = 10004002;
		public const int Achieve_Have_No_Card_About_This = 10004003;
		private const int Achieve_End_ID = 10006000;
		/// <summary>
		/// The Corps band spans 10006000 to 10010000, a width of 4000. Its entries run from
		/// 10006001 to 10006036, so the next free value is 10006037.
		/// </summary>
		private const int Corps_Base_ID = 10006000;
		/// <summary>
		/// The Corps_BattleField_ entries occupy 10006001 to 10006008.
		/// Corps_BattleField_Result_Init is not part of this run; it sits at 10006035.
		/// </summary>
		public const int Corps_BattleField_Check_Self_Ran = 10006001;
		public const int Corps_BattleField_Check_Corps_Ran = 10006002;
		public const int Corps_BattleField_Result_Not_Join_In = 10006003;
		public const int Corps_BattleField_Result_Without_Myself = 10006004;
		public const int Corps_BattleField_Result_With_Myself = 10006005;
		public const int Corps_BattleField_Send_Award = 10006006;
		public const int Corps_BattleField_Quit = 10006007;
		public const int Corps_BattleField_Close_Window = 10006008;
		public const int Corps_Cur_Score = 10006009;
		/// <summary>
		/// The three war-flag entries First, Second, Third are consecutive at 10006010 to 10006012.
		/// </summary>
		public const int Corps_War_Flag_First = 10006010;
		public const int Corps_War_Flag_Second = 10006011;
		public const int Corps_War_Flag_Third = 10006012;
		public const int Corps_CD_Des = 10006013;
		public const int Corps_Quit_Corps = 10006014;
		public const int Corps_Dismiss_Corps = 10006015;
		public const int Corps_Rules = 10006016;
		public const int Corps_Contribution_Myself = 10006017;
		public const int Corps_Online_Status = 10006018;
		public const int Corps_Please_Input_Message = 10006019;
		public const int Corps_Task_Have_Unfinish = 10006020;
		public const int Corps_Task_Finish_Unsubmit = 10006021;
		/// <summary>
		/// Corps_Task_Status_ Finish, Recive, Give_UP and Submit take 10006022 to 10006025.
		/// Contribution, Prestige and EXP follow at 10006026 to 10006028, while Corps_Task_Score
		/// sits apart at 10006034.
		/// </summary>
		public const int Corps_Task_Status_Finish = 10006022;
		public const int Corps_Task_Status_Recive = 10006023;
		public const int Corps_Task_Status_Give_UP = 10006024;
		public const int Corps_Task_Status_Submit = 10006025;
		public const int Corps_Task_Contribution = 10006026;
		public const int Corps_Task_Prestige = 10006027;
		public const int Corps_Task_EXP = 10006028;
		public const int Corps_Goods_Have_Bought = 10006029;
		public const int Corps_Buy = 10006030;
		public const int Corps_Have_Bought_Name = 10006031;
		public const int Corps_Goods_Price = 10006032;
		public const int Corps_Expel_People_Confirm = 10006033;
		public const int Corps_Task_Score = 10006034;
		public const int Corps_BattleField_Result_Init = 10006035;
		public const int Corps_Other_Role_CorpsInfo = 10006036;
		private const int Corps_End_ID = 10010000;
		/// <summary>
		/// The JieYi band spans 10010000 to 10015000. Its entries fill 10010001 to 10010022.
		/// </summary>
		private const int JieYi_Base_ID = 10010000;
		public const int JieYi_Begin = 10010001;
		public const int JieYi_Add_Member = 10010002;
		public const int JieYi_Delete_Member = 10010003;
		public const int JieYi_Level_Up = 10010004;
		/// <summary>
		/// The ZhenFa entries are split between 10010005–10010006 and 10010015–10010018. Their
		/// names use both ZhenFa and Zhenfa, so search for both spellings when collecting them.
		/// </summary>
		public const int JieYi_ZhenFa_Level_Up = 10010005;
		public const int JieYi_ZhenFa_Des = 10010006;
		public const int JieYi_Kickout_People_Confirm = 10010007;
		public const int JieYi_Guide_In_Friend = 10010008;
		public const int JieYi_Someone_Cut_JieYi_Value = 10010009;
		public const int JieYi_Level_Down = 10010010;
		public const int JieYi_Message = 10010011;
		public const int JieYi_Max_Value = 10010012;
		public const int JieYi_Drink_Item = 10010013;
		public const int JieYi_Drink_ID = 10010014;
		public const int JieYi_ZhenFa_Item_Des = 10010015;
		public const int JieYi_Open_ZhenFa_Log = 10010016;
		public const int JieYi_Not_Open_Zhenfa = 10010017;
		public const int JieYi_Open_Zhenfa = 10010018;
		public const int JieYi_Cheer = 10010019;
		public const int JieYi_Guide = 10010020;
		public const int JieYi_GuideDes = 10010021;
		public const int JieYi_People_Say = 10010022;
		private const int JieYi_End_ID = 10015000;
		/// <summary>
		/// The PackBag band spans 10015000 to 10020000 and has six entries, 10015001 to 10015006.
		/// </summary>
		private const int PackBag_Base_ID = 10015000;
		public const int PackBag_Open_Space_Confirm = 10015001;
		public const int PackBag_Items_For_Open = 10015002;
		public const int PackBag_Almost_Full = 10015003;
		public const int PackBag_Name = 10015004;
		public const int PackBag_Bag_Full_Warning = 10015005;
		public const int PackBag_Open_Function_Level = 10015006;
		private const int PackBag_End_ID = 10020000;
		/// <summary>
		/// The BOOTH band spans 10020000 to 10025000. Its entries run from 10020001 to 10020033, so
		/// the next free value is 10020034.
		/// </summary>
		private const int BOOTH_Base_ID = 10020000;
		public const int BOOTH_LEVEL = 10020001;
		public const int BOOTH_GET_MONEY = 10020002;
		public const int BOOTH_BUY_LOG = 10020003;
		public const int BOOTH_BUYER = 10020004;
		/// <summary>
		/// The buy entries pair JINBI with JINGZUAN: plain at 10020005/10020006 and CONFIRM at
		/// 10020007/10020008. In each pair the JINGZUAN value is the JINBI value plus one.
		/// </summary>
		public const int BOOTH_BUY_JINBI = 10020005;
		public const int BOOTH_BUY_JINGZUAN = 10020006;
		public const int BOOTH_BUY_JINBI_CONFIRM = 10020007;
		public const int BOOTH_BUY_JINGZUAN_CONFIRM = 10020008;
		public const int BOOTH_ADD = 10020009;
		public const int BOOTH_REMOVE = 10020010;
		/// <summary>
		/// This entry has a TIP_ prefix, but its value 10020011 lies inside the BOOTH band. Band
		/// membership follows the value, not the prefix.
		/// </summary>
		public const int TIP_BOOTH_ADD_BEFORD_CLOSE_SELLING = 10020011;
		/// <summary>
		/// The selling-state entries go UN_SELLING_JINGZUAN 10020012, JINGZUAN_IN_SELLING 10020013,
		/// UN_SELLING_JINBI 10020014, JINBI_IN_SELLING 10020015. JINGZUAN comes first here, the
		/// reverse of the buy pairs above.
		/// </summary>
		public const int BOOTH_UN_SELLING_JINGZUAN = 10020012;
		public const int BOOTH_JINGZUAN_IN_SELLING = 10020013;
		public const int BOOTH_UN_SELLING_JINBI = 10020014;
		public const int BOOTH_JINBI_IN_SELLING = 10020015;
		public const int BOOTH_SELLING_NUM_TIP = 10020016;
		public const int BOOTH_SELLING_PRICE_TIP = 10020017;
		public const int BOOTH_Begin = 10020018;
		public const int BOOTH_End = 10020019;
		/// <summary>
		/// The Can_sell/selling pairs are jinbi at 10020020/10020021 and jingzuan at
		/// 10020022/10020023.
		/// </summary>
		public const int BOOTH_Can_sell_jinbi = 10020020;
		public const int BOOTH_selling_jinbi = 10020021;
		public const int BOOTH_Can_sell_jingzuan = 10020022;
		public const int BOOTH_selling_jingzuan = 10020023;
		public const int BOOTH_back_list = 10020024;
		/// <summary>
		/// The three BOOTH_TanWeiName_ entries qingtong, baiyin and huangjin take 10020025 to
		/// 10020027.
		/// </summary>
		public const int BOOTH_TanWeiName_qingtong = 10020025;
		public const int BOOTH_TanWeiName_baiyin = 10020026;
		public const int BOOTH_TanWeiName_huangjin = 10020027;
		/// <summary>
		/// The search-quality entries ALL, GREEN, BLUE, PURPLE, ORANGE, RED run from 10020028 to
		/// 10020033. BOOTH_SEARCH_QUALITY_ALL + k for k from 0 to 5 covers them; for example, k = 1
		/// gives GREEN (10020029).
		/// </summary>
		public const int BOOTH_SEARCH_QUALITY_ALL = 10020028;
		public const int BOOTH_SEARCH_QUALITY_GREEN = 10020029;
		public const int BOOTH_SEARCH_QUALITY_BLUE = 10020030;
		public const int BOOTH_SEARCH_QUALITY_PURPLE = 10020031;
		public const int BOOTH_SEARCH_QUALITY_ORANGE = 10020032;
		public const int BOOTH_SEARCH_QUALITY_RED = 10020033;
		private const int BOOTH_End_ID = 10025000;
		/// <summary>
		/// The KuaFu band spans only 1000 values, 10025000 to 10026000. It uses 10025001 to
		/// 10025011, so the next free value is 10025012.
		/// </summary>
		private const int KuaFu_Base_ID = 10025000;
		public const int KuaFu_Tip = 10025001;
		public const int KuaFu_Finished_Times = 10025002;
		public const int KuaFu_Can_Get = 10025003;
		public const int KuaFu_Have_Got = 10025004;
		public const int KuaFu_Win_Times = 10025005;
		/// <summary>
		/// Personal match, team match and cancel match are consecutive at 10025006 to 10025008.
		/// </summary>
		public const int KuaFu_Personal_Match = 10025006;
		public const int KuaFu_Team_Match = 10025007;
		public const int KuaFu_Cancel_Match = 10025008;
		public const int KuaFu_Kill = 10025009;
		public const int KuaFu_Die = 10025010;
		public const int KuaFu_Show_Title = 10025011;
		private const int KuaFu_End_ID = 10026000;
		/// <summary>
		/// The Equip band spans 10026000 to 10030000. Its entries run from 10026001 to 10026044, so
		/// the next free value is 10026045.
		/// </summary>
		private const int Equip_Base_ID = 10026000;
		public const int Equip_Not_Open = 10026001;
		public const int Equip_Next_Open_Hide_Attribute = 10026002;
		public const int Equip_Limit_Level = 10026003;
		public const int Equip_LevelUp_Count = 10026004;
		public const int Equip_Refine_Top = 10026005;
		public const int Equip_SetStrang_Top = 10026006;
		/// <summary>
		/// The three Equip_Identify_Open_At_ entries Blue, Little_Purple and Purple take 10026007
		/// to 10026009.
		/// </summary>
		public const int Equip_Identify_Open_At_Blue = 10026007;
		public const int Equip_Identify_Open_At_Little_Purple = 10026008;
		public const int Equip_Identify_Open_At_Purple = 10026009;
		public const int Equip_Not_Open_For_Now = 10026010;
		/// <summary>
		/// Equip_Open_After_First_10 to Equip_Open_After_Four_10 are consecutive at 10026011 to
		/// 10026014, so First_10 + k picks the k-th of them for k from 0 to 3.
		/// </summary>
		public const int Equip_Open_After_First_10 = 10026011;
		public const int Equip_Open_After_Second_10 = 10026012;
		public const int Equip_Open_After_Third_10 = 10026013;
		public const int Equip_Open_After_Four_10 = 10026014;
		/// <summary>
		/// Equip_Next_Open_Hide_Attribute_Count (10026015) is not next to
		/// Equip_Next_Open_Hide_Attribute, which is at 10026002.
		/// </summary>
		public const int Equip_Next_Open_Hide_Attribute_Count = 10026015;
		public const int Equip_Strenght_Num = 10026016;
		public const int Equip_Unkown_Item = 10026017;
		/// <summary>
		/// The ten slot names Weapon, hat, Shirt, Pants, Cuff, Shoulder_Pad, Belt, Shoes, Ring,
		/// Amulet run from 10026018 to 10026027. Equip_Necklace is not in this run but at 10026037.
		/// Equip_Weapon + 10 gives 10026028, which is Equip_Something.
		/// </summary>
		public const int Equip_Weapon = 10026018;
		public const int Equip_hat = 10026019;
		public const int Equip_Shirt = 10026020;
		public const int Equip_Pants = 10026021;
		public const int Equip_Cuff = 10026022;
		public const int Equip_Shoulder_Pad = 10026023;
		public const int Equip_Belt = 10026024;
		public const int Equip_Shoes = 10026025;
		public const int Equip_Ring = 10026026;
		public const int Equip_Amulet = 10026027;
		public const int Equip_Something = 10026028;
		public const int Equip_Part = 10026029;
		/// <summary>
		/// The seven Equip_Strength_Grage_ entries Huang to Sheng are consecutive at 10026030 to
		/// 10026036. Equip_Necklace follows immediately after them.
		/// </summary>
		public const int Equip_Strength_Grage_Huang = 10026030;
		public const int Equip_Strength_Grage_Xuan = 10026031;
		public const int Equip_Strength_Grage_Di = 10026032;
		public const int Equip_Strength_Grage_Tian = 10026033;
		public const int Equip_Strength_Grage_Mo = 10026034;
		public const int Equip_Strength_Grage_Shen = 10026035;
		public const int Equip_Strength_Grage_Sheng = 10026036;
		public const int Equip_Necklace = 10026037;
		public const int Equip_BindWarning = 10026038;
		public const int Equip_Chuancheng_Not_Activite = 10026039;
		/// <summary>
		/// Equip_Attribute_Base, Jinglian and Hide take 10026040 to 10026042.
		/// </summary>
		public const int Equip_Attribute_Base = 10026040;
		public const int Equip_Attribute_Jinglian = 10026041;
		public const int Equip_Attribute_Hide = 10026042;
		public const int Equip_Mohe = 10026043;
		public const int Equip_Guide = 10026044;
		private const int Equip_End_ID = 10030000;
		/// <summary>
		/// The Zodiac band spans 10030000 to 10031000.
		/// </summary>
		private const int Zodiac_Base_ID = 10030000;
		/// <summary>
		/// The twelve Zodiac entries fill Base + 1 to Base + 12, so Zodiac_n = 10030001 + n for n
		/// from 0 to 11; Zodiac_7, for example, is 10030008. The next free value is 10030013.
		/// </summary>
		public const int Zodiac_0 = 10030001;
		public const int Zodiac_1 = 10030002;
		public const int Zodiac_2 = 10030003;
		public const int Zodiac_3 = 10030004;
		public const int Zodiac_4 = 10030005;
		public const int Zodiac_5 = 10030006;
		public const int Zodiac_6 = 10030007;
		public const int Zodiac_7 = 10030008;
		public const int Zodiac_8 = 10030009;
		public const int Zodiac_9 = 10030010;
		public const int Zodiac_10 = 10030011;
		public const int Zodiac_11 = 10030012;
		private const int Zodiac_End_ID = 10031000;
		/// <summary>
		/// The GuaJi band spans 10031000 to 10035000 and has seven entries.
		/// </summary>
		private const int GuaJi_Base_ID = 10031000;
		/// <summary>
		/// ALL, BETTER_GREEN, BETTER_BLUE, BETTER_PURPLE and BETTER_ORANGE run from 10031001 to
		/// 10031005. Unlike the BOOTH search entries, there is no RED step.
		/// </summary>
		public const int GUAJI_QUILITY_ALL = 10031001;
		public const int GUAJI_QUILITY_BETTER_GREEN = 10031002;
		public const int GUAJI_QUILITY_BETTER_BLUE = 10031003;
		public const int GUAJI_QUILITY_BETTER_PURPLE = 10031004;
		public const int GUAJI_QUILITY_BETTER_ORANGE = 10031005;
		/// <summary>
		/// GUAJI_Small_First (10031006) and GUAJI_Big_First (10031007) are the last two entries of
		/// the band.
		/// </summary>
		public const int GUAJI_Small_First = 10031006;
		public const int GUAJI_Big_First = 10031007;
		private const int GuaJi_End_ID = 10035000;
		/// <summary>
		/// The BigMap band spans 10035000 to 10040000 and has four entries, 10035001 to 10035004.
		/// </summary>
		private const int BigMap_Base_ID = 10035000;
		public const int BigMap_TransPort_Confirm = 10035001;
		public const int BigMap_Back_Cur_Map = 10035002;
		public const int BigMap_Look_World_Map = 10035003;
		public const int BigMap_Hero_Pos = 10035004;
		/// <summary>
		/// This bound has the same value, 10040000, as the public Right_Meun_Base_ID declared next.
		/// </summary>
		private const int BigMap_End_ID = 10040000;
		/// <summary>
		/// Unlike the other bounds, both Right_Meun bounds are public, so other classes can use
		/// them in range tests. The menu entries satisfy Right_Meun_Base_ID &lt; x &lt;
		/// Right_Meun_End_ID, and they currently end at 10040028.
		/// </summary>
		public const int Right_Meun_Base_ID = 10040000;
		public const int Right_Meun_Look = 10040001;
		public const int Right_Meun_Add_Friend = 10040002;
		public const int Right_Meun_Add_Enemy = 10040003;
		public const int Right_Meun_Chat = 10040004;
		public const int Right_Meun_Invite_Team = 10040005;
		public const int Right_Meun_Trade = 10040006;
		public const int Right_Meun_Transport = 10040007;
		public const int Right_Meun_Send_Email = 10040008;
		public const int Right_Meun_Apply_Trade = 10040009;
		public const int Right_Meun_Look_Attribute = 10040010;
		/// <summary>
		/// The team actions in the menu are not one run. Leave and dismiss are at 10040011 and
		/// 10040012, leader change, remove and invite are at 10040018 to 10040020, and
		/// Apply_In_Team is at 10040025.
		/// </summary>
		public const int Right_Meun_Leave_Team = 10040011;
		public const int Right_Meun_Dismiss_Team = 10040012;
		public const int Right_Meun_Return = 10040013;
		public const int Right_Meun_Repair = 10040014;
		public const int Right_Meun_Forget_Danfang = 10040015;
		public const int Right_Meun_Throw_Yaoding = 10040016;
		public const int Right_Meun_Learn_Danfang = 10040017;
		public const int Right_Meun_Change_Team_Leader = 10040018;
		public const int Right_Meun_Team_Remove_People = 10040019;
		public const int Right_Meun_Invite_People_In_Team = 10040020;
		public const int Right_Meun_Send_To_Chat_Window = 10040021;
		public const int Right_Meun_Split = 10040022;
		public const int Right_Meun_Abandon = 10040023;
		public const int Right_Meun_Sell = 10040024;
		public const int Right_Meun_Apply_In_Team = 10040025;
		public const int Right_Meun_Chat_Long = 10040026;
		public const int Right_Meun_Delete = 10040027;
		public const int Right_Meun_Kick_Out = 10040028;
		/// <summary>
		/// This bound holds 10042000, the same value as the private Chat_Base_ID that follows. The
		/// End value itself is therefore the start of the Chat band, not a menu entry.
		/// </summary>
		public const int Right_Meun_End_ID = 10042000;
		/// <summary>
		/// The Chat band spans 8000 values, 10042000 to 10050000, but holds only two entries,
		/// 10042001 and 10042002.
		/// </summary>
		private const int Chat_Base_ID = 10042000;
		public const int Chat_Say_To_Other = 10042001;
		public const int Chat_Other_To_Me = 10042002;
		private const int Chat_End_ID = 10050000;
		/// <summary>
		/// The ChongZhi band spans 10050000 to 10055000. Vip_SurplusBuyCount and Vip_Priviledge_Buy
		/// use a different prefix, but at 10050006 and 10050007 they belong to this band.
		/// </summary>
		private const int ChongZhi_Base_ID = 10050000;
		public const int ChongZhi_Take_More_Money = 10050001;
		public const int ChongZhi_Next_Level = 10050002;
		public const int ChongZhi_VIP_EXP = 10050003;
		public const int ChongZhi_Open_With_PurpleCard = 10050004;
		public const int ChongZhi_VIP_Level = 10050005;
		public const int Vip_SurplusBuyCount = 10050006;
		public const int Vip_Priviledge_Buy = 10050007;
		private const int ChongZhi_End_ID = 10055000;
		/// <summary>
		/// The Douhun band spans 10055000 to 10060000. Its entries run from 10055001 to 10055074,
		/// so the next free value is 10055075.
		/// </summary>
		private const int Douhun_Base_ID = 10055000;
		public const int Douhun_Require_Zhanli = 10055001;
		public const int Douhun_Level_Improve = 10055002;
		/// <summary>
		/// Douhun_ChineseStr_0 to _9 are consecutive at 10055003 to 10055012, so _0 + n gives _n
		/// for n from 0 to 9. These values are distinct from the Chinse_Num entries in the general
		/// band.
		/// </summary>
		public const int Douhun_ChineseStr_0 = 10055003;
		public const int Douhun_ChineseStr_1 = 10055004;
		public const int Douhun_ChineseStr_2 = 10055005;
		public const int Douhun_ChineseStr_3 = 10055006;
		public const int Douhun_ChineseStr_4 = 10055007;
		public const int Douhun_ChineseStr_5 = 10055008;
		public const int Douhun_ChineseStr_6 = 10055009;
		public const int Douhun_ChineseStr_7 = 10055010;
		public const int Douhun_ChineseStr_8 = 10055011;
		public const int Douhun_ChineseStr_9 = 10055012;
		public const int Douhun_Hard_Level = 10055013;
		public const int Douhun_Practice_Levelup_Skill = 10055014;
		public const int Douhun_Practice_Learn_Skill = 10055015;
		public const int Douhun_Expend_Douqi = 10055016;
		public const int Douhun_Cur_Douqi = 10055017;
		public const int Douhun_Get_New_Skill = 10055018;
		public const int Douhun_Skill_Level_Up = 10055019;
		public const int Douhun_Zhuansheng_Douqi = 10055020;
		public const int Douhun_Zhuansheng_Jinbi = 10055021;
		public const int Douhun_Zhuansheng_No_Have = 10055022;
		public const int Douhun_Zhuansheng_One = 10055023;
		public const int Douhun_Zhuansheng_Two = 10055024;
		public const int Douhun_Add_List_Forever = 10055025;
		public const int Douhun_VIP_Can_Open = 10055026;
		public const int Douhun_Ninglian_Left_Time = 10055027;
		public const int Douhun_Add_List_Confirm = 10055028;
		public const int Douhun_Add_Speed_Confirm = 10055029;
		public const int Douhun_Add_All_Speed_Confirm = 10055030;
		public const int Douhun_Hide_Attribute_Activate = 10055031;
		public const int Douhun_Hide_Activate_Not_Activate = 10055032;
		public const int Douhun_Hide_Attribute_Not_Open = 10055033;
		public const int Douhun_Activate_After_All_Levels = 10055034;
		public const int Douhun_Have_Activated = 10055035;
		public const int Douhun_Have_Not_Activated = 10055036;
		public const int Douhun_Top_Level = 10055037;
		public const int Douhun_Next_Level_Value = 10055038;
		public const int Douhun_Next_Level_Require_Douqi_CD = 10055039;
		/// <summary>
		/// Thirteen consecutive attribute entries, from Douqi at 10055040 to Magic_Max at 10055052,
		/// in the order Douqi, Power, Stamina, Agility, Wit, Attack, Defense, Hit, Dodge, Crit,
		/// Crit_Res, Life_Max, Magic_Max.
		/// </summary>
		public const int Douhun_Attribute_Douqi = 10055040;
		public const int Douhun_Attribute_Power = 10055041;
		public const int Douhun_Attribute_Stamina = 10055042;
		public const int Douhun_Attribute_Agility = 10055043;
		public const int Douhun_Attribute_Wit = 10055044;
		public const int Douhun_Attribute_Attack = 10055045;
		public const int Douhun_Attribute_Defense = 10055046;
		public const int Douhun_Attribute_Hit_Specialize = 10055047;
		public const int Douhun_Attribute_Dodge_Specialize = 10055048;
		public const int Douhun_Attribute_Crit_Specialize = 10055049;
		public const int Douhun_Attribute_Crit_Res = 10055050;
		public const int Douhun_Attribute_Life_Max = 10055051;
		public const int Douhun_Attribute_Magic_Max = 10055052;
		public const int Douhun_Activate_Star = 10055053;
		/// <summary>
		/// The Douhun_NpcTalk suffixes are 1, 2 and 6 to 10, but the values 10055054 to 10055060
		/// are consecutive. Douhun_NpcTalk_6 is therefore Douhun_NpcTalk_2 + 1, and no formula
		/// based on the suffix holds.
		/// </summary>
		public const int Douhun_NpcTalk_1 = 10055054;
		public const int Douhun_NpcTalk_2 = 10055055;
		public const int Douhun_NpcTalk_6 = 10055056;
		public const int Douhun_NpcTalk_7 = 10055057;
		public const int Douhun_NpcTalk_8 = 10055058;
		public const int Douhun_NpcTalk_9 = 10055059;
		public const int Douhun_NpcTalk_10 = 10055060;
		/// <summary>
		/// Nine Douhun_Hard_ entries run from Hopeless at 10055061 to Very_Easy at 10055069, in
		/// declaration order rather than a strict ranking by name; for example, Very_Hard
		/// (10055062) precedes Hardest (10055063). Douhun_Hard_Success follows at 10055070.
		/// </summary>
		public const int Douhun_Hard_Hopeless = 10055061;
		public const int Douhun_Hard_Very_Hard = 10055062;
		public const int Douhun_Hard_Hardest = 10055063;
		public const int Douhun_Hard_Harder = 10055064;
		public const int Douhun_Hard_Hard = 10055065;
		public const int Douhun_Hard_Easy = 10055066;
		public const int Douhun_Hard_Easyer = 10055067;
		public const int Douhun_Hard_Easyest = 10055068;
		public const int Douhun_Hard_Very_Easy = 10055069;
		public const int Douhun_Hard_Success = 10055070;
		public const int Douhun_Add_None_Attribute = 10055071;
		public const int Douhun_Level = 10055072;
		/// <summary>
		/// Douhun_Active_star (10055073) and Douhun_Activate_Star (10055053) are different
		/// constants with different values.
		/// </summary>
		public const int Douhun_Active_star = 10055073;
		public const int Douhun_Try_Click = 10055074;
		private const int Douhun_End_ID = 10060000;
		/// <summary>
		/// The DouYi band spans 10060000 to 10065000 and has eleven entries.
		/// </summary>
		private const int DouYi_Base_ID = 10060000;
		/// <summary>
		/// The three DouYi_Practice_By_ entries (Jinbi, Douqi, Item) are consecutive at 10060001 to
		/// 10060003.
		/// </summary>
		public const int DouYi_Practice_By_Jinbi = 10060001;
		public const int DouYi_Practice_By_Douqi = 10060002;
		public const int DouYi_Practice_By_Item = 10060003;
		public const int DouYi_Top_Level = 10060004;
		public const int DouYi_Lucky_Points = 10060005;
		public const int DouYi_Ningyu_Require_Items = 10060006;
		public const int DouYi_Success_Rate = 10060007;
		public const int DouYi_Which_Step = 10060008;
		public const int DouYi_In_Pratice_Wing = 10060009;
		public const int DouYi_Top_Step = 10060010;
		public const int DouYi_Pratice_Next_Wing = 10060011;
		private const int DouYi_End_ID = 10065000;
		/// <summary>
		/// The Email band spans 10065000 to 10066000 and holds one entry, 10065001.
		/// </summary>
		private const int Email_Base_ID = 10065000;
		public const int Email_Input_Jinbi = 10065001;
		private const int Email_End_ID = 10066000;
		/// <summary>
		/// The Fire band spans 10066000 to 10070000. Its entries run from 10066001 to 10066063, so
		/// the next free value is 10066064.
		/// </summary>
		private const int Fire_Base_ID = 10066000;
		public const int Fire_Perceive_Level = 10066001;
		public const int Fire_Not_Open_To_Research = 10066002;
		public const int Fire_Have_No_This_Fire = 10066003;
		public const int Fire_Perceive_Level_Up = 10066004;
		public const int Fire_Research_Level_Up = 10066005;
		public const int Fire_Not_Open = 10066006;
		public const int Fire_Open = 10066007;
		public const int Fire_Evolve_Top = 10066008;
		/// <summary>
		/// Seven quality entries White, Green, Blue, Purple, Yellow, Orange, Red run from 10066009
		/// to 10066015. Fire_White_Qulity + 4 gives Yellow (10066013); unlike the other colour runs
		/// in this class, Yellow sits between Purple and Orange here.
		/// </summary>
		public const int Fire_White_Qulity = 10066009;
		public const int Fire_Green_Qulity = 10066010;
		public const int Fire_Blue_Qulity = 10066011;
		public const int Fire_Purple_Qulity = 10066012;
		public const int Fire_Yellow_Qulity = 10066013;
		public const int Fire_Orange_Qulity = 10066014;
		public const int Fire_Red_Qulity = 10066015;
		public const int Fire_Hurt_Num = 10066016;
		public const int Fire_Defend_Num = 10066017;
		public const int Fire_Max_Property_Value = 10066018;
		public const int Fire_Mutation = 10066019;
		/// <summary>
		/// Sixteen consecutive Fire_Attribute_ entries run from Attack_Value at 10066020 to Unkown
		/// at 10066035. Fire_Attribute_Crit_Cut_Hurt is outside this run, at 10066053.
		/// </summary>
		public const int Fire_Attribute_Attack_Value = 10066020;
		public const int Fire_Attribute_Defend_Value = 10066021;
		public const int Fire_Attribute_Hit_Specialize = 10066022;
		public const int Fire_Attribute_Dodge_Specialize = 10066023;
		public const int Fire_Attribute_Crit_Specialize = 10066024;
		public const int Fire_Attribute_Crit_Hurt = 10066025;
		public const int Fire_Attribute_Crit_Defense = 10066026;
		public const int Fire_Attribute_Max_Life = 10066027;
		public const int Fire_Attribute_Max_Magic = 10066028;
		public const int Fire_Attribute_Power = 10066029;
		public const int Fire_Attribute_Stamina = 10066030;
		public const int Fire_Attribute_Agility = 10066031;
		public const int Fire_Attribute_Wit = 10066032;
		public const int Fire_Attribute_Fire_Hurt = 10066033;
		public const int Fire_Attribute_Fire_Defense = 10066034;
		public const int Fire_Attribute_Unkown = 10066035;
		/// <summary>
		/// Fire_Setp_1 to _8 take 10066036 to 10066043, so Fire_Setp_n = 10066035 + n for n from 1
		/// to 8.
		/// </summary>
		public const int Fire_Setp_1 = 10066036;
		public const int Fire_Setp_2 = 10066037;
		public const int Fire_Setp_3 = 10066038;
		public const int Fire_Setp_4 = 10066039;
		public const int Fire_Setp_5 = 10066040;
		public const int Fire_Setp_6 = 10066041;
		public const int Fire_Setp_7 = 10066042;
		public const int Fire_Setp_8 = 10066043;
		/// <summary>
		/// Green_And_Lower, Blue_And_Lower, Purple_And_Lower and Fire_All take 10066044 to
		/// 10066047.
		/// </summary>
		public const int Fire_Green_And_Lower = 10066044;
		public const int Fire_Blue_And_Lower = 10066045;
		public const int Fire_Purple_And_Lower = 10066046;
		public const int Fire_All = 10066047;
		public const int Fire_Require_Fight_Value = 10066048;
		public const int Fire_Wait_For_Leader_Choose_Copy = 10066049;
		public const int Fire_Left_Times = 10066050;
		public const int Fire_Enter_Copy_Limit_Tip = 10066051;
		public const int Fire_Click_To_Enter_Copy = 10066052;
		public const int Fire_Attribute_Crit_Cut_Hurt = 10066053;
		/// <summary>
		/// Fire_Quity_Good, Great and Perfect take 10066054 to 10066056. Fire_Quity_Chuanqi shares
		/// the prefix but sits at 10066063, after the skill entries.
		/// </summary>
		public const int Fire_Quity_Good = 10066054;
		public const int Fire_Quity_Great = 10066055;
		public const int Fire_Quity_Perfect = 10066056;
		public const int Fire_SkillMerga_Clear_Time_Consume = 10066057;
		public const int Fire_SkillMerga_No_Enery = 10066058;
		public const int Fire_Skill_Additional_Hurt = 10066059;
		public const int Fire_Skill_Treatment_Effect = 10066060;
		public const int Fire_Skill_Max_DouQi = 10066061;
		public const int Fire_Skill_Ignore_Defense = 10066062;
		public const int Fire_Quity_Chuanqi = 10066063;
		private const int Fire_End_ID = 10070000;
		/// <summary>
		/// The LianDan band spans 10070000 to 10075000 and uses 10070001 to 10070029.
		/// </summary>
		private const int LianDan_Base_ID = 10070000;
		public const int LianDan_CD_Time = 10070001;
		public const int LianDan_Soul_Des = 10070002;
		public const int LianDan_Soul_Level_Des = 10070003;
		/// <summary>
		/// Trainee and Higher appear twice: as _Formula entries at 10070004/10070005 and as plain
		/// entries at 10070006/10070007.
		/// </summary>
		public const int LianDan_Trainee_Formula = 10070004;
		public const int LianDan_Higher_Formula = 10070005;
		public const int LianDan_Trainee = 10070006;
		public const int LianDan_Higher = 10070007;
		public const int LianDan_Skill_EXP = 10070008;
		public const int LianDan_Level_Up_Des = 10070009;
		public const int LianDan_Expend_Wuxing_Confirm = 10070010;
		public const int LianDan_Learn_New_Formula_Warning = 10070011;
		/// <summary>
		/// The eight LianDan_Medicine_ entries, Attack through Life, run from 10070012 to 10070019.
		/// </summary>
		public const int LianDan_Medicine_Attack = 10070012;
		public const int LianDan_Medicine_Hit = 10070013;
		public const int LianDan_Medicine_Defense_Crit = 10070014;
		public const int LianDan_Medicine_Crit = 10070015;
		public const int LianDan_Medicine_Dodge = 10070016;
		public const int LianDan_Medicine_Defense = 10070017;
		public const int LianDan_Medicine_Magic = 10070018;
		public const int LianDan_Medicine_Life = 10070019;
		public const int LianDan_Repair_Expend = 10070020;
		public const int LianDan_Forget_Danfang_Confirm = 10070021;
		public const int LianDan_Abandon_Yaoding_Confirm = 10070022;
		public const int LianDan_Lianyaoshi_Level = 10070023;
		public const int LianDan_Danyao_exp_Des = 10070024;
		public const int LianDan_Danyao_Noexp_Des = 10070025;
		public const int LianDan_DanMai = 10070026;
		public const int LianDan_Tunshi_Danyao = 10070027;
		public const int LianDan_Buy_LingHunLi = 10070028;
		public const int LianDan_No_Need_Buy_LingHunLi = 10070029;
		private const int LianDan_End_ID = 10075000;
		/// <summary>
		/// The Marry band spans 10075000 to 10080000. Its entries run from 10075001 to 10075030.
		/// </summary>
		private const int Marry_Base_ID = 10075000;
		public const int Marry_Add_Attribute = 10075001;
		public const int Marry_QingYuan_Value = 10075002;
		public const int Marry_Transport_Confirm = 10075003;
		public const int Marry_Divorce_Des = 10075004;
		public const int Marry_Divorce_Confirm = 10075005;
		/// <summary>
		/// The propose entries are spread through the band. Success, Failed, Accept and Refuse are
		/// at 10075006 to 10075009, while Confirm, Send_Ok and the receive confirm are at 10075011
		/// to 10075013.
		/// </summary>
		public const int Marry_Propose_Success = 10075006;
		public const int Marry_Propose_Failed = 10075007;
		public const int Marry_Accept_Propose = 10075008;
		public const int Marry_Refuse_Propose = 10075009;
		public const int Marry_Divorce = 10075010;
		public const int Marry_Propose_Confirm = 10075011;
		public const int Marry_Propose_Send_Ok = 10075012;
		public const int Marry_Recive_Propose_Confirm = 10075013;
		public const int Marry_Success_Back_Msg = 10075014;
		public const int Marry_Success_Me_Msg = 10075015;
		public const int Marry_Propose_Failed_Continue = 10075016;
		public const int Marry_Refuse_Propose_Msg = 10075017;
		public const int Marry_Friend_Propose = 10075018;
		public const int Marry_Congratulate_Accept_Propose = 10075019;
		public const int Marry_Regret_Refuse_Propose = 10075020;
		public const int Marry_Other_Info = 10075021;
		public const int Marry_Other_Info_attribute = 10075022;
		public const int Marry_Have_No_Lover = 10075023;
		public const int Marry_Other_Info_Ring = 10075024;
		public const int Marry_Other_Info_Ring_nouse = 10075025;
		public const int Marry_Have_No_Lover_Link = 10075026;
		public const int Marry_Someone_Lover = 10075027;
		public const int Marry_Click_Enter_Love_System = 10075028;
		public const int Marry_Toplevel = 10075029;
		public const int Marry_next_attribute = 10075030;
		private const int Marry_End_ID = 10080000;
		/// <summary>
		/// The Najie band spans 10080000 to 10085000.
		/// </summary>
		private const int Najie_Base_ID = 10080000;
		/// <summary>
		/// The two-part suffixes do not encode the values. The nine entries 1_0, 1_1, 1_2, 2_0
		/// through 7_0 simply take 10080001 to 10080009 in order, so Najie_Npc_Talk_2_0 is
		/// 10080004.
		/// </summary>
		public const int Najie_Npc_Talk_1_0 = 10080001;
		public const int Najie_Npc_Talk_1_1 = 10080002;
		public const int Najie_Npc_Talk_1_2 = 10080003;
		public const int Najie_Npc_Talk_2_0 = 10080004;
		public const int Najie_Npc_Talk_3_0 = 10080005;
		public const int Najie_Npc_Talk_4_0 = 10080006;
		public const int Najie_Npc_Talk_5_0 = 10080007;
		public const int Najie_Npc_Talk_6_0 = 10080008;
		public const int Najie_Npc_Talk_7_0 = 10080009;
		private const int Najie_End_ID = 10085000;
		/// <summary>
		/// The Shop band spans 10085000 to 10090000. Its entries run from 10085001 to 10085022.
		/// </summary>
		private const int Shop_Base_ID = 10085000;
		public const int Shop_Guide_To_Enter = 10085001;
		public const int Shop_Guide_To_Buy = 10085002;
		public const int Shop_Guide_To_Check_Bag = 10085003;
		public const int Shop_Expend_Jingzuan_Num = 10085004;
		public const int Shop_Expend_Lijin_Num = 10085005;
		public const int Shop_Not_Enough_Jingzuan = 10085006;
		public const int Shop_Bind_Jingzuan_Bind_Item = 10085007;
		/// <summary>
		/// Fifteen consecutive Shop_Name_ entries run from Equip at 10085008 to Battle_Score at
		/// 10085022.
		/// </summary>
		public const int Shop_Name_Equip = 10085008;
		public const int Shop_Name_Drag = 10085009;
		public const int Shop_Name_Sundry = 10085010;
		public const int Shop_Name_Armor = 10085011;
		public const int Shop_Name_Ornament = 10085012;
		public const int Shop_Name_Exchange = 10085013;
		public const int Shop_Name_Weapon = 10085014;
		public const int Shop_Name_Copy = 10085015;
		public const int Shop_Name_Battle = 10085016;
		public const int Shop_Name_Storage = 10085017;
		public const int Shop_Name_Post = 10085018;
		public const int Shop_Name_Jieyi = 10085019;
		public const int Shop_Name_Marry = 10085020;
		public const int Shop_Name_Fire = 10085021;
		public const int Shop_Name_Battle_Score = 10085022;
		private const int Shop_End_ID = 10090000;
		/// <summary>
		/// The Paihangbang band spans 10090000 to 10095000 and has seven entries.
		/// </summary>
		private const int Paihangbang_Base_ID = 10090000;
		public const int Paihangbang_Refresh_Des = 10090001;
		public const int Paihangbang_Score_Refresh_Des = 10090002;
		public const int Paihangbang_Active_Refresh_Des = 10090003;
		public const int Paihangbang_Check_Myself = 10090004;
		public const int Paihangbang_Not_Open = 10090005;
		public const int Paihangbang_Check_Corps = 10090006;
		public const int Paihangbang_Name_Of = 10090007;
		private const int Paihangbang_End_ID = 10095000;
		/// <summary>
		/// The Pet band spans 10095000 to 10100000 and has ten entries.
		/// </summary>
		private const int Pet_Base_ID = 10095000;
		/// <summary>
		/// The six Pet_Mood_ values Peace, Happy, Crazy, Low, Cool, Lazy are 10095001 to 10095006,
		/// so Pet_Mood_Peace + k covers them for k from 0 to 5. Pet_Mood itself, at 10095010, lies
		/// outside this run.
		/// </summary>
		public const int Pet_Mood_Peace = 10095001;
		public const int Pet_Mood_Happy = 10095002;
		public const int Pet_Mood_Crazy = 10095003;
		public const int Pet_Mood_Low = 10095004;
		public const int Pet_Mood_Cool = 10095005;
		public const int Pet_Mood_Lazy = 10095006;
		public const int Pet_Call_Back = 10095007;
		public const int Pet_Call_Out = 10095008;
		public const int Pet_No_Food_Buy_Food = 10095009;
		public const int Pet_Mood = 10095010;
		private const int Pet_End_ID = 10100000;
		/// <summary>
		/// The Team band spans 10100000 to 10105000. Online, Die and Offline come first at 10100001
		/// to 10100003.
		/// </summary>
		private const int Team_Base_ID = 10100000;
		public const int Team_Member_Online = 10100001;
		public const int Team_Member_Die = 10100002;
		public const int Team_Member_Offline = 10100003;
		public const int Team_Invate_Enter_Copy = 10100004;
		public const int Team_Broad_Msg = 10100005;
		public const int Team_Broad_Click_Msg = 10100006;
		public const int Team_Myteam = 10100007;
		private const int Team_End_ID = 10105000;
		/// <summary>
		/// The Yunbiao band spans 10105000 to 10110000. Its entries run from 10105001 to 10105048,
		/// so the next free value is 10105049.
		/// </summary>
		private const int Yunbiao_Base_ID = 10105000;
		public const int Yunbiao_Double_LeftTime = 10105001;
		public const int Yunbiao_No_Double = 10105002;
		public const int Yunbiao_Today_Yunbiao_Times = 10105003;
		public const int Yunbiao_Today_Jiebiao_Times = 10105004;
		public const int Yunbiao_Goto = 10105005;
		public const int Yunbiao_Continue = 10105006;
		public const int Yunbiao_Refresh_Free = 10105007;
		public const int Yunbiao_Refresh_Times = 10105008;
		public const int Yunbiao_Goods_Qulity = 10105009;
		public const int Yunbiao_Goods_Type = 10105010;
		public const int Yunbiao_Goods_Value = 10105011;
		/// <summary>
		/// The Open_With_White_Card, _Yellow_Card and _Purple_Card entries take 10105012 to
		/// 10105014.
		/// </summary>
		public const int Yunbiao_Open_With_White_Card = 10105012;
		public const int Yunbiao_Open_With_Yellow_Card = 10105013;
		public const int Yunbiao_Open_With_Purple_Card = 10105014;
		/// <summary>
		/// Green, Blue, Purple and Orange take 10105015 to 10105018, and there is no White in this
		/// run. The item-quality run further down does start at White.
		/// </summary>
		public const int Yunbiao_Green = 10105015;
		public const int Yunbiao_Blue = 10105016;
		public const int Yunbiao_Purple = 10105017;
		public const int Yunbiao_Orange = 10105018;
		/// <summary>
		/// The four Yunbiao_Get_ entries Exp, Jinbi, Douqi and Lijin are consecutive at 10105019 to
		/// 10105022.
		/// </summary>
		public const int Yunbiao_Get_Exp = 10105019;
		public const int Yunbiao_Get_Jinbi = 10105020;
		public const int Yunbiao_Get_Douqi = 10105021;
		public const int Yunbiao_Get_Lijin = 10105022;
		public const int Yunbiao_Failed_Lost = 10105023;
		public const int Yunbiao_Robed_Name = 10105024;
		public const int Yunbiao_Goods_Name = 10105025;
		/// <summary>
		/// Yunbiao_Item_Type_1 to _9 take 10105026 to 10105034, so _n = 10105025 + n for n from 1
		/// to 9. The five item qualities follow directly at 10105035 to 10105039, which makes
		/// Yunbiao_Item_Type_1 + 9 equal to Yunbiao_Item_Quity_White.
		/// </summary>
		public const int Yunbiao_Item_Type_1 = 10105026;
		public const int Yunbiao_Item_Type_2 = 10105027;
		public const int Yunbiao_Item_Type_3 = 10105028;
		public const int Yunbiao_Item_Type_4 = 10105029;
		public const int Yunbiao_Item_Type_5 = 10105030;
		public const int Yunbiao_Item_Type_6 = 10105031;
		public const int Yunbiao_Item_Type_7 = 10105032;
		public const int Yunbiao_Item_Type_8 = 10105033;
		public const int Yunbiao_Item_Type_9 = 10105034;
		public const int Yunbiao_Item_Quity_White = 10105035;
		public const int Yunbiao_Item_Quity_Green = 10105036;
		public const int Yunbiao_Item_Quity_Blue = 10105037;
		public const int Yunbiao_Item_Quity_Purple = 10105038;
		public const int Yunbiao_Item_Quity_Orange = 10105039;
		public const int Yunbiao_Go_Next = 10105040;
		public const int Yunbiao_OpenAfterCard = 10105041;
		/// <summary>
		/// huangjing, baijing and zijing take 10105042 to 10105044. The Vip_ entries have suffixes
		/// 4, 8 and 11 but take consecutive values 10105045 to 10105047.
		/// </summary>
		public const int Yunbiao_huangjing = 10105042;
		public const int Yunbiao_baijing = 10105043;
		public const int Yunbiao_zijing = 10105044;
		public const int Yunbiao_Vip_4 = 10105045;
		public const int Yunbiao_Vip_8 = 10105046;
		public const int Yunbiao_Vip_11 = 10105047;
		public const int Yunbiao_VipOpenAfterCard = 10105048;
		private const int Yunbiao_End_ID = 10110000;
		/// <summary>
		/// The Horse band spans 10110000 to 10115000. Its entries run from 10110001 to 10110054, so
		/// the next free value is 10110055.
		/// </summary>
		private const int Horse_Base_ID = 10110000;
		public const int Horse_Ride = 10110001;
		public const int Horse_Call_Back = 10110002;
		public const int Horse_Huanhua_Des = 10110003;
		public const int Horse_Huanhua_Add_Attribute = 10110004;
		public const int Horse_Speed = 10110005;
		/// <summary>
		/// Horse_Setp_1 to _8 take 10110006 to 10110013, so Horse_Setp_n = 10110005 + n for n from
		/// 1 to 8.
		/// </summary>
		public const int Horse_Setp_1 = 10110006;
		public const int Horse_Setp_2 = 10110007;
		public const int Horse_Setp_3 = 10110008;
		public const int Horse_Setp_4 = 10110009;
		public const int Horse_Setp_5 = 10110010;
		public const int Horse_Setp_6 = 10110011;
		public const int Horse_Setp_7 = 10110012;
		public const int Horse_Setp_8 = 10110013;
		/// <summary>
		/// The four Horse_Add_ entries Attack, Defend, Life and Magic take 10110014 to 10110017.
		/// </summary>
		public const int Horse_Add_Attack = 10110014;
		public const int Horse_Add_Defend = 10110015;
		public const int Horse_Add_Life = 10110016;
		public const int Horse_Add_Magic = 10110017;
		public const int Horse_Feed = 10110018;
		public const int Horse_Level_Up = 10110019;
		public const int Horse_Blessing = 10110020;
		public const int Horse_Feed_Des = 10110021;
		public const int Horse_GuideClick = 10110022;
		public const int Horse_Name = 10110023;
		/// <summary>
		/// The entries named with lowercase qihun (10110024 to 10110031) come before those named
		/// with QiHun (10110032 on). Search for both spellings when collecting them.
		/// </summary>
		public const int Horse_qihun_get_exp = 10110024;
		public const int Horse_qihun_levelup = 10110025;
		public const int Horse_stop_souhun = 10110026;
		public const int Horse_onekey_souhun = 10110027;
		public const int Horse_qihun_exp = 10110028;
		public const int Horse_qihun_pickup = 10110029;
		public const int Horse_qihun_sellprice = 10110030;
		public const int Horse_qihun_sell = 10110031;
		/// <summary>
		/// The thirteen Horse_QiHun_Jie_ entries take 10110032 to 10110044, so Jie_n = 10110031 + n
		/// for n from 1 to 13. Horse_QiHun_Jie_1 + 13 gives Horse_QiHun_Next_Jie (10110045).
		/// </summary>
		public const int Horse_QiHun_Jie_1 = 10110032;
		public const int Horse_QiHun_Jie_2 = 10110033;
		public const int Horse_QiHun_Jie_3 = 10110034;
		public const int Horse_QiHun_Jie_4 = 10110035;
		public const int Horse_QiHun_Jie_5 = 10110036;
		public const int Horse_QiHun_Jie_6 = 10110037;
		public const int Horse_QiHun_Jie_7 = 10110038;
		public const int Horse_QiHun_Jie_8 = 10110039;
		public const int Horse_QiHun_Jie_9 = 10110040;
		public const int Horse_QiHun_Jie_10 = 10110041;
		public const int Horse_QiHun_Jie_11 = 10110042;
		public const int Horse_QiHun_Jie_12 = 10110043;
		public const int Horse_QiHun_Jie_13 = 10110044;
		public const int Horse_QiHun_Next_Jie = 10110045;
		public const int Horse_QiHun_Active = 10110046;
		public const int Horse_QiHun_UnActive = 10110047;
		public const int Horse_QiHun_Attribute = 10110048;
		public const int Horse_QiHun_LastHole = 10110049;
		public const int Horse_QiHunWhite_Tpis = 10110050;
		public const int Horse_QiHunExp_Tips = 10110051;
		public const int Horse_QiHun_CanUse_ZhaoHun = 10110052;
		public const int Horse_QiZhan_Lockstep = 10110053;
		public const int Horse_QiZhan_skilllevel = 10110054;
		private const int Horse_End_ID = 10115000;
		/// <summary>
		/// This is by far the widest band, from 10115000 to Other_End_ID 20000000. Its entries take
		/// Base + 1 to Base + 287 and then Base + 301 to Base + 303. Entries with the TianMu_,
		/// TIANMU_, PingTai_, ONLINE_ACT_ and JingZuan_ prefixes belong to it by value.
		/// </summary>
		private const int Other_Base_ID = 10115000;
		public const int Other_EXP = 10115001;
		public const int Other_Boss_Rank = 10115002;
		public const int Other_Guide_LongXue = 10115003;
		public const int Other_Guide_Zhuanpan = 10115004;
		public const int Other_Guide_Dixin = 10115005;
		public const int Other_Guide_Yihuo = 10115006;
		public const int Other_Guide_Medicine_Shop = 10115007;
		/// <summary>
		/// The three Other_Answer_ entries Right, Wrong_ReAnswer and Wrong_Go_Next take 10115008 to
		/// 10115010.
		/// </summary>
		public const int Other_Answer_Right = 10115008;
		public const int Other_Answer_Wrong_ReAnswer = 10115009;
		public const int Other_Answer_Wrong_Go_Next = 10115010;
		public const int Other_Item_Limit_Level = 10115011;
		public const int Other_Item_Bind = 10115012;
		public const int Other_Item_Not_Bind = 10115013;
		public const int Other_Buy_Back_Price = 10115014;
		public const int Other_Shop_Price = 10115015;
		public const int Other_Use_Limit_Level = 10115016;
		public const int Other_Medicine = 10115017;
		public const int Other_Skill_Expend = 10115018;
		public const int Other_Skill_CD_Time = 10115019;
		public const int Other_Skill_Lenght = 10115020;
		public const int Other_Skill_Top_Level = 10115021;
		public const int Other_Skill_Energy_Expend = 10115022;
		public const int Other_Skill_Cur_Top_Level = 10115023;
		public const int Other_Skill_Cur_Level = 10115024;
		public const int Other_Skill_Not_Open = 10115025;
		public const int Other_Skill_Open = 10115026;
		public const int Other_Skill_Open_Condition = 10115027;
		public const int Other_Skill_Levelup_Condition = 10115028;
		public const int Other_Skill_Expend_Lingwuli = 10115029;
		public const int Other_Skill_Expend_Skill_Book = 10115030;
		public const int Other_Skill_Levelup_To = 10115031;
		public const int Other_Skill_Can_Level_Up = 10115032;
		public const int Other_Skill_Can_Learn = 10115033;
		/// <summary>
		/// The Zhanli attribute entries are split. Value through Not_Open take 10115034 to
		/// 10115041, while Yihuo, Yihuo_30, Douyi, Douyi_50 and Liandan take 10115131 to 10115135.
		/// </summary>
		public const int Other_Zhanli_Attribute_Value = 10115034;
		public const int Other_Zhanli_Attribute_Skill = 10115035;
		public const int Other_Zhanli_Attribute_Douhun = 10115036;
		public const int Other_Zhanli_Attribute_Douhun_10 = 10115037;
		public const int Other_Zhanli_Attribute_Horse = 10115038;
		public const int Other_Zhanli_Attribute_Horse_20 = 10115039;
		public const int Other_Zhanli_Attribute_Liandan_60 = 10115040;
		public const int Other_Zhanli_Attribute_Not_Open = 10115041;
		public const int Other_Require_Open_Level = 10115042;
		public const int Other_Open_Task = 10115043;
		public const int Other_Open_Task_None = 10115044;
		public const int Other_Today_Goal = 10115045;
		public const int Other_Left_Time = 10115046;
		public const int Other_Item_Over_Time = 10115047;
		public const int Other_Item_Over_Time_Till = 10115048;
		public const int Other_JingZuan = 10115049;
		public const int Other_JingZuan_Bind = 10115050;
		public const int Other_Whose_Horse = 10115051;
		public const int Other_Kill_Me_Log = 10115052;
		public const int Other_Kefu_Choose = 10115053;
		public const int Other_Kefu_Have_Done = 10115054;
		public const int Other_Kefu_Not_Accept = 10115055;
		/// <summary>
		/// The five problem-type entries Charge, Bug, Game, Advice and Other take 10115056 to
		/// 10115060.
		/// </summary>
		public const int Other_Kefu_Problem_Type_Charge = 10115056;
		public const int Other_Kefu_Problem_Type_Bug = 10115057;
		public const int Other_Kefu_Problem_Type_Game = 10115058;
		public const int Other_Kefu_Problem_Type_Advice = 10115059;
		public const int Other_Kefu_Problem_Type_Other = 10115060;
		public const int Other_Lingjiang_Tomorrow = 10115061;
		public const int Other_Out_Line_EXp = 10115062;
		public const int Other_Out_Line_Douqi = 10115063;
		public const int Other_Not_Open_Try_Later = 10115064;
		public const int Other_Cur_EXP = 10115065;
		public const int Other_Douqi_Source_Des = 10115066;
		public const int Other_Cur_Douqi = 10115067;
		public const int Other_Cur_Douhun_Level = 10115068;
		public const int Other_ZhuShou_Des = 10115069;
		public const int Other_Huoyuedu = 10115070;
		public const int Other_New_Year_Found_Jingzuan = 10115071;
		public const int Other_New_Year_Found_Jinbi = 10115072;
		public const int Other_Repair_Expend = 10115073;
		public const int Other_Sell_Confirm = 10115074;
		public const int Other_Exchange_Use_Battle_Score_Confirm = 10115075;
		public const int Other_Exchange_Confirm = 10115076;
		/// <summary>
		/// Normal, Platina and Diamond take 10115077 to 10115079. Other_Wang follows at 10115080,
		/// before Other_Offline_Nothing.
		/// </summary>
		public const int Other_Offline_Normal_Level = 10115077;
		public const int Other_Offline_Platina_Level = 10115078;
		public const int Other_Offline_Diamond_Level = 10115079;
		public const int Other_Wang = 10115080;
		public const int Other_Offline_Nothing = 10115081;
		public const int Other_Offline_Hero_Status_Exhausted = 10115082;
		public const int Other_Offline_Hero_Status_Full_Energy = 10115083;
		public const int Other_Offline_Tomorrow_Douqijinghua = 10115084;
		public const int Other_Open_System_After_Level = 10115085;
		public const int Other_Today_Achieve_Finish = 10115086;
		public const int Other_Can_Strength_Equip = 10115087;
		public const int Other_Can_Level_Up_Horse = 10115088;
		public const int Other_Cur_Level_Require_Level = 10115089;
		public const int Other_Cur_Level_System_Limit_Level = 10115090;
		public const int Other_Require_Level = 10115091;
		public const int Other_Can_Finish_Num_Today = 10115092;
		public const int Other_Have_Finished_Num_Today = 10115093;
		public const int Other_Relive_Near = 10115094;
		public const int Other_Relive_Back_City = 10115095;
		public const int Other_Shalu_Des = 10115096;
		public const int Other_Not_Open = 10115097;
		public const int Other_Charactor_Have_Delete = 10115098;
		public const int Other_Get_Wing_Continue_Day = 10115099;
		/// <summary>
		/// Day rewards _Day_1 to _Day_3 take 10115100 to 10115102. Count rewards _Times_5,
		/// _Times_15 and _Times_30 take 10115104 to 10115106; the Times suffix is part of the name,
		/// not an offset.
		/// </summary>
		public const int Other_Treasure_Day_1 = 10115100;
		public const int Other_Treasure_Day_2 = 10115101;
		public const int Other_Treasure_Day_3 = 10115102;
		public const int Other_Treasure_Day_Des = 10115103;
		public const int Other_Treasure_Times_5 = 10115104;
		public const int Other_Treasure_Times_15 = 10115105;
		public const int Other_Treasure_Times_30 = 10115106;
		public const int Other_Treasure_Times_Des = 10115107;
		public const int Other_Treasure_Can_Not_Get = 10115108;
		public const int Other_Treasure_Have_Got = 10115109;
		public const int Other_Treasure_Day_Award = 10115110;
		public const int Other_Treasure_Times_Award = 10115111;
		/// <summary>
		/// Six world-boss medal entries run from Cangqiong at 10115112 to Branze at 10115117.
		/// </summary>
		public const int Other_WorldBoss_Medal_Cangqiong = 10115112;
		public const int Other_WorldBoss_Medal_Diamond = 10115113;
		public const int Other_WorldBoss_Medal_Platina = 10115114;
		public const int Other_WorldBoss_Medal_Gold = 10115115;
		public const int Other_WorldBoss_Medal_Silver = 10115116;
		public const int Other_WorldBoss_Medal_Branze = 10115117;
		public const int Other_WorldBoss_Last_Killer = 10115118;
		public const int Other_WorldBoss_Failed = 10115119;
		public const int Other_Xuanshang_Star_Extra = 10115120;
		public const int Other_Xuanshang_Log_Add_Other_Stars = 10115121;
		public const int Other_Xuanshang_Log_Other_Add_Me_Stars = 10115122;
		public const int Other_Xuanshang_Log_Thank_Other = 10115123;
		public const int Other_Xuanshang_Log_Other_Thank = 10115124;
		public const int Other_Field_War_Tip = 10115125;
		public const int Other_Guide_Friend = 10115126;
		public const int Other_Jinbi_Bind = 10115127;
		public const int Other_Expend = 10115128;
		public const int Other_Use_Jingzuan = 10115129;
		public const int Other_Item_Num = 10115130;
		public const int Other_Zhanli_Attribute_Yihuo = 10115131;
		public const int Other_Zhanli_Attribute_Yihuo_30 = 10115132;
		public const int Other_Zhanli_Attribute_Douyi = 10115133;
		public const int Other_Zhanli_Attribute_Douyi_50 = 10115134;
		public const int Other_Zhanli_Attribute_Liandan = 10115135;
		public const int Other_Can_Break_Up = 10115136;
		public const int Other_Info_Des = 10115137;
		/// <summary>
		/// There are two kill-message runs. Other_Line_Kill_Info_1 to _5 take 10115138 to 10115142,
		/// and Other_Kill_Info_1 to _10 take 10115143 to 10115152, so Other_Kill_Info_n = 10115142
		/// + n and Other_Line_Kill_Info_5 + 1 is Other_Kill_Info_1.
		/// </summary>
		public const int Other_Line_Kill_Info_1 = 10115138;
		public const int Other_Line_Kill_Info_2 = 10115139;
		public const int Other_Line_Kill_Info_3 = 10115140;
		public const int Other_Line_Kill_Info_4 = 10115141;
		public const int Other_Line_Kill_Info_5 = 10115142;
		public const int Other_Kill_Info_1 = 10115143;
		public const int Other_Kill_Info_2 = 10115144;
		public const int Other_Kill_Info_3 = 10115145;
		public const int Other_Kill_Info_4 = 10115146;
		public const int Other_Kill_Info_5 = 10115147;
		public const int Other_Kill_Info_6 = 10115148;
		public const int Other_Kill_Info_7 = 10115149;
		public const int Other_Kill_Info_8 = 10115150;
		public const int Other_Kill_Info_9 = 10115151;
		public const int Other_Kill_Info_10 = 10115152;
		public const int Other_Off_Connect_Server = 10115153;
		public const int Other_Guide_Skill = 10115154;
		public const int Other_Auto_Set_Down_Game_Setting = 10115155;
		public const int Other_Twindow = 10115156;
		public const int Other_Esc_window = 10115157;
		public const int Other_Back_Rolelist = 10115158;
		public const int Other_Back_Login = 10115159;
		public const int Other_Quit_Game = 10115160;
		public const int Other_Tansuo = 10115161;
		public const int Other_FireMap_window = 10115162;
		public const int Other_FireBag_window = 10115163;
		public const int Other_Destroy_Confirm = 10115164;
		public const int Other_Activity_Rule = 10115165;
		public const int Other_Prestige = 10115166;
		public const int Other_Prestige_Next = 10115167;
		public const int Other_None_For_Now = 10115168;
		public const int Other_Rank = 10115169;
		public const int Other_Have_Got = 10115170;
		public const int Other_Unload_Title = 10115171;
		public const int Other_Load_Title = 10115172;
		public const int Other_Horse_Skill_Status = 10115173;
		public const int Other_OneKey_Friend = 10115174;
		public const int Other_Offline = 10115175;
		public const int Other_Kefu_Have_Done_Time = 10115176;
		public const int Other_Lingjiang_Level = 10115177;
		public const int Other_Lingjiang_Times = 10115178;
		public const int Other_GRReward_CurStep = 10115179;
		public const int Other_GRReward_GRvalue = 10115180;
		public const int Other_GRReward_Next = 10115181;
		public const int Other_GRReward_CurAward = 10115182;
		/// <summary>
		/// The three Pkmode entries take 10115183 to 10115185, so Other_Pkmode0 + m gives mode m
		/// for m from 0 to 2.
		/// </summary>
		public const int Other_Pkmode0 = 10115183;
		public const int Other_Pkmode1 = 10115184;
		public const int Other_Pkmode2 = 10115185;
		/// <summary>
		/// C# is case-sensitive, so Other_exp (10115186) and Other_EXP (10115001) are separate
		/// constants with different values.
		/// </summary>
		public const int Other_exp = 10115186;
		public const int Other_Guide_NewSkill = 10115187;
		public const int Other_Guide_Right_ChangeSkill = 10115188;
		public const int Other_Relive_Back = 10115189;
		public const int Other_Relive_In_Near = 10115190;
		public const int Other_Relive_Item = 10115191;
		public const int Other_ZhaocaiDes = 10115192;
		/// <summary>
		/// Other_Setting_0 to _4 (10115193 to 10115197) and Other_display0 to display4 (10115198 to
		/// 10115202) are back to back, so Other_Setting_0 + 5 equals Other_display0.
		/// </summary>
		public const int Other_Setting_0 = 10115193;
		public const int Other_Setting_1 = 10115194;
		public const int Other_Setting_2 = 10115195;
		public const int Other_Setting_3 = 10115196;
		public const int Other_Setting_4 = 10115197;
		public const int Other_display0 = 10115198;
		public const int Other_display1 = 10115199;
		public const int Other_display2 = 10115200;
		public const int Other_display3 = 10115201;
		public const int Other_display4 = 10115202;
		public const int Other_SomeOneItem = 10115203;
		public const int Other_Activity_doing = 10115204;
		public const int Other_today = 10115205;
		public const int Other_tomorrow = 10115206;
		public const int Other_fulllevel = 10115207;
		public const int Other_Other_Thanks = 10115208;
		public const int Other_recoverspeed = 10115209;
		public const int Other_Toplevel = 10115210;
		/// <summary>
		/// The six Other_Online_Reward_ entries take 10115211 to 10115216. They are separate from
		/// the four Other_GRReward_ entries at 10115179 to 10115182.
		/// </summary>
		public const int Other_Online_Reward_NowStage = 10115211;
		public const int Other_Online_Reward_GrowVal = 10115212;
		public const int Other_Online_Reward_NextStage = 10115213;
		public const int Other_Online_Reward_NowReward = 10115214;
		public const int Other_Online_Reward_SecondDes = 10115215;
		public const int Other_Online_Reward_RewardIntroduce = 10115216;
		public const int Other_FIRST_BLOOD = 10115217;
		public const int Other_END_KILL = 10115218;
		public const int Other_Exchange_Use_Battle_ShiQi = 10115219;
		/// <summary>
		/// Other_EndKill_Info_1 to _8 take 10115220 to 10115227, so _n = 10115219 + n for n from 1
		/// to 8.
		/// </summary>
		public const int Other_EndKill_Info_1 = 10115220;
		public const int Other_EndKill_Info_2 = 10115221;
		public const int Other_EndKill_Info_3 = 10115222;
		public const int Other_EndKill_Info_4 = 10115223;
		public const int Other_EndKill_Info_5 = 10115224;
		public const int Other_EndKill_Info_6 = 10115225;
		public const int Other_EndKill_Info_7 = 10115226;
		public const int Other_EndKill_Info_8 = 10115227;
		public const int JingZuan_Icon_Name = 10115228;
		public const int Other_Skill_beidong = 10115229;
		/// <summary>
		/// The TianMu_ entries take 10115230 to 10115240. In each Friendly/Enemy pair the Enemy
		/// value is the Friendly value plus one, e.g. TianMu_FriendlyHome 10115238 and
		/// TianMu_EnemyHome 10115239; TianMu_Crystal (10115233) has no partner.
		/// </summary>
		public const int TianMu_BossInfo = 10115230;
		public const int TianMu_FriendlyNPC = 10115231;
		public const int TianMu_EnemyNPC = 10115232;
		public const int TianMu_Crystal = 10115233;
		public const int TianMu_FriendlyCrystal = 10115234;
		public const int TianMu_EnemyCrystal = 10115235;
		public const int TianMu_FriendlyPayPoint = 10115236;
		public const int TianMu_EnemyPayPoint = 10115237;
		public const int TianMu_FriendlyHome = 10115238;
		public const int TianMu_EnemyHome = 10115239;
		public const int TianMu_JiandingInfo = 10115240;
		/// <summary>
		/// Other_SkillType_1 (10115241) and Other_SkillType_0 (10115244) are not adjacent and are
		/// declared in reverse order, so a skill type cannot be computed as Other_SkillType_0 +
		/// type.
		/// </summary>
		public const int Other_SkillType_1 = 10115241;
		public const int Other_SkillDes = 10115242;
		public const int Other_SkillMaxLevel = 10115243;
		public const int Other_SkillType_0 = 10115244;
		public const int Other_TianMuApplyShiQi100 = 10115245;
		public const int PingTai_Baozi = 10115246;
		/// <summary>
		/// TIANMU_MY_LINK_KILL_3 to _5 take 10115247 to 10115249, but _2 sits at 10115260, and _3 -
		/// 1 is PingTai_Baozi (10115246). TIANMU_MY_KILL_1 to _10 (10115250 to 10115259) do follow
		/// _n = 10115249 + n.
		/// </summary>
		public const int TIANMU_MY_LINK_KILL_3 = 10115247;
		public const int TIANMU_MY_LINK_KILL_4 = 10115248;
		public const int TIANMU_MY_LINK_KILL_5 = 10115249;
		public const int TIANMU_MY_KILL_1 = 10115250;
		public const int TIANMU_MY_KILL_2 = 10115251;
		public const int TIANMU_MY_KILL_3 = 10115252;
		public const int TIANMU_MY_KILL_4 = 10115253;
		public const int TIANMU_MY_KILL_5 = 10115254;
		public const int TIANMU_MY_KILL_6 = 10115255;
		public const int TIANMU_MY_KILL_7 = 10115256;
		public const int TIANMU_MY_KILL_8 = 10115257;
		public const int TIANMU_MY_KILL_9 = 10115258;
		public const int TIANMU_MY_KILL_10 = 10115259;
		public const int TIANMU_MY_LINK_KILL_2 = 10115260;
		public const int ONLINE_ACT_TIME = 10115261;
		public const int ONLINE_ACT_TIME_TITLE = 10115262;
		public const int Other_ZuoqiSkill_MaxLevel_Des = 10115263;
		/// <summary>
		/// The two PingTai_ pairs are LanZuan at 10115264/10115265 and HuangZuan at
		/// 10115266/10115267. In each pair the UnOpen value is the Open value plus one.
		/// </summary>
		public const int PingTai_LanZuan_Open = 10115264;
		public const int PingTai_LanZuan_UnOpen = 10115265;
		public const int PingTai_HuangZuan_Open = 10115266;
		public const int PingTai_HuangZuan_UnOpen = 10115267;
		public const int Other_Qizhan_Skill_Equip = 10115268;
		public const int Other_Qizhan_Skill_Not_Equip = 10115269;
		public const int Other_Qizhan_Skill_MountLevel_Forbid = 10115270;
		public const int Other_ZuoQi_QiHun = 10115271;
		public const int Other_LianDan_Back = 10115272;
		public const int Other_ChengHao_Time_Forever = 10115273;
		public const int Other_ChengHao_Time_NotHave = 10115274;
		public const int Other_Activity_Close = 10115275;
		public const int Other_Baozang_Buy = 10115276;
		public const int Other_Baozang_Get = 10115277;
		public const int Other_Get = 10115278;
		public const int Other_HaveGot = 10115279;
		public const int Other_Team_Invite = 10115280;
		public const int Other_Team_Join = 10115281;
		public const int Other_YuanBao = 10115282;
		public const int Other_Apply_Invite = 10115283;
		public const int Other_Apply_Join = 10115284;
		public const int Other_TeamInvute_Label = 10115285;
		public const int Other_Selected_Eff = 10115286;
		/// <summary>
		/// This is the last value of the gap-free part of the Other band. No constant here uses
		/// 10115288 to 10115300.
		/// </summary>
		public const int Other_Skill_Level = 10115287;
		/// <summary>
		/// The three Other_USEGOOD_ entries UP, DOWN and REPL take 10115301 to 10115303, the
		/// highest values in the Other band.
		/// </summary>
		public const int Other_USEGOOD_UP = 10115301;
		public const int Other_USEGOOD_DOWN = 10115302;
		public const int Other_USEGOOD_REPL = 10115303;
		/// <summary>
		/// This bound holds 20000000, the same value as Guide_Base_ID, so the Other band ends
		/// exactly where the Guide band begins.
		/// </summary>
		private const int Other_End_ID = 20000000;
		/// <summary>
		/// The Guide band spans 20000000 to 20005000, far above every other band. Its two entries,
		/// 20000001 and 20000002, are the largest public values in the class.
		/// </summary>
		private const int Guide_Base_ID = 20000000;
		public const int Guide_Copy_Entry = 20000001;
		public const int Guide_Copy_KillBoss = 20000002;
		/// <summary>
		/// Upper bound of the Guide band and the highest value declared in the class.
		/// </summary>
		private const int Guide_End_ID = 20005000;
	}
}
