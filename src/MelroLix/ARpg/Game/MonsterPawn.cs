/*
 * Specializes the shared Pawn for monsters. It registers on the MonsterUnit layer and, once the
 * base model module finishes loading, picks the idle, walk or death animation that matches the
 * current state, then applies buff effects and the body skin from the model table. A per-monster
 * percentage from the monster table decides whether a hit moves the monster into the hurt state,
 * and this is checked only while it is standing. Both death and dying apply a fixed 90 degree body
 * rotation for one specific model before handing off to the base class.
 */
using UnityEngine;
using MelroLix.ARpg;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 野怪Pawn类
    /// </summary>
    public class MonsterPawn : Pawn
    {
        public MonsterPawn()
        {

        }

        public override void VInit()
        {
            base.VInit();
        }

        /// <summary>
        /// The layer argument is not used; MonsterUnit is always passed to the base.
        /// </summary>
        public override void Create(int layer = (int)LayerKind.MonsterUnit)
        {
            base.Create((int)LayerKind.MonsterUnit);
        }

        protected override void ChangeAvater()
        {
            // If the data, the body model entry or the pawn module is missing, the avatar is left
            // unchanged instead of throwing.
            if (null == this.Data || null == this.Data.bodyModelMeta || null == this.PawnModule)
            {
                return;
            }

            if (CanChangeAvatar())
            {
                Table_ModelInfo bodyModelMeta = this.Data.bodyModelMeta;
                //整体
                SimpleChangeSkin(bodyModelMeta.zhiye, bodyModelMeta.equip, bodyModelMeta.bones);
                PawnModule.ChangeAvatarOK();
            }
        }

        protected override void OnLoadResourceSucceedEvent(int nModuleType)
        {
            base.OnLoadResourceSucceedEvent(nModuleType);
            if (nModuleType == (int)PawnModuleType.PMT_BASE)
            {
                // Move states loop the walk clip, Dying plays the death clip once, Die holds the
                // death clip on its last frame, and any other state loops the stand clip; looping
                // clips blend in over 0.3 seconds.
                switch (CurrentState.eStateType)
                {
                    case Pawn_State_Type.ePawnState_MoveToPosition:
                    case Pawn_State_Type.ePawnState_MoveToActor:
                    case Pawn_State_Type.ePawnState_MoveToPath://追踪时  
                        CrossFade(PawnAnimationName.ANI_WALK, WrapMode.Loop, 0.3f);
                        break;
                    case Pawn_State_Type.ePawnState_Dying:
                        PlayOnce(PawnAnimationName.ANI_DEAD);
                        break;
                    case Pawn_State_Type.ePawnState_Die:
                        StopAtEnd(PawnAnimationName.ANI_DEAD);
                        break;
                    default:
                        CrossFade(PawnAnimationName.ANI_STAND, WrapMode.Loop, 0.3f);
                        break;
                }
            }
            // Buff effects and the skin swap run after every module load, not only the base one.
            Data.buffsInfo.CreateBuffEffect(Data.IndexID);
            ChangeAvater();
        }


        /// <summary>
        /// Monsters are always attackable; showTip is ignored.
        /// </summary>
        public override bool CanBeAttaced(bool showTip = false)
        {
            return true;
        }

        /// <summary>
        /// 是否可去受击状态
        /// </summary>
        /// <returns></returns>
        protected override bool CanGotoHurtState()
        {
            // Only a standing monster can enter the hurt state; any other state, or a monster with
            // no table entry, returns false.
            if (this.CurrentState.IsCurrState(Pawn_State_Type.ePawnState_Stand))
            {
                Table_MonsterInfo info = TableManager.GetMonsterConfig(this.Data.ModelID);
                if (info != null)
                {
                    // A rate of 0 never interrupts and 100 always does, so no random roll is made
                    // at either end.
                    if (info.bAttackActionRate == 0)
                    {
                        return false;
                    }
                    else if (info.bAttackActionRate == 100)
                    {
                        return true;
                    }
                    // For rates in between, a roll from 0 to 100 is compared against the rate:
                    // with a rate of 30, a roll of 12.5 enters the hurt state and a roll of 42.5
                    // does not.
                    float randNum = GetRandNum();
                    if (randNum < info.bAttackActionRate)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private float GetRandNum()
        {
            float randNum = 0;
            randNum = UnityEngine.Random.Range(0f, 100f);
            return randNum;
        }

        public override void SetDeath()
        {
            // The rotation is set before the base call in both SetDeath and SetDying.
            ForceDeadBodyRotY90();
            base.SetDeath();
        }

        public override void SetDying()
        {
            ForceDeadBodyRotY90();
            base.SetDying();
        }

        /// <summary>
        /// 死亡时特定模型身体Y轴旋转90度
        /// </summary>
        private void ForceDeadBodyRotY90()
        {
            if (Data.bodyModelMeta != null && Data.bodyModelMeta.mID == 1049)
            {
                PawnModule.RotateDegree = 90;
            }
        }

        public override void ReclaimItem()
        {
            base.ReclaimItem();
            
        }

    }
}
