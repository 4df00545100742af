/*
 * Turns server tip message 12013 into on-screen system messages. For table-based codes, the text
 * and display positions are looked up in TableManager and $1, $2 … are replaced by the message
 * parameters. The result goes to SystemMessageManager once per non-negative position. The
 * common-message code instead sends each server-supplied string as-is at the message's own
 * position. Two codes add side effects: one only shows a hidden boss, and another opens a
 * diamond-shortage prompt after the message.
 */
using System.Linq;
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Net;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    public class UITipMessageNetLogic : TLogicBase
    {
        public UITipMessageNetLogic()
        {

        }

        public override bool VHandleMessage(CommandSys iMsg)
        {
            switch (iMsg.cmd)
            {
                case 12013:
                    OnTipMessageBack(iMsg);
                    return true;
                default:
                    return false;
            }
        }

        //提示消息返回
        private void OnTipMessageBack(CommandSys cmd)
        {
            OnTipMessageBack_12013 messageBack = (OnTipMessageBack_12013)cmd;
            string messageContent = null;
            if (messageBack.iError != (int)TableManager.TipMsg.eZM_Commm_Msg)
            {
                //数据表端提示消息
                if (messageBack.iError == (int)TableManager.TipMsg.eZM_salay_12_Msg)
                {
                    // This code shows no text; it returns before any table lookup.
                    QiumoxujingManager.GetInstance().SetHiddenBossShow();
                    return;
                }
                string[] positions = TableManager.GetMsgPos(messageBack.iError);
                messageContent = TableManager.GetTipMsg(messageBack.iError);
                if (messageBack.iError == (int)TableManager.TipMsg.eDL_surcess_MSG || messageBack.iError == (int)TableManager.TipMsg.eDL_fail_MSG
                    || messageBack.iError == (int)TableManager.TipMsg.eGY_surcess_MSG || messageBack.iError == (int)TableManager.TipMsg.eGY_fails_MSG)
                {
                    // Drops the eight characters starting at the first '['. The text must hold at
                    // least eight characters from there on, or Remove throws.
                    if (messageContent.Contains('['))
                    {
                        int index = messageContent.IndexOf('[');
                        messageContent = messageContent.Remove(index, 8);
                    }
                    // For these four codes the first parameter must be an item id in digits. It is
                    // replaced by the item's name wrapped in its colour code and closed with [-],
                    // or by a not-found note.
                    Table_ItemContent itemContentTable = TableManager.GetItemContent(int.Parse(messageBack.vMessageList[0]));
                    string temItemContentName = string.Empty;
                    if (itemContentTable == null)
                    {
                        temItemContentName = "ItemContent中没找到该物品id：" + int.Parse(messageBack.vMessageList[0]);
                    }
                    else
                    {
                        temItemContentName = string.Format("{0}{1}[-]", itemContentTable.GetItemColorBBCode(), itemContentTable.name);
                    }
                    messageBack.vMessageList[0] = temItemContentName;
                }

                for (int i = 0; i < messageBack.iMessageCount; i++)
                {
                    // Example: the template "Got $1 x$2" with parameters ["Sword", "3"] becomes
                    // "Got Sword x3". iMessageCount must not exceed the length of the list.
                    messageContent = messageContent.Replace("$" + (i + 1), messageBack.vMessageList[i]);
                }
                for (int i = 0; i < positions.Length; i++)
                {
                    // Positions below zero are skipped; the rest must fit in a byte for
                    // byte.Parse.
                    if (int.Parse(positions[i]) >= 0) 
                    {
                        SystemMessageManager.GetInst().Msg(byte.Parse(positions[i]), messageBack.iChannel, messageBack.iError, messageBack.sTime, messageContent);
                    }
                }

                //玩家点K不足提示
                if(messageBack.iError == (int)TableManager.TipMsg.eZM_diamad_Msg)
                {
                    // The prompt opens after the shortage message has been sent, with
                    // GoToVipWindow passed as its callback.
                    ConfirmWindowManager.GetInstance.JingZuanBuzu(ConfirmWindowManager.GetInstance.GoToVipWindow);
                }
            }
            else
            {
                //服务器端提示消息
                for (int i = 0; i < messageBack.vMessageList.Count; i++)
                {
                    // Each string goes out as its own message, so an empty list shows nothing.
                    messageContent = messageBack.vMessageList[i];
                    SystemMessageManager.GetInst().Msg(messageBack.iPos, messageBack.iChannel, messageBack.iError, messageBack.sTime, messageContent);
                }
            }
        }
    }
}
