/*
 * Wait window view, which keeps the WaitWindowData passed to Init, shows or hides its spinner and
 * collider objects, and turns the spinner through a ZLib.Tick callback. It also adds a looping
 * UIWindowPlaySound whose settings are copied from a PlaySoundCopy on the sound cache object, and
 * removes that sound on request.
 */
using UnityEngine;
using System;
using MelroLix.ARpg.Game;

public class WaitWindow : UIWindow
{
    WaitWindowData WaitData;

    /// <summary>
    /// Holds the current tick callback so it can be removed before a new one is added, or when the
    /// spinner is hidden.
    /// </summary>
    Action StartRoateWait;

    public WaitWindow()
    {
    }

    public override void Init(Window data)
    {
        base.Init();

        this.WaitData = data as WaitWindowData;
    }

    public void ShowWaitAnim(bool bFlag)
    {
        if (null != this.WaitData && null != this.WaitData.waitAnim)
        {
            // The rotation resets on every call, so each showing starts from zero degrees.
            WaitData.waitAnim.transform.localRotation = Quaternion.identity;

            this.WaitData.waitAnim.SetActive(bFlag);
            if (WaitData.colliderObjs != null)
            {
                if (LoginWindowManager.GetInstance().IsOpen == false)
                {
                    WaitData.colliderObjs.SetActive(bFlag);
                }
                else
                {
                    //为了登陆界面返回主界面的时候  不能重新选择角色
                    WaitData.colliderObjs.SetActive(false);
                }
            }
         
 
           
            // The previous callback is removed on both show and hide, so repeated shows never
            // stack two rotations.
            ZLib.Tick.RemoveCallback(StartRoateWait);


            //转圈
            {

                if (bFlag)
                {
                    Vector3 temp = Vector3.zero;
                    // temp is captured by the closure and gains 20 degrees about z on each tick,
                    // so 18 ticks make one full turn.
                    StartRoateWait = () =>
                    {
                        temp = temp + (new Vector3(0, 0, 20));
                        if (this.WaitData != null && this.WaitData.waitAnim != null)
                        {
                            this.WaitData.waitAnim.transform.localRotation = Quaternion.Euler(temp);
                        }
                        else
                        {
                            // The callback removes itself once the data or the spinner object is
                            // gone.
                            ZLib.Tick.RemoveCallback(StartRoateWait);
                        }
                    };

                    ZLib.Tick.AddCallback(StartRoateWait, 0.02f);

                   
                }
            }
        }
    }

    public void AddAudio()
    {
        if (null != this.WaitData && null != this.WaitData.SoundPlayCache)
        {
            // An existing UIWindowPlaySound means audio is already attached, so no second copy is
            // added.
            if (null != this.WaitData.SoundPlayCache.GetComponent<UIWindowPlaySound>())
            {
                return;
            }

            PlaySoundCopy soundParam = this.WaitData.SoundPlayCache.GetComponent<PlaySoundCopy>();

            // An AudioListener and an AudioSource are added to the cached listener object only
            // when it has no listener yet.
            if (null == ActorsManager.Instance.CachAudioListen.GetComponent<AudioListener>())
            {
                ActorsManager.Instance.CachAudioListen.gameObject.AddComponent<AudioListener>();

                ActorsManager.Instance.CachAudioListen.gameObject.AddComponent<AudioSource>();
            }

            UIWindowPlaySound pPlay = this.WaitData.SoundPlayCache.AddComponent<UIWindowPlaySound>();

            pPlay.id = soundParam.Id;
            pPlay.volume = soundParam.Volume;
            pPlay.pitch = soundParam.Pitch;
            pPlay.loop = soundParam.loop;
            // The copied loop value is overridden, so the sound always loops.
            pPlay.loop = true;
            pPlay.trigger = UIWindowPlaySound.Trigger.OnStart;
        }
    }

    private void OnLoadOver(string path, UnityEngine.Object obj, object parameter, string script)
    {
        if (obj == null)
        {
            return;
        }

        AudioClip acClick = obj as AudioClip;
        if (null != acClick)
        {

            AudioListener pListener = ActorsManager.Instance.CachAudioListen.GetComponent<AudioListener>();

            if (pListener != null)
            {
                NGUITools.PlaySound(pListener, acClick);
            }
        }
    }

    public void RemoveAudio()
    {
        // Removal happens only when the UIWindowPlaySound is present, and it also destroys the
        // AudioSource on the same object.
        if (null != this.WaitData && null != this.WaitData.SoundPlayCache && null != this.WaitData.SoundPlayCache.GetComponent<UIWindowPlaySound>())
        {
            GameObject.Destroy(this.WaitData.SoundPlayCache.GetComponent<UIWindowPlaySound>());

            GameObject.Destroy(this.WaitData.SoundPlayCache.GetComponent<AudioSource>());
        }
    }
}
