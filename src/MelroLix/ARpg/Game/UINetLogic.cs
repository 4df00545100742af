/*
 * Creates one net logic per window system and initialises each through VInitSubLogic, while
 * VHandleMessage walks m_ltSubLogics rather than logic, so a sub-logic only gets messages once it
 * is in that list.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Net;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// Holds the net logic of every window system and hands each server message to all of them.
    /// </summary>
    public class UINetLogic : TLogicBase
    {
        private List<TLogicBase> logic = new List<TLogicBase>();

        /// <summary>
        /// Run this once, because a second call adds another instance of every sub-logic to logic
        /// and initialises them too.
        /// </summary>
        public void InitSubLogicFun()
        {
            logic.Add(new UIActivityNetLogic());
            logic.Add(new UIAnOtherFireLogic());
            logic.Add(new UIBackPackNetLogic());
            logic.Add(new UIBaiTanNetLogic());
            logic.Add(new UIChengHaoNetLogic());
            logic.Add(new UIDouHunNetLogic());
            logic.Add(new UIDouYiNetLogic());
            logic.Add(new UIEquipNetLogic());
            logic.Add(new UIFieldFightNetLogic());
            logic.Add(new UIGoodFriendNetLogic());
            logic.Add(new UIHongYanNetLogic());
            logic.Add(new UIInstZoneNetLogic());
            logic.Add(new UIJiaZuBossLogic());
            logic.Add(new UIJiaZuNetLogic());
            logic.Add(new UIKuaFuNetLogic());
            logic.Add(new UIMailNetLogic());
            logic.Add(new UIMountNetLogic());
            logic.Add(new UISkillNetLogic());
            logic.Add(new UITalkMessageNetLogic());
            logic.Add(new UITaskNetLogic());
            logic.Add(new UITipMessageNetLogic());
            logic.Add(new UIUnLockNewSystemNetLogic());
            logic.Add(new UIWorldBossLogic());
            logic.Add(new UIXuanJiLogic());
            logic.Add(new UIXuanShangNetLogic());
            logic.Add(new UIYinDaoNetLogic());
            logic.Add(new UIYunBiaoNetLogic());
            for (int i = 0; i < logic.Count; i++)
            {
                VInitSubLogic(logic[i]);
            }
        }

        /// <summary>
        /// Every sub-logic gets each message, as in LandBattleNetLogic: some claim every message
        /// (UIKuaFuNetLogic) and others claim none they handle (UITaskNetLogic).
        /// </summary>
        public override bool VHandleMessage(CommandSys iMsg)
        {
            // Starts false, so a message that no sub-logic claims, or an empty list, returns
            // false.
            bool handled = false;
            for (int i = 0; i < m_ltSubLogics.Count; i++)
            {
                // Using |= rather than || keeps calling the rest after one returns true: for
                // 67002, UIMountNetLogic returns true and every other sub-logic still sees the
                // message, and the result is true if any of them claimed it.
                handled |= m_ltSubLogics[i].VHandleMessage(iMsg);
            }
            return handled;
        }
    }
}
