using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// The page of the backpack that shows another player (lopInfo): name, level, combat power,
/// attributes and the player's model.
/// </summary>
public class LoocOtherWindow
{
    /// <summary>
    /// The player being looked at, as the server sent it.
    /// </summary>
    public static LookOtherPlayerInfo lopInfo;

    private LoocOtherWindowData data;

    public void refresh(LoocOtherWindowData lookData)
    {
        data = lookData;
        if (data == null || lopInfo == null)
        {
            return;
        }
        data.name.text = lopInfo.name;
        data.lv.text = lopInfo.level.ToString();
        data.OtherBattlePowerMix.SetCombatPowerStr(lopInfo.battlePower);
        data.shuXingTable.DestroyChildren();
        for (int i = 0; i < lopInfo.propList.Count; i++)
        {
            PropInfo prop = lopInfo.propList[i];
            GameObject row = data.shuXingTable.AddItemToTable(prop.nKey.ToString());
            UILabel label = row.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = string.Format("[3cadd2]{0}  [b0f5ff]{1}", ResourcesManager.GetInst().GetPropertyName(prop.nKey), (int)prop.fValue);
            }
        }
        data.shuXingTable.Reposition();
    }

    /// <summary>
    /// The other player's pawn is in the world; its model is put in the photo frame.
    /// </summary>
    public void OnCreatePlayerModle(InterfaceWorld world)
    {
        CreatePlayerModel();
    }

    /// <summary>
    /// Puts the looked-at player's model (actor 99999) in the photo frame, facing the viewer.
    /// </summary>
    public void CreatePlayerModel()
    {
        if (data == null)
        {
            return;
        }
        Actor model = ActorsManager.Instance.GetActorById(99999);
        if (model == null || model.ActorModule == null)
        {
            return;
        }
        model.ActorModule.VShow();
        model.SetActorName("lookOtherPhoto");
        GameObject photo = GameObject.Find("lookOtherPhoto");
        if (photo == null)
        {
            return;
        }
        data.photo = photo;
        photo.transform.parent = data.playerPhoto.transform;
        model.Rotation = new Quaternion(0, 180, 0, 0);
        photo.transform.localScale = new Vector3(160, 160, 160);
        photo.transform.localPosition = Vector3.zero;
        Transform[] trans = photo.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            trans[i].gameObject.layer = 19;
        }
    }
}
