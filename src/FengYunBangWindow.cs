/*
 * Builds a view that loads one effect model from an asset bundle and places a copy under each of
 * two parent objects. While the window ticks, it keeps the main window hidden whenever that window
 * reports itself shown.
 */
using UnityEngine;
using MelroLix.ARpg.Engine;

public class FengYunBangWindow : UIWindow
{
    public FengYunBangWindowData windowData;

    public override void Init(Window data)
    {
        this.windowData = (FengYunBangWindowData)data;
        base.Init(); 
        // This runs after the data is stored, because the load callback reads the parent objects
        // from it.
        this.LoadDiZuoEffect();      
    }

    public override void VTick(float deltaTime)
    {
        this.UpdateMethod();
        base.VTick(deltaTime);
    }
    
    private void LoadDiZuoEffect()
    {
        MelroLix.ARpg.GameInfo.Table.Table_ModelInfo modelInfo = MelroLix.ARpg.GameInfo.Table.TableManager.GetModelInfo(23518);

        if (modelInfo == null)
        {
            return;
        }

        // The file name is recorded in the manager's effIndex under the model id 23518 before the
        // load starts.
        MelroLix.ARpg.Game.FengYunBangWindowManager.GetInstance().effIndex.Add(23518, modelInfo.strFileName);
        MelroLix.ARpg.Engine.ResourceLoad.Load(modelInfo.strFileName, this.OnLoadDiZuoEffOver, null, null, MelroLix.ARpg.Engine.ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    private void OnLoadDiZuoEffOver(string path, Object obj, object parameter, bool isPoolRes)
    {
        if(obj == null)
        {
            return;
        }
        if (this.windowData.diZuoEffParObj_1 == null)
        {
            return;
        }
        GameObject go1 = GameObject.Instantiate(obj) as GameObject;

        Vector3 templocalPosition_1 = this.windowData.diZuoEffParObj_1.transform.localPosition;
        // Each parent is raised 10 local units on y every time this callback runs, before the
        // effect is attached.
        this.windowData.diZuoEffParObj_1.transform.localPosition = new Vector3(templocalPosition_1.x,
                    templocalPosition_1.y + 10, templocalPosition_1.z);
        go1.SetParent(this.windowData.diZuoEffParObj_1);
        go1.transform.localPosition = Vector3.zero;
        // The effect sits at the parent's origin, scaled 320 on every axis.
        go1.transform.localScale = new Vector3(320, 320, 320);

        if (this.windowData.diZuoEffParObj_2 == null)
        {
            return;
        }
        // The second copy is cloned from the already scaled go1 and then given the same placement
        // under the second parent. If that parent is missing, only one copy exists.
        GameObject go2 = GameObject.Instantiate(go1) as GameObject;
        Vector3 templocalPosition_2 = this.windowData.diZuoEffParObj_2.transform.localPosition;
        this.windowData.diZuoEffParObj_2.transform.localPosition = new Vector3(templocalPosition_2.x,
                templocalPosition_2.y + 10, templocalPosition_2.z);
        go2.SetParent(this.windowData.diZuoEffParObj_2);
        go2.transform.localPosition = Vector3.zero;
        go2.transform.localScale = new Vector3(320, 320, 320);
    }

    private void UpdateMethod()
    {
        if(MainWindowManager.GetInstance().IsShow)
        {
            MainWindowManager.GetInstance().SetActiveWindow(false);
        }
    }
}
