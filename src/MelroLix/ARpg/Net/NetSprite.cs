/*
 * Applies sprite appearance and stall-state changes sent by the server. Recevie14007 reads a form
 * or outfit change into Command_SpriteChangeSheep and runs its DataProcessing at once rather than
 * registering it. Recevie15100 seats a pawn according to its stall state. DataProcessing first
 * sends mount state 2 and clears riding when the local player takes a non-zero form. It then
 * either changes the sprite's form (type 0) or applies transformation height, outfit and wing
 * overrides from the two id lists (other types).
 */
using System;
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;
using MelroLix.ARpg.Game;
namespace MelroLix.ARpg.Net
{
	public class NetSpriteStateBack:TNetBack
	{
		public override int[] RegistMsg()
		{
			int[] arr = new int[]{
				14007,15100};
			return arr;	
		}

		public void Recevie14007()
		{
			Command_SpriteChangeSheep getCmd = new Command_SpriteChangeSheep();
			getCmd.type = this.ReadByte();
			getCmd.spriteId = (int)this.ReadInt();
			getCmd.magicAvatarId = (int)this.ReadInt();
			getCmd.avatarSize = ReadByte ();

			getCmd.avatarEqwuip = ReadString ();
			getCmd.chiBangID =ReadString ();
			// This method does not set the command's cmd or pass it to RegisterCommand, so its
			// effects come only from DataProcessing.
			getCmd.DataProcessing ();//这是提前进行了数据处理
		}

		public void Recevie15100()
		{
			int pawnId = (int)ReadInt();
			sbyte stallState = ReadSbyte();
			// The as-cast gives null for a missing actor or one that is not a Pawn, and in that
			// case the stall state is ignored.
			Pawn pawn = ActorsManager.Instance.GetActorById(pawnId) as Pawn;
			
			if(pawn!=null)
			{
				pawn.SitDown(stallState);
			}
		}
	}
	
	public class Command_SpriteChangeSheep:CommandSys
	{
		public int spriteId,magicAvatarId,avatarSize;
		public string avatarEqwuip;
		public string chiBangID;

		public byte type;
		public override void DataProcessing ()
		{
			base.DataProcessing ();
			// 如果玩家自己的模型是变身模型，那么切换武器的时候要调整坐骑的状态 
			if(PlayerGameInfo.GetInst().Data!=null&&PlayerGameInfo.GetInst().Data.IndexID==spriteId )
			{
				// This runs only for the local player's own sprite. A non-zero magicAvatarId sends
				// mount state 2 and clears HeroRidingState before any form change below.
				if( magicAvatarId!=0)
				{
					MountWindowManager.GetInstance().SendMountState(2);
					HumanPawn mainRole = ActorsManager.Instance.SelfPawn as HumanPawn;
					if(mainRole!=null)
					{
						mainRole.HeroRidingState = false;
					}
				}

			}

			if(type==0)
			{
				// The direct cast throws if the actor exists but is not a Pawn, while a missing
				// actor gives null and is skipped. ChangeForm runs only when the form differs,
				// with -1 passed as the height.
				Pawn pawn1st=(Pawn)ActorsManager.Instance.GetActorById(spriteId);
				if(pawn1st!=null&&pawn1st.Data!=null&&pawn1st.AvatarAndEffectShow&&pawn1st.Data.MagicAvatarId!=magicAvatarId)
				{
					pawn1st.ChangeForm(magicAvatarId,-1);
				}
			}
			else
			{
				
				Pawn equitPawn=(Pawn)ActorsManager.Instance.GetActorById(spriteId);
				if(equitPawn!=null&&equitPawn.Data!=null&& equitPawn.AvatarAndEffectShow)
				{
					Table_ModelInfo modelInfo=equitPawn.Data.bodyModelMeta;
					if(modelInfo.mID>7)// 模型数据大于7  就是变身模型
					{
						// The size byte scales the height in steps of 0.1: avatarSize 5 gives 1 +
						// 5 * 0.1 = 1.5, and 0 gives 1.
						float hight= 1+avatarSize*0.1f;
						
						equitPawn.ChangeForm(magicAvatarId,hight);
					}
					else
					{
						// 清理干净上次的数据
						if(avatarEqwuip==string.Empty&&
                           chiBangID==string.Empty)
						{
							// When both lists are empty, all four outfit overrides are cleared
							// before the base avatar is reapplied.
							equitPawn.Data.OutfitAvatarId_M=0;
							equitPawn.Data.HeadWearId_M=0;
							equitPawn.Data.DressId_M=0;
							equitPawn.Data.PantsId_M=0;
							equitPawn.ChangeAvatarAndWeapon(equitPawn.Data.HeadWearId,equitPawn.Data.DressId,equitPawn.Data.PantsId,equitPawn.Data.OutfitAvatarId, false, false);
							//判断是否已经产生了漠翅膀 
							equitPawn.Data.DouYiMustID=0;
							// DouYiMustID was just set to 0, so wingID comes from DouYiWingIDYX,
							// falling back to DouYiWingID when that is 0. A wing is applied only
							// when the result is non-zero.
							int wingID = equitPawn.Data.DouYiMustID!= 0 ? equitPawn.Data.DouYiMustID : equitPawn.Data.DouYiWingIDYX;
							if (wingID== 0)
							{
								int _wingID=equitPawn.Data.DouYiWingID;
								wingID = _wingID;
							}
							if (wingID != 0 && equitPawn.AvatarAndEffectShow &&  equitPawn.PawnModule != null)
							{
								equitPawn.PawnModule.ChangeWing(wingID);
							}
						}
						else
						{
							// Each comma-separated entry must be an integer item id; empty entries
							// (an empty avatarEqwuip when only chiBangID is set) are skipped, and
							// int.Parse throws on a non-numeric one. Ids not found in the table
							// are skipped. Positions 1 to 4 set the outfit, headwear, dress and
							// pants overrides, and other positions are ignored.
							string[] avatarArray=avatarEqwuip.Split(new char[]{','},StringSplitOptions.RemoveEmptyEntries);
							for(int i=0;i<avatarArray.Length;i++)
							{
								Table_ItemContent item= TableManager.GetItemContent(int.Parse(avatarArray[i]));
								if(item!=null)
								{
									if(item.position==1)
									{
										equitPawn.Data.OutfitAvatarId_M=item.avatar_id;
										
									}
									if(item.position==2)
									{
										equitPawn.Data.HeadWearId_M=item.avatar_id;
									}
									if(item.position==3)
									{
										equitPawn.Data.DressId_M=item.avatar_id;
									}
									if(item.position==4)
									{
										equitPawn.Data.PantsId_M=item.avatar_id;
									}
								}
							}
							// The four overrides are set before this call, which is given the base
							// ids. Overrides from an earlier change are not cleared in this
							// branch, so positions missing from the list keep their earlier value.
							equitPawn.ChangeAvatarAndWeapon(equitPawn.Data.HeadWearId,equitPawn.Data.DressId,equitPawn.Data.PantsId,equitPawn.Data.OutfitAvatarId, false, false);
							
							// In this branch chiBangID holds an integer, or is empty when only
							// avatarEqwuip is set, which sets DouYiMustID to 0.
							equitPawn.Data.DouYiMustID=string.IsNullOrEmpty(chiBangID)?0:int.Parse(chiBangID);
							if (equitPawn.AvatarAndEffectShow &&  equitPawn.PawnModule != null)
							{
								equitPawn.PawnModule.ChangeWing(equitPawn.Data.DouYiMustID);
							}
						}
					}
				}
			}
		}
		
	}

	}
