/*
 * Decodes four scene-related server replies: scene transfer (11007), revive prompt (14010), line
 * change (10110) and a second-confirmation request (11016). Each Recevie method builds the command
 * type declared below, sets its cmd to the message id and registers it. Before reading, 11007
 * closes several windows, and 10110 also updates the current line on ServerLineManager. Each
 * command type carries its id as a CommandID constant.
 */
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using UnityEngine;

namespace MelroLix.ARpg.Net
{
		public class NetSceneBack : TNetBack
		{
				public override int[] RegistMsg ()
				{
						int[] arr = new int[]{
								11007,
								14010,
								10110,
								11016
						};
						return arr;
				}
			
				public void Recevie11007 ()
				{
						// These windows are closed before the new position is read. The settlement
						// window is closed only when IsOpen reports it open.
						DiKuangWindowManager.GetInstance ().Close ();
						ActivityWindowManager.GetInstance ().Close ();
						GeRenTiaoZhanWindowManager.GetInstance ().Close ();
						if (FuBenJieSuanWindowManager.GetInstance ().IsOpen) {
								FuBenJieSuanWindowManager.GetInstance ().Close ();
						}
						
						Command_ServerTransSceneBack backCmd = new Command_ServerTransSceneBack ();
						backCmd.cmd = 11007;
						backCmd.type = this.ReadByte ();
						// After the type byte, the layout is the id as an int, then x, y and map
						// id as shorts.
						backCmd.id = (int)this.ReadInt ();
						backCmd.posx = this.ReadShort ();
						backCmd.posy = this.ReadShort ();
						backCmd.mapid = this.ReadShort ();
						this.RegisterCommand (backCmd);
				}

				public void Recevie14010 ()
				{
						Command_InitRevive backCmd = new Command_InitRevive ();
						backCmd.cmd = 14010;
						backCmd.killerName = this.ReadString ();
						backCmd.modelId = (int)this.ReadInt ();
						backCmd.needNum = (int)this.ReadInt ();
						// ReviveType is signed and read with ReadSbyte, between the two int fields
						// needNum and ReviveTime.
						backCmd.ReviveType = this.ReadSbyte ();
						backCmd.ReviveTime = (int)this.ReadInt ();
						this.RegisterCommand (backCmd);
				}

				public void Recevie10110 ()
				{
						Command_ChangeLineBack backCmd = new Command_ChangeLineBack ();
						backCmd.cmd = 10110;
						this.RegisterCommand (backCmd);
						backCmd.success = this.ReadByte ();
						backCmd.targetLineId = this.ReadByte ();
						// Only a success value of exactly 1 moves ServerLineManager to the target
						// line. Any other value leaves the current line as it was; for example,
						// success 0 with target 3 changes nothing.
						if (backCmd.success == 1) {
								ServerLineManager.GetInstance ().serverLine = backCmd.targetLineId;
						}
				}

				public void Recevie11016 ()
				{
						Command_SecondConfirm backCmd = new Command_SecondConfirm ();
						backCmd.cmd = 11016;
						this.RegisterCommand (backCmd);
						backCmd.checkType = this.ReadByte ();
						backCmd.msgInfo = (int)this.ReadInt ();
				}
		}
		
		public class Command_ServerTransSceneBack : CommandSys
		{
				public const int CommandID = 11007;
				public byte type;
				public int id = 0;
				public short posx;
				public short posy;
				public short mapid;

		}
	
		public class Command_InitRevive : CommandSys
		{
				public const int CommandID = 14010;
				public string killerName;
				public int modelId;
				public int needNum = 0;
				public sbyte ReviveType = 0;
				public int ReviveTime = 0;
		}
	
		public class Command_ChangeLineBack : CommandSys
		{
				public const int CommandID = 10110;
				public byte success;
				public byte targetLineId;
		}
	
		public class Command_SecondConfirm : CommandSys
		{
				public const int CommandID = 11016;
				public const byte FieldFightSecondConfirm = 1;	//切线
				public const byte SceneSecondConfirm = 2;		//场景
				public byte checkType;
				public int msgInfo;
		}
}
