/*
 * Wraps the data object of the field fight result screen: Init copies its hideChildren value and
 * sets firstOpen before the base setup, and the other overrides only call UIWindow's versions.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

public class FieldFightCalcWindow : UIWindow
{

    private FieldFightCalcWindowData fieldFightData;

    public override void Init(Window data)
    {
        fieldFightData = (FieldFightCalcWindowData)data;
        hideChildren = fieldFightData.hideChildren;
        firstOpen = true;
        base.Init();
    }

    public override void Open(bool byuser)
    {
        base.Open(byuser);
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
