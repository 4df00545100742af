/*
 * Holds the ranking reply types and decodes three kinds of server reply into command objects: a
 * settings record of byte flags, a skill id string and a radius (15109), fifteen single-byte
 * settings (20042), and the Command_RedPacketInfo record (25106). Each TNetBack subclass lists its
 * message ids in RegistMsg and has one Recevie method per id, named after it. That method builds a
 * command, stamps its cmd with the same id, reads each field in turn and passes the result to
 * RegisterCommand. The Read calls take no offsets, so the order of reads in every Recevie method
 * must match the message layout.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Net;
namespace MelroLix.ARpg.Net
{
		/// <summary>
		/// Ranking reply state: the page position, the player's own rank and a searched player's
		/// rank, the score totals, and one RankingContent per listed entry. The list starts empty,
		/// so entries can be added without a null check.
		/// </summary>
		public class RankingCommandBack : CommandSys
		{
				public byte rankingType;
				public int fuBenId;
				public short myRank;
				public short searchPlayerRank;
				public short currentPageNum;
				public short totalPageCount;
				public int totalScore;
				public int dailyCurScore;
				public int dailyScore;
				public List<RankingContent> rankingContentList = new List<RankingContent>();
		}

		public class RankingContent
		{
				public int id;
				public int roleId;
				public string name;
				public int value;
				public int designation;
				public byte occupation;
		}
}
public class NetSetWindowBack : MelroLix.ARpg.Net.TNetBack
{
	public override int[] RegistMsg()
	{
		// Each id here is paired with the Recevie method of the same number below.
		int[] result = new int[]
		{
			15109,
			20042
		};
		return result;
	}
	public void Recevie15109()
	{
		Command_GuajiData_Back command_GuajiData_Back = new Command_GuajiData_Back();
		command_GuajiData_Back.cmd = 15109;
		command_GuajiData_Back.autoHp = this.ReadByte();
		command_GuajiData_Back.autoMp = this.ReadByte();
		command_GuajiData_Back.hpStrategy = this.ReadByte();
		command_GuajiData_Back.mpStrategy = this.ReadByte();
		command_GuajiData_Back.hpRate = this.ReadByte();
		command_GuajiData_Back.mpRate = this.ReadByte();
		// skillIds is the only string in the 15109 layout. It sits between the six HP and MP bytes
		// and the remaining byte flags, and the message ends with hangUpRadius read as an int.
		command_GuajiData_Back.skillIds = this.ReadString();
		command_GuajiData_Back.autoPickUp = this.ReadByte();
		command_GuajiData_Back.pickUpStrategy = this.ReadByte();
		command_GuajiData_Back.autoRelive = this.ReadByte();
		command_GuajiData_Back.autoAcceptTeam = this.ReadByte();
		command_GuajiData_Back.autoCallPet = this.ReadByte();
		command_GuajiData_Back.autoSendQuest = this.ReadByte();
		command_GuajiData_Back.hangUpRadius = this.ReadInt();
		base.RegisterCommand(command_GuajiData_Back);
	}
	public void Recevie20042()
	{
		Command_EffectData_Back command_EffectData_Back = new Command_EffectData_Back();
		command_EffectData_Back.cmd = 20042;
		// The 20042 body is fifteen single bytes, read in exactly this order.
		command_EffectData_Back.body = this.ReadByte();
		command_EffectData_Back.name = this.ReadByte();
		command_EffectData_Back.quake = this.ReadByte();
		command_EffectData_Back.teammate = this.ReadByte();
		command_EffectData_Back.music = this.ReadByte();
		command_EffectData_Back.musicEffect = this.ReadByte();
		command_EffectData_Back.chat = this.ReadByte();
		command_EffectData_Back.strangerChat = this.ReadByte();
		command_EffectData_Back.friend = this.ReadByte();
		command_EffectData_Back.business = this.ReadByte();
		command_EffectData_Back.gang = this.ReadByte();
		command_EffectData_Back.team = this.ReadByte();
		command_EffectData_Back.worldSpeech = this.ReadByte();
		command_EffectData_Back.jiaZuSpeech = this.ReadByte();
		command_EffectData_Back.teamSpeech = this.ReadByte();
		base.RegisterCommand(command_EffectData_Back);
	}
}
public class Command_GuajiData_Back : MelroLix.ARpg.Net.CommandSys
{
	public byte autoHp;
	public byte autoMp;
	public byte hpStrategy;
	public byte mpStrategy;
	public byte hpRate;
	public byte mpRate;
	public string skillIds;
	public byte autoPickUp;
	public byte pickUpStrategy;
	public byte autoRelive;
	public byte autoAcceptTeam;
	public byte autoCallPet;
	public byte autoSendQuest;
	public int hangUpRadius;
}
public class Command_EffectData_Back : MelroLix.ARpg.Net.CommandSys
{
	public byte body;
	public byte name;
	public byte quake;
	public byte teammate;
	public byte music;
	public byte musicEffect;
	public byte chat;
	public byte strangerChat;
	public byte friend;
	public byte business;
	public byte gang;
	public byte team;
	public byte worldSpeech;
	public byte jiaZuSpeech;
	public byte teamSpeech;
}
namespace MelroLix.ARpg.Net
{
		public class NetRedPacketBack : TNetBack
		{
				public NetRedPacketBack ()
				{
				}
				public override int[] RegistMsg ()
				{
						// A single id, handled by Recevie25106.
						int[] arr = new int[]{25106};
						return arr;
				}
			
				public void Recevie25106 ()
				{
						Command_RedPacketInfo backCmd = new Command_RedPacketInfo ();
						backCmd.cmd = 25106;
						backCmd.id = this.ReadString ();
						backCmd.description = this.ReadString ();
						// The flag comes after the two strings and is read with ReadBool, unlike
						// the byte flags of the messages above.
						backCmd.isBreakCurrentRedPacket = ReadBool ();
						this.RegisterCommand (backCmd);
				}
		}
		
		/// <summary>
		/// Declared without an access modifier, so it is internal to the assembly, unlike the
		/// public command types around it.
		/// </summary>
		class Command_RedPacketInfo : CommandSys
		{
				public string id;
				public string description;
				public bool isBreakCurrentRedPacket;	
		}
}
