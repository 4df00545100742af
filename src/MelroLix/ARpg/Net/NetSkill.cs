/*
 * Decodes the skill-related server replies: skill use acknowledgement (17007), skill activation
 * and slot changes (17004), and the full skill list with its two slot templates (17002). It also
 * decodes per-target skill hit results (17001), cooldowns for skills and items (16013) and skill
 * level-up conditions (69028). Each Recevie method reads its fields in order into a command object
 * and registers it; 17004 also updates the skill window, the new-skill guide list and system
 * messages as it reads. Variable-length parts arrive as an int count followed by that many
 * entries, so the count must be read before the loop.
 */
using System;
using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
		public class NetSkillBack : TNetBack
		{
				public override int[] RegistMsg ()
				{
						int[] arr = new int[]{17007,17002,17001,17004,16013,69028};
						return arr;
				}
		
			
				public void Recevie17007 ()
				{
						Command_SkillUseBack backCmd = new Command_SkillUseBack ();
						backCmd.cmd = 17007;		
						// The first byte selects the layout. 1 means success; any other value is a
						// failure that carries an extra result int before the same skill, sprite,
						// target and position fields.
						byte succes = ReadByte ();
						if (succes == 1) {
								backCmd.bIsOK = true;
								backCmd.SkillID = ReadInt ();
								backCmd.spriteType = ReadByte ();
								backCmd.spriteID = ReadInt ();
								backCmd.destID = ReadInt ();
								backCmd.posx = ReadShort ();
								backCmd.posz = ReadShort ();

						} else {
								backCmd.bIsOK = false;
								backCmd.result = ReadInt ();
								backCmd.SkillID = ReadInt ();
								backCmd.spriteType = ReadByte ();
								backCmd.spriteID = ReadInt ();
								backCmd.destID = ReadInt ();
								backCmd.posx = ReadShort ();
								backCmd.posz = ReadShort ();
						}
						
						RegisterCommand (backCmd);
				}
		
				public void Recevie17004 ()
				{
						Command_ActivateSkillBack c = new Command_ActivateSkillBack ();
						c.cmd = 17004;	
						c.ActType = ReadByte ();
						
						// ActType 0, 1 and 2 share one layout and all map to operationType 1,
						// while types 3 and 4 read shorter layouts. Any other value reads nothing
						// more and leaves operationType at 0.
						if (c.ActType == (byte)0 || c.ActType == (byte)1 || c.ActType == (byte)2) { //激活技能
								c.operationType = 1;
								c.skillId = ReadInt ();
								c.Type = ReadByte ();
								c.skillLevel = ReadInt ();
								c.Panel = ReadSbyte ();
								c.position = ReadSbyte ();
								
								// A panel or position of -1 means no slot, so activateFlag stays
								// false (for example panel 0, position -1). The guide entry and
								// the SetSkillIcon call below still run in that case.
								if (c.Panel != -1 && c.position != -1)
										c.activateFlag = true;
								
								//创建技能新激活的技能引导数据
								NewSkillYinDaoVo newSkill = new NewSkillYinDaoVo ();
								newSkill.id = c.skillId;
								NewEquipWindowManager.GetInstance ().AddNEewSkill (newSkill);
								
				
								SkillWindowManager.GetInstance ().SetSkillIcon (c.position, c.Panel, c.skillId);
						} else if (c.ActType == (byte)3) {//设置技能
								c.operationType = 3;
								c.Succ = ReadByte ();
								c.skillId = ReadInt ();
								c.Panel = ReadSbyte ();
								c.position = ReadSbyte ();
								// Succ 0 reports failure and leaves the icons unchanged; any
								// non-zero value places the icon and reports success.
								if (c.Succ == (byte)0) {
										//设置失败
										SystemMessageManager.GetInst ().Msg (StringUtil.GetText ("技能设置失败！"), false, false);
								} else {
										SkillWindowManager.GetInstance ().SetSkillIcon (c.position, c.Panel, c.skillId);
										SystemMessageManager.GetInst ().Msg (StringUtil.GetText ("技能设置成功！"), false, false);
								}

						} else if (c.ActType == (byte)4) {
								// A panel switch carries only the result byte and the panel index.
								c.operationType = 4;
								c.Succ = ReadByte ();
								c.Panel = ReadSbyte ();


						} 
						
						RegisterCommand (c);
				}
		
				public void Recevie17002 ()
				{
						Command_SkillListInit list = new Command_SkillListInit ();
						list.cmd = 17002;
						int len = ReadInt ();
						for (int i=0; i<len; i++) {
								SkillGui_ID sk = new SkillGui_ID ();
								sk.id = ReadInt ();
								sk.Type = ReadByte ();
								sk.skillLevel = ReadInt ();
								sk.passiveSkillIdx = ReadSbyte ();
								// passiveSkillIdx marks the two fixed skills: 0 is the normal
								// attack and 100 the big skill. Both are activated regardless of
								// the templates read next.
								if (sk.passiveSkillIdx == 0) {
										list.NormalAttackID = sk.id;
										sk.activated = true;
								} else if (sk.passiveSkillIdx == 100) {
										list.BigSkillID = sk.id;
										sk.activated = true;
								}
								

								list.skillList.Add (sk);
						}
			
						// Each template is exactly four ints with no count prefix, and both are
						// read before the active template index.
						for (int l = 0; l < 4; l++) {
								list.SkillTemplate1.Add (ReadInt ());
						}
						for (int m = 0; m < 4; m++) {
								list.SkillTemplate2.Add (ReadInt ());

						}
						list.curActTemplate = ReadSbyte ();
						//激活所有技能
						for (int n = 0; n < list.skillList.Count; n++) {
								// Template 1 is used when curActTemplate is 0, and template 2 for
								// any other value. A skill is activated when its id appears in
								// that template; for example, curActTemplate 1 with SkillTemplate2
								// = [101, 0, 0, 0] activates skill 101. Activation is only ever
								// set to true here, so the normal and big attacks stay activated.
								if (list.curActTemplate == 0) {
										for (int t = 0; t < 4; t++) {
												if (list.SkillTemplate1 [t] == list.skillList [n].id) {
														list.skillList [n].activated = true;
														break;
												}
										}
								} else {
										for (int o = 0; o < 4; o++) {
												if (list.SkillTemplate2 [o] == list.skillList [n].id) {
														list.skillList [n].activated = true;
														break;
												}
										}
								}
						}
						RegisterCommand (list);
				}
			
				public void Recevie17001 ()
				{
						Command_UseSkillResult getCmd = new Command_UseSkillResult ();
						getCmd.cmd = 17001;
						
						getCmd.srcid = this.ReadInt ();
						getCmd.skillID = this.ReadInt ();
						getCmd.sequenceId = this.ReadInt ();
						getCmd.batchSize = this.ReadInt ();
						int len = this.ReadInt ();
						for (int j = 0; j < len; j++) {
								_SpriteSkillResult attr = new _SpriteSkillResult ();
								// The three flags are read as bytes into int fields. hurtType, the
								// knockback fields and isFire are not read from this message and
								// keep their defaults.
								attr.isImmune = ReadByte ();
								attr.isHit = ReadByte ();
								attr.isCrit = ReadByte ();
								attr.hurtval = this.ReadFloat ();
								attr.isJumpDodge = this.ReadByte ();
				 
								attr.type = this.ReadByte ();
								attr.id = (int)this.ReadInt ();
								// Each target carries its own count of changed attributes, each a
								// key followed by a value whose type depends on the key.
								int plen = this.ReadInt ();
								for (int i = 0; i < plen; i++) {
										_Sprite_Attribute newatt;
										newatt = new _Sprite_Attribute ();
										newatt.key = ReadInt ();
										// Experience (key 36) is a long, as in 14000; SkillNetLogic reads it from Experience.
										if (newatt.key == 36)
												newatt.Experience = this.ReadLong ();
										else
												newatt._value = this.ReadFloat ();
										attr._list.Add (newatt);
								}
								getCmd.spriteAttlist.Add (attr);
						}
						
						RegisterCommand (getCmd);
						
				}
		 
				public void Recevie16013 ()
				{
						Command_SkillItemCDBack backCmd = new Command_SkillItemCDBack ();
						backCmd.cmd = 16013;
						backCmd.cdType = this.ReadByte ();
						backCmd.cdId = this.ReadInt ();
						backCmd.cdDurationTime = this.ReadInt ();
						backCmd.cdGroupId = this.ReadInt ();
						backCmd.cdGroupDurationTime = this.ReadInt ();
						backCmd.isReceiveCdTime = this.ReadBool ();
						// The two total times are present only when this flag is true; otherwise
						// they keep their default of 0.
						if (backCmd.isReceiveCdTime) {
								backCmd.cdTotalTime = ReadInt ();
								backCmd.cdGroupTotalTime = ReadInt ();
						}
						RegisterCommand (backCmd);
				}

				public void Recevie69028 ()
				{
						Command_SkillUpResult back = new Command_SkillUpResult ();
						back.cmd = 69028;
						int len = this.ReadInt ();
						for (int i=0; i<len; i++) {
								// Each entry is a skill id, an isFull byte and a result text,
								// repeated as many times as the leading count.
								SkillLevelUpCondition skLevelUpCon = new SkillLevelUpCondition ();
								skLevelUpCon.SkillID = this.ReadInt ();
								skLevelUpCon.isFull = this.ReadByte ();
								skLevelUpCon.skillUpResult = this.ReadString ();
								back.con.Add (skLevelUpCon);
						}
						RegisterCommand (back);
				}
		
				
		}
		
		public class _SpriteSkillResult
		{
				public int isHit, isCrit, isImmune, hurtType;
				public float hurtval;
				public byte isAttackBack;
				public short  pointionX, pointionY;
				public byte height;
				public short  backtime;
				public byte isJumpDodge, isFire, type;
				public int id;
				public List<_Sprite_Attribute> _list = new List<_Sprite_Attribute> ();
		}

		/// <summary>
		/// Filled by Recevie17007; result is set only on the failure path, and errorinfo is not
		/// read from the message.
		/// </summary>
		public class Command_SkillUseBack:CommandSys
		{
				public bool bIsOK;
				public int spriteID, SkillID, spriteType, destID, posx, posz;
				public int result;
				public string errorinfo;
		}
	
		public class Command_ActivateSkillBack : CommandSys
		{
				/// <summary>
				/// operationType as Recevie17004 sets it: 1 activate, 3 set a slot, 4 switch panel.
				/// </summary>
				public enum Opeartion { EmptyOpeartion = 0, LearnSkill = 1, LevelUpSkill = 2, UpdateSkillPanl = 3, ChangeSkillPanel = 4 }
				public int skillId;
				public int skillLevel;
				public bool activateFlag = false;
				public byte operationType;
				public sbyte position;

				public byte ActType{ get; set; }
				
				public byte Type { get; set; }
				
				public sbyte Panel{ get; set; }

				public  byte Succ{ get; set; }
		}
	
		public class Command_SkillListInit : CommandSys
		{
				public int NormalAttackID;
				public int BigSkillID;

				public sbyte curActTemplate;
			
				//从这里读出数据之后就知道需要激活的技能了
				public List<SkillGui_ID> skillList = new List<SkillGui_ID> ();
				public List<int> SkillTemplate1 = new List<int> ();
				public List<int> SkillTemplate2 = new List<int> ();

				/// <summary>
				/// Returns true as soon as any slot in the second template holds an id above 0. An
				/// empty list, or one whose slots are all 0 or below, gives false.
				/// </summary>
				public bool Panel2IsSetSkill ()
				{
						for (int i=0; i<SkillTemplate2.Count; i++) {
								if (SkillTemplate2 [i] > 0) {
										return true;
								}
						}
						return false;
				}
		}
	
		public class Command_UseSkillResult : CommandSys
		{
				public int srcid;
				public int skillID;
				public int sequenceId;
				public int batchSize;
				public List<_SpriteSkillResult> spriteAttlist = new List<_SpriteSkillResult> ();
		}
		
		public class Command_SkillItemCDBack : CommandSys
		{
				public static class CdType { public const byte Skill = 0; public const byte Drug = 1; }
				/**
				 * 类型 0表示技能 1表示药品
				 */
				public byte cdType;
				public int cdId;
				/**
				 * 技能和药品本身的cd时间
				 */
				public int cdDurationTime;
				public int cdGroupId;
				/**
				 * 技能和药品的分组cd时间
				 */
				public int cdGroupDurationTime;
				/**是否接收cd时间**/
				public bool isReceiveCdTime = false;
				/**技能或药品cd时间**/
				public int cdTotalTime = 0;
				public int cdGroupTotalTime = 0;

		}

		public class Command_SkillUpResult : CommandSys
		{
				public List<SkillLevelUpCondition> con = new List<SkillLevelUpCondition> ();
		}
}
