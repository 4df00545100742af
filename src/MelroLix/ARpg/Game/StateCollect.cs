/*
 * Runs a gathering action. Entry hides the weapon, turns the pawn toward the collect point, opens
 * the progress bar with the configured gather time for the local player and picks a looping
 * animation from the collect config's action string. The douqi branch for model id 55 also sets
 * the first special-state flag, loads and places an effect through LoadEffectOK and starts a
 * looping sound. VStop undoes the visible parts: it clears the flag and closes the bar for the
 * local player, shows the weapon again and stops the sound.
 */
using UnityEngine;
using ZLib;
using System;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// 采集状态
    /// </summary>
    public class StateCollect : StateBase
    {
        private const float CROSSFADE_TIME = 0.5f;
        private System.Action OnDestoryEffect;
        private Vector3 effPos = Vector3.zero;

        public StateCollect()
        {
            eStateType = Pawn_State_Type.ePawnState_Collect;
        }

        public override bool VEnterState(IEngineStateDataPtr stateDataPtr)
        {
            StateCollectData data = (StateCollectData)stateDataPtr;
            ControllerPawn.ChangeWeapon.visible = false;
            ControllerPawn.ActorModule.FaceTo(data.Position);
            // The config result is used without a null check, so every model id that enters this
            // state needs a collect entry.
            Table_CollectContent content = TableManager.GetCollectConfig(data.ModelId);
            if (ControllerPawn.IsSelf)
            {
                ProgressBarWindowManager.GetInstance().Open(content.gatherTime);
            }

            // Unknown action strings fall to the default case, which plays the acquisition loop
            // and sets the gathering label; the plain acquisition case sets no label.
            switch (content.action)
            {
                case "acquisition":
                    ControllerPawn.CrossFade("acquisition", WrapMode.Loop, CROSSFADE_TIME);
                    break;
                case "douqi":
                    ControllerPawn.CrossFade("douqi", WrapMode.Loop, CROSSFADE_TIME);
                    ProgressBarWindowManager.GetInstance().SetLabel(StringUtil.GetText("采集中..."));
                    if (data.ModelId == 55)//钓鱼
                    {
                        if (ControllerPawn.IsSelf)
                        {
                            ControllerPawn.Data.SPRITE_SPECIAL_STATE[0] = true;
                        }
                        // This label replaces the one set just before it, for model id 55 only.
                        ProgressBarWindowManager.GetInstance().SetLabel(StringUtil.GetText("斗气测试中..."));
                        Table_ModelInfo modeltable = TableManager.GetModelInfo(20033);
                        // The collect position is saved because the effect is positioned later, in
                        // the load callback.
                        effPos = data.Position;
                        ResourceLoad.Load(modeltable.strFileName, LoadEffectOK);
                        
                        PlayOrStopSoundDouqi(true); 
                    }
                    break;
                case "sit":
                    ControllerPawn.CrossFade("sit", WrapMode.Loop, CROSSFADE_TIME);
                    break;
                default:
                    ProgressBarWindowManager.GetInstance().SetLabel(StringUtil.GetText("采集中..."));
                    ControllerPawn.CrossFade("acquisition", WrapMode.Loop, CROSSFADE_TIME);
                    break;
            }
            return true;
        }

        private void PlayOrStopSoundDouqi(bool play)
        {
            // Play and stop both look up sound entry 1506; if the table has no such entry, neither
            // does anything.
            Table_SoundListInfo soundInfo=TableManager.GetSoundInfo(1506);
            if (soundInfo != null)
            {
                if (play)
                {
                    ControllerPawn.ActorModule.VPlaySound(soundInfo.filename,false,-1);                    
                }
                else
                {
                    ControllerPawn.ActorModule.VStopSound(soundInfo.filename);
                }
            }
        }

        private void LoadEffectOK(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null)
                return;

            // Subscribes to the static TSEffect.destroy event so that the special-state flag is
            // cleared when the event is raised.
            TSEffect.destroy += SetPRITE_SPECIAL_STATEFalse;
            GameObject go = GameObject.Instantiate(obj) as GameObject;
            go.name = "effDouqi";
            go.transform.position = effPos;
            go.transform.parent = ActorsManager.Instance.EffectRoot;

            TSEffect ts = go.gameObject.GetComponent<TSEffect>();
            if (ts != null)
            {
                ts.bAutoDestory = true;
                ts.fTime = 5;
                // This cleanup delegate detaches and destroys the effect object, then unloads its
                // bundle. It is scheduled at fTime + 1, that is 6 seconds after the load.
                OnDestoryEffect = () =>
                {
                    if (ts != null)
                    {
                        ts.transform.parent = null;
                        GameObject.Destroy(ts.gameObject);
                    }
                    ResourceLoad.UnLoadAssetBundle(path, LoadEffectOK);
                };

                Tick.AddDelayCallback(ts.fTime + 1f, OnDestoryEffect);
            }
            go.SetActive(true);
            go.transform.localScale = Vector3.one;
            if (ActorsManager.Instance.SelfPawn != null)
            {
                ActorsManager.Instance.SelfPawn.BreakMountLoading();
            }

            DiaNpcWindowManager.GetInstance().LoadFontEff();
        }

        private void SetPRITE_SPECIAL_STATEFalse()
        {
            if (ControllerPawn != null)
            {
                ControllerPawn.Data.SPRITE_SPECIAL_STATE[0] = false;
            }
        }

        public override void VStop()
        {
            base.VStop();
            if (ControllerPawn.IsSelf)
            {
                SetPRITE_SPECIAL_STATEFalse();

                ProgressBarWindowManager.GetInstance().Close();
            }
            ControllerPawn.ChangeWeapon.visible = true;
            PlayOrStopSoundDouqi(false);
        }

        public override void ResetPoolItem()
        {
            base.ResetPoolItem();
            effPos = Vector3.zero;
            OnDestoryEffect = null;
        }
    }

}
