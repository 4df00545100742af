/*
 * Plays a mount's stand02 clip once and, through an animation event added at the clip's end,
 * switches to the looping stand clip.
 */
using UnityEngine;

//坐骑动画及其更新控制
public class MountAnimation : MonoBehaviour {

    private Animation mountAnimat;
    private AnimationEvent events;

    /// <summary>
    /// 执行坐骑站立动画
    /// </summary>
    /// <param name="ani"></param>
    public void PlayAnimationStand(Animation ani)
    {
        mountAnimat = ani;
        if (mountAnimat != null)
        {
            // events is created once per component, so the end event is added only on the first
            // call that finds stand02; Unity calls PlayEnd by name when the clip reaches its end.
            if (events == null)
            {
                AnimationClip clip = mountAnimat.GetClip("stand02");
                if (clip == null)
                    return;
				
                events = new AnimationEvent();
                events.functionName = "PlayEnd";
                events.time = clip.length;
                clip.AddEvent(events);
                
            }
            mountAnimat.Play("stand02");
        }
    }


    /// <summary>
    /// 播放循环动画
    /// </summary>
    private void PlayEnd()
    {
        if (mountAnimat == null)
            return;

        AnimationClip clip = mountAnimat.GetClip("stand");
        clip.wrapMode = WrapMode.Loop;
        mountAnimat.wrapMode = WrapMode.Loop;
        mountAnimat.Play("stand");
    }

}
