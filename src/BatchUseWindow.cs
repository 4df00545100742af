/*
 * Runs a batch-use dialog where the player picks how many of one bag item to use, then sends that
 * count to the server. The owning manager calls Init with the loaded data, then calls
 * ShowBatchUsePanel with a model id and a bag position. ShowBatchUsePanel fills the labels and
 * resets the chosen count to 1. The plus, minus and max buttons move _costItemCount within 0 and
 * maxItemCount, and maxItemCount is re-read from the bag every time it is used. Holding plus or
 * minus starts a timed, accelerating auto-repeat through the shared TDelayInvok.
 */
using UnityEngine;
using System;
using MelroLix.ARpg.Game;

/// <summary>
/// Purpose:UI界面----批量使用
/// </summary>

public class BatchUseWindow : UIWindow
{
    public BatchUseWindowData _windowData;//这个界面对应的数据类
    private BatchUseWindowManager _windowManager;//这个界面管理类
    //auto change count parameter
    private float _autoChangeCountRepeatTime;
    /// <summary>
    /// Button currently held down; AutoChangeItemCount compares it with the plus and minus buttons
    /// to decide the direction of each step.
    /// </summary>
    private GameObject _currentPressButton;
    private int _modelId;
    private int _itemPosition;
    /// <summary>
    /// Count the player has chosen to use; it is sent to the server on confirm and shown as the
    /// left side of the "chosen/total" label.
    /// </summary>
    private int _costItemCount;
    private string fireTipsColor = "[b0f5ff]";
    private MelroLix.ARpg.Engine.TDelayInvok m_cInvok = MelroLix.ARpg.Engine.TDelayInvok.Instance;
    //本界面增加事件
    public override void AddListenerEvent()
    {
        base.AddListenerEvent();
        UIEventListener.Get(_windowData.closeButton).onClick = OnClose;
        UIEventListener.Get(_windowData.plusButton).onClick = OnPluseItemCount;
        UIEventListener.Get(_windowData.minusButton).onClick = OnMinusItemCount;
        // Plus and minus get both onClick and onPress, so a tap moves the count by one and a hold
        // also starts the auto-repeat.
        UIEventListener.Get(_windowData.plusButton).onPress = OnPressChangeItemCountButton;
        UIEventListener.Get(_windowData.minusButton).onPress = OnPressChangeItemCountButton;

        UIEventListener.Get(_windowData.MaxButton).onClick = OnSetMaxItemCount;
        UIEventListener.Get(_windowData.useButton).onClick = OnConfirmUseItem;
    }

    /// <summary>
    /// On press down it remembers the button and, unless a start is already pending, schedules the
    /// auto-repeat to begin after 0.5s. On release it cancels both the pending start and any
    /// running repeat, so letting go stops the counting.
    /// </summary>
    private void OnPressChangeItemCountButton(GameObject go, bool state)
    {
        if (state)
        {
            _currentPressButton = go;
            if (!m_cInvok.IsInvoking("StartAutoChangeItemCount"))
            {
                m_cInvok.Invoke("StartAutoChangeItemCount", StartAutoChangeItemCount, 0.5f);
            }
        }
        else
        {
            m_cInvok.CancelInvoke("StartAutoChangeItemCount");
            m_cInvok.CancelInvoke("AutoChangeItemCount");
        }
    }

    /// <summary>
    /// Fires once after the hold delay, clears its own pending entry and starts repeating every
    /// 0.3s.
    /// </summary>
    private void StartAutoChangeItemCount(object obj, ref bool cancelCallBack) 
    {
        if(m_cInvok == null)
        {
            return;
        }

        m_cInvok.CancelInvoke("StartAutoChangeItemCount");
        _autoChangeCountRepeatTime = 0.3f;
        SetAutoChangeItemCountRepeatTime(_autoChangeCountRepeatTime);
    }

    /// <summary>
    /// Cancels the old repeating entry before adding the new one so only one repeat runs; the first
    /// tick also waits repeatTime.
    /// </summary>
    private void SetAutoChangeItemCountRepeatTime(float repeatTime)
    {
        m_cInvok.CancelInvoke("AutoChangeItemCount");
        m_cInvok.InvokeRepeating("AutoChangeItemCount", AutoChangeItemCount, repeatTime, repeatTime);
    }

    /// <summary>
    /// Each tick shortens the interval by 0.03s while it is above 0.03s, so a hold speeds up: 0.3s,
    /// 0.27s, 0.24s and so on. After about nine ticks the interval drops below 0.05s, and from then
    /// on each tick moves the count by 2 instead of 1.
    /// </summary>
    private void AutoChangeItemCount(object obj, ref bool cancelCallBack)
    {
        // Stops repeating once the count reaches 0 while decreasing, or reaches the bag total
        // while increasing.
        if ((_costItemCount <= 0 && _currentPressButton.Equals(_windowData.minusButton)) ||
            (_costItemCount == maxItemCount && _currentPressButton.Equals(_windowData.plusButton)))
        {
            m_cInvok.CancelInvoke("AutoChangeItemCount");
            return;
        }
        if (_autoChangeCountRepeatTime > 0.03f)
        {
            _autoChangeCountRepeatTime -= 0.03f;
            SetAutoChangeItemCountRepeatTime(_autoChangeCountRepeatTime);
        }
        int change = 1;
        if (_autoChangeCountRepeatTime < 0.05)
        {
            change = 2;
        }
        if (_currentPressButton.Equals(_windowData.minusButton))
        {
            change *= -1;
        }

        _costItemCount += change;

        // A step of 2 can overshoot, for example 1 minus 2 gives -1, so the result is clamped to
        // 0..maxItemCount.
        if (_costItemCount < 0)
        {
            _costItemCount = 0;
        }
        if (_costItemCount > maxItemCount)
        {
            _costItemCount = maxItemCount;
        }
        UpdateCostItemCount(_costItemCount);
    }

    //点击关闭按钮 关闭界面
    private void OnClose(GameObject go)
    {
        BatchUseWindowManager.GetInstance().Close();
    }

    /// <summary>
    /// Quantity of the item at _itemPosition in the player's bag, looked up fresh on every read. It
    /// is 0 when bag info is missing or the slot is empty, and it is the upper limit for every
    /// count change.
    /// </summary>
    private int maxItemCount
    {
        get
        {
            if (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo == null)//包裹信息为空
            {
                return 0;
            }

            MelroLix.ARpg.GameInfo.ItemInfo itemInfo = MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().GoodsInfo.GetItemInfoByItemPosition((short)_itemPosition);
            if (itemInfo != null)     //包裹信息不为空
            {
                return itemInfo.ItemNum;      //包裹物品数量
            }

            return 0;
        }
    }

    private void OnSetMaxItemCount(GameObject go)
    {
        _costItemCount = maxItemCount;
        UpdateCostItemCount(maxItemCount);
    }

    /// <summary>
    /// Sends the bag position and the chosen count, plays the use sound for _modelId, then closes
    /// the dialog.
    /// </summary>
    private void OnConfirmUseItem(GameObject go)
    {
        BackPackManager.GetInstance().SendUseItemServer((short)_itemPosition, _costItemCount);
        BackPackManager.GetInstance().PlayUseEquipSound(_modelId);
        BatchUseWindowManager.GetInstance().Close();
    }

    private void OnMinusItemCount(GameObject go)//减按钮
    {
        if (_costItemCount > 0)
        {
            _costItemCount--;
        }
        UpdateCostItemCount(_costItemCount);
    }

    private void OnPluseItemCount(GameObject go)//加按钮
    {
        if (_costItemCount < maxItemCount)
        {
            _costItemCount++;
        }
        UpdateCostItemCount(_costItemCount);
    }

    /// <summary>
    /// Also closes through the manager, so the manager's cleanup runs when the user closes the
    /// window.
    /// </summary>
    public override void Close(bool byuser)
    {
        _windowManager.Close();
        base.Close(byuser);
    }
       
    public override void Init(Window data)
    {
        // Stored first, because AddListenerEvent and all the handlers dereference _windowData.
        _windowData = (BatchUseWindowData)data;
        _windowManager = BatchUseWindowManager.GetInstance();
        base.Init();
    }

    /// <summary>
    /// Returns silently if Init has not run yet. Stores the model id and bag slot used later by
    /// maxItemCount and the confirm button, then fills the name, level limit, icon and grade from
    /// the item table row.
    /// </summary>
    public void ShowBatchUsePanel(int modelId, int itemPosition)
    {
        if (_windowData == null)
        {
            return;
        }
        _modelId = modelId;
        _itemPosition = itemPosition;
        MelroLix.ARpg.GameInfo.Table.Table_ItemContent itemConent = MelroLix.ARpg.GameInfo.Table.TableManager.GetItemContent(modelId);

        _windowData.itemNameLabel.text = itemConent.name;
        _windowData.itemLevelLabel.text = itemConent.grade_limit.ToString();
        IconManager.SetIcon(ResourcesReferenceTypeEnum.Tips, _windowData.itemIcon, itemConent.icon_id);
        TipsCommonUtil.SetGrade(itemConent.grade, _windowData.itemGrade);

        UpdateItemCount();
    }

    private void UpdateCostItemCount(int costItemCount)
    {
        if (_windowData != null && _windowData.needCostItemCount != null)
        {
            _windowData.needCostItemCount.text = string.Format("{0}/{1}", costItemCount, maxItemCount);//maxItemCount  可使用按钮右侧 "425/428" 公共物品总数量
        }
    }

    public void UpdateItemCount()
    {
        
        if (_windowData != null && _windowData.itemTotalCount != null)
        {
            _windowData.itemTotalCount.text = string.Format("[3cadd2][[cccccc]{0}[3cadd2]]", maxItemCount);//可使用按钮右侧 "[428]"  公共包裹具体物品数量
        }
        // Every new panel starts at 1, whatever the bag total is, before the label refresh.
        _costItemCount = 1;
        UpdateCostItemCount(_costItemCount);
    }
}
