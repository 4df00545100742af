/*
 * Player pawn that derives its model and body avatar ids from occupation and layers outfit,
 * weapon, mount, fire and wing visuals on top of the base Pawn. Create and CreatePhotoWithNoWing
 * both derive the ids and call base.Create, and the second one also dresses the model at once.
 * ChangeAvater re-applies the visuals. OnLoadResourceSucceedEvent runs after a resource loads: it
 * picks an animation for the current state, then rebuilds buff effects and the avatar.
 */
using MelroLix.ARpg.GameInfo;
using UnityEngine;
using MelroLix.ARpg.GameInfo.Table;
namespace MelroLix.ARpg.Game
{
    public class PlayerPawn : Pawn
    {

        public PlayerPawn() : base()
        {
        }

        public override void VTick(float deltaTime)
        {
            base.VTick(deltaTime);
        }


        public override void Create(int layer = 26)
        {
            // Occupation 1 maps to ModelID 0 and NormalBodyAvatarID 0; base.Create always gets 26,
            // whatever layer is passed.
            Data.ModelID = Data.Occupation - 1;
            Data.NormalBodyAvatarID = Data.Occupation - 1;
            base.Create(26);
           
        }

        public void CreatePhotoWithNoWing (SpiritInfo iInfo, int layer = 26)
        {
            // Replaces the pawn's data with iInfo before deriving the ids from its occupation.
            Data = iInfo;

            Data.ModelID = Data.Occupation - 1;
            Data.NormalBodyAvatarID = Data.Occupation - 1;
            base.Create(26);

            // ModelIDs 4 to 7 (occupations 5 to 8) return right after creation, with no dressing.
            if (Data.ModelID > 3 && Data.ModelID < 8)
            {
                return;
            }

            if (CanChangeAvatar())
            {
                if (!Data.isSheep)
                {
                    InitChangeExplicit(Data.IsPhoto);
                    InitWeapon();
                    ChangeAvatarAndWeapon(Data.HeadWearId, Data.DressId, Data.PantsId, Data.OutfitAvatarId, true, false);

                    if (Data.AircraftAvatarId > 0)
                    { PawnModule.SetMountState(Data.AircraftAvatarId); }
                    PawnModule.ChangeFire(Data.FirelLevel);
                    // Wing choice: DouYiMustID if it is nonzero, otherwise DouYiWingIDYX; if that
                    // is at most 0 and DouYiWingID is nonzero, DouYiWingID is used. Example: Must
                    // 0, YX 0, Wing 12 gives 12.
                    int wingId = (Data.DouYiMustID != 0) ? Data.DouYiMustID : Data.DouYiWingIDYX;
                    if (wingId <= 0 && Data.DouYiWingID != 0) { wingId = Data.DouYiWingID; }
                    PawnModule.ChangeWing(wingId);
                }
                else
                {
                    // The sheep form skips outfit and weapon and applies skin from bodyModelMeta,
                    // then fire, and then marks the avatar change done.
                    ClearPlayerSkin (false);
                    var tmpData = Data.bodyModelMeta;
                    SimpleChangeSkin(tmpData.zhiye, tmpData.equip, tmpData.bones);
                    PawnModule.ChangeFire(Data.FirelLevel);
                    PawnModule.ChangeAvatarOK();
                }
            }
        }

        protected override void ChangeAvater()
        {
            // Nothing is changed while avatar and effect display is off.
            if (!AvatarAndEffectShow)
            {
                return;
            }

            //天宫飞升坐骑不能穿衣换装
            if (Data.ModelID > 3 && Data.ModelID < 8)
            {
                // For ModelIDs 4 to 7 only the wing is applied, from DouYiMustID, and nothing
                // happens when that is 0 or less.
                if (Data.DouYiMustID <= 0)
                {
                    return;
                }
                PawnModule.ChangeWing(Data.DouYiMustID);
                return;
            }

            if (CanChangeAvatar())
            {
                if (!Data.isSheep)
                {
                    InitChangeExplicit(Data.IsPhoto);
                    InitWeapon();
                    ChangeAvatarAndWeapon(Data.HeadWearId, Data.DressId, Data.PantsId, Data.OutfitAvatarId, true, false);

                    if (Data.AircraftAvatarId > 0)
                    { PawnModule.SetMountState(Data.AircraftAvatarId); }
                    PawnModule.ChangeFire(Data.FirelLevel);
                    int wingId = (Data.DouYiMustID != 0) ? Data.DouYiMustID : Data.DouYiWingIDYX;
                    if (wingId <= 0 && Data.DouYiWingID != 0)
                        { wingId = Data.DouYiWingID; }
                    PawnModule.ChangeWing(wingId);
                }
                else
                {
                    ClearPlayerSkin(false);
                    var tmpData = Data.bodyModelMeta;
                    SimpleChangeSkin(tmpData.zhiye, tmpData.equip, tmpData.bones);
                    PawnModule.ChangeFire(Data.FirelLevel);
                    PawnModule.ChangeAvatarOK();
                }
            }
        }

        protected override void OnLoadResourceSucceedEvent(int nModuleType)
        {
            base.OnLoadResourceSucceedEvent(nModuleType);

            // Only module type 1 picks an animation; other types go straight to buff effects and
            // the avatar.
            if (nModuleType == 1)
            {
                switch (CurrentState.eStateType)
                {
                    // All three move states share the looping walk crossfade; states not listed
                    // fall to stand.
                    case Pawn_State_Type.ePawnState_MoveToPosition:
                    case Pawn_State_Type.ePawnState_MoveToActor:
                    case Pawn_State_Type.ePawnState_MoveToPath:
                        {
                            CrossFade("walk", WrapMode.Loop, 0.3f, 1f, -1, -1f);
                        }
                        break;

                    case Pawn_State_Type.ePawnState_Dying:
                        // Dying plays death once and holds its last frame, while Die jumps to the
                        // end of death.
                        PlayOnce("death", 1f, WrapMode.ClampForever);
                        break;
                    case Pawn_State_Type.ePawnState_Die:
                        StopAtEnd("death");
                        break;
                    default:
                        {
                            CrossFade("stand", WrapMode.Loop, 0.3f, 1f, -1, -1f);
                        }
                        break;
                }

            }
            // Buff effects and the avatar are rebuilt after every successful load, whatever the
            // module type.
            Data.buffsInfo.CreateBuffEffect(Data.IndexID);
            ChangeAvater();
        }
    }
}
