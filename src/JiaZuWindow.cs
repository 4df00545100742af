/*
 * Takes its table references from JiaZuWindowData in Init, then on each VTick repositions the
 * join-list table and the member table while their flags, set through the two Reposition methods,
 * are true.
 */
using UnityEngine;


public class JiaZuWindow : UIWindow
{
    private JiaZuWindowData jiaZuData;
    public bool isNeedRefresh = false;
    /// <summary>
    /// Neither flag is cleared in this class, so the reposition repeats on every tick until a
    /// caller passes false.
    /// </summary>
    private bool repositionJiaZuListFlag = false;   //重排列表
    private bool repositionJiaZuMemberFlag = false;   //重排列表

	public JiaZuWindow()
    {
    }

    public override void Init(Window data)
    {
        // This is a hard cast, so data of any other Window type throws InvalidCastException; the
        // fields are set before base.Init runs.
        jiaZuData = (JiaZuWindowData)data;
        hideChildren = jiaZuData.hideChildren;
        firstOpen = true;

        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
    }

   
    /// <summary>
    /// 设置加入家族表是否重排列表
    /// </summary>
    /// <param name="flag"></param>
    public void RepositionJiaZuList(bool flag)
    {
        repositionJiaZuListFlag = flag;
    }

    public void RepositionJiaZuMemberList(bool flag)
    {
        repositionJiaZuMemberFlag = flag;
    }

    public override void VTick(float deltaTime)
    {
        base.VTick(deltaTime);
        if (repositionJiaZuListFlag)
        {
            if (jiaZuData == null || jiaZuData.jiaZuListParentsTable == null)
            {
                // Returning here also skips the member-table step below for this tick.
                return;
            }

            jiaZuData.jiaZuListParentsTable.Reposition();


        }

        if (repositionJiaZuMemberFlag)
        {
            if (jiaZuData == null || jiaZuData.jiaZuMemberUI == null)
            {
                return;
            }

            jiaZuData.jiaZuMemberUI.memberParentTable.Reposition();
        }

    }

    

    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
    }
    public override void Close(bool byuser)
    {
        base.Close(byuser);
    }
}
