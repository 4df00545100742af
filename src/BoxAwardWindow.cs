/*
 * Runs a paid treasure-box draw panel. The manager creates it with its BoxAwardData, and VInit
 * shows the closed box and the price. A click sends a box request when the player has enough
 * diamonds. When results arrive, the manager hands the list to PlayBoxMovieInfo, which plays an
 * effect and, 0.4 seconds later, opens the box and launches one flying reward per item. Each
 * flight ends in PlayMovieImgOver, which closes the box, re-arms the click and refreshes the
 * price.
 */
using UnityEngine;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

public class BoxAwardWindow : UIWindow
{
    public BoxAwardData data;
    public GameObject m_model;
    private string boxNameClose = "宝箱4-84x84";
    private string boxNameOpen = "宝箱2-84x84";
    public bool is_create = false;
    public UISprite m_icon;
    /// <summary>
    /// NGUI color tag put in front of reward counts.
    /// </summary>
    private string numColor = "[b0f5ff]";

    public override void VInit()
    {
        base.VInit();
        is_create = true;
        SetBoxPrice();
        data.box_img.spriteName = boxNameClose;
        data.name_award.text = " ";
        data.box_img.GetComponent<Animation>().Play("itemAnimPlay");
        UIEventListener.Get(data.btn_box).onClick += OnClickBtn;
    }
    /// <summary>
    /// Repeats VInit's reset but does not add the click handler again, so showing the window more
    /// than once does not stack handlers.
    /// </summary>
    public void Resfult()
    {
        base.VInit();
        is_create = true;
        SetBoxPrice();
        data.box_img.spriteName = boxNameClose;
        data.name_award.text = " ";
        data.box_img.GetComponent<Animation>().Play("itemAnimPlay");
    }
    public void OnClickBtn(GameObject go)
    {
        // A price of -1 means no draw is offered, so the click does nothing.
        if (BoxAwardWindowManager.GetInstance().currprice != -1)
        {

            if (BoxAwardWindowManager.GetInstance().currprice <= PlayerGameInfo.GetInst().CurrencyInfo.currentDiamondCount)
            {
                BoxAwardWindowManager.GetInstance().SendRequesBox();
                // Unhooked until PlayMovieImgOver adds it back, so no second request can be sent
                // while the reply is pending.
                UIEventListener.Get(data.btn_box).onClick -= OnClickBtn;
            }
            else
            {
                SystemMessageManager.GetInst().Msg(StringUtil.GetText("晶钻不足，请充值"), false, false);
                data.name_award.text = StringUtil.GetText("[6cd950]晶钻不足，请充值");
            }
        }
    }

    public void SetBoxPrice()
    {
        if (BoxAwardWindowManager.GetInstance().currprice != -1)
        {
            data.request_price.text = "[b0f5ff]" + BoxAwardWindowManager.GetInstance().currprice.ToString();
            data.box_img.GetComponent<Animation>().Play("itemAnimaPlay");
        }
        // With no draw left, the idle animation stops and the caption shows the limit text instead
        // of a price.
        if (BoxAwardWindowManager.GetInstance().currprice == -1)
        {
            data.box_img.GetComponent<Animation>().Stop();
            data.name_award.text = "[6cd950]" + StringUtil.GetText("抽奖次数已达上限");
        }
    }

    public void PlayBoxMovieInfo(List<BoxResultInfo> list)
    {
        data.effect_da.GetComponent<PlayEffectParticle>().PlayParticle();
        // The box opens 0.4 seconds after the particle effect starts; the list is passed through
        // as the callback argument.
        TDelayInvok.Instance.Invoke("PlaySetBoxImg", PlaySetBoxImg, 0.4f, list);
        data.box_img.GetComponent<Animation>().Stop();
    }

    public void PlaySetBoxImg(object obj, ref bool cancelCallBack)
    {
        List<BoxResultInfo> result = (List<BoxResultInfo>)obj;
        // Every item gets its own flying reward, but m_model and the caption end up describing the
        // last item in the list.
        for (int i = 0; i < result.Count; i++)
        {
            data.box_img.spriteName = boxNameOpen;
            BoxAwardWindowManager.GetInstance().box_type = true;
            BoxResultInfo tem = result[i];
            SetBoxReward(tem.item_id, tem.item_count);
        }
    }

    private void PlayMovieImgOver(Parabola_Full_NGUI pa)
    {
        Destroy(pa.gameObject);
        data.box_img.spriteName = boxNameClose;
        // Remove before add keeps exactly one subscription, even when several reward flights end
        // one after another.
        UIEventListener.Get(data.btn_box).onClick -= OnClickBtn;
        UIEventListener.Get(data.btn_box).onClick += OnClickBtn;
        data.name_award.text = " ";
        SetBoxPrice();
    }

    public void SetBoxReward(int id, int count)
    {
        Table_ItemContent tab = TableManager.GetItemContent(id);
        // Each reward is a fresh copy of box_all_reward, placed at the origin of m_model_parent
        // with unit scale.
        m_model = (GameObject)GameObject.Instantiate(data.box_all_reward);
        m_model.transform.parent = data.m_model_parent.transform;
        m_model.transform.localScale = Vector3.one;
        m_model.transform.localPosition = Vector3.zero;
        m_model.SetActive(true);

        IconManager.SetItemIcon(ResourcesReferenceTypeEnum.Item, m_model.GetComponent<itemSpriteData>().itemIcon, tab.icon_id);

        itemSpriteData itemData = m_model.GetComponent<itemSpriteData>();
        // The count label is shown only for positive counts; zero or less hides the object.
        if (count > 0)
        {
            itemData.gameObject.SetActive(true);
            itemData.itemNum.text = numColor + count.ToString();
        }
        else
        {
            itemData.gameObject.gameObject.SetActive(false);
        }

        // The parabola flies the reward towards data.targe with the given end offsets and calls
        // PlayMovieImgOver when it lands.
        Parabola_Full_NGUI pa = m_model.AddComponent<Parabola_Full_NGUI>();
        pa.end = data.targe.transform;
        pa.endPosX = 60f;
        pa.endPosY = -100f;
        pa.onEnd = PlayMovieImgOver;

        //名称
        data.name_award.text = StringUtil.GetText("获得") + "[6cd950]" + tab.name + "[b0f5ff]" + "*" + count.ToString();
    }
}
