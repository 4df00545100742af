/*
 * Wraps the field fight window's data object: Init copies its hideChildren value and sets
 * firstOpen before the base setup, while Open, AddListenerEvent and Close only call UIWindow's
 * versions.
 */
using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

public class FieldFightWindow : UIWindow
{

    private FieldFightWindowData fieldFightData;

    public override void Init(Window data)
    {
        fieldFightData = (FieldFightWindowData)data;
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
