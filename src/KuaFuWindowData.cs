/*
 * Holds the KuaFu window's references as four serializable views: main, battle, result and reward.
 * The main view nests the battle statistics, prestige and buy-count groups beside separate
 * personal and team match controls. The battle and result views each describe three players per
 * side through six fixed fields (left1..3, right1..3) rather than a list, so another slot needs
 * new fields in both. The reward view keeps its rows as a List<RewardInfo>, whose fields match the
 * first six of KuaFuRewardMod.
 */
using UnityEngine;
using System.Collections.Generic;

public class KuaFuWindowData :Window
{

    public KuaFuMainView mainView;
    public KuaFuBattleView battleView;
    public KuaFuResultView resultView;
    public KuaFuReceiveRewardView rewardView;
    
    [System.Serializable]
    public class KuaFuMainView
    {
        public GameObject receiveRewardRedTip;
        public GameObject paenlObj;
        public GameObject closeObj;
        public GameObject returnObj;
        public GameObject personalMatchObj;
        public GameObject teamMatchObj;
        public GameObject buyTimesObj;
        public GameObject shopObj;
        public GameObject receiveRewardObj;
        public RewardHints rewardHints;
        /// <summary>
        /// Each match type has a label sprite, a cancel sprite and a countdown label:
        /// personalMatchLabel, cancelPersonalMatch and personalCountDown, and the team equivalents.
        /// </summary>
        public UISprite personalMatchLabel;
        public UISprite cancelPersonalMatch;
        public UISprite teamMatchLabel;
        public UISprite cancelTeamMatch;
        
        public UILabel personalCountDown;
        public UILabel teamCountDown;
       


        public KuaFuBattleData battleData;
        public KuaFuPrestige prestige;
        public KuaFuBuyCount buyCount;
        public UICount timeCountDown;

        /// <summary>
        /// Instruction popup: the opening button, its parent, the panel, an exit object and
        /// know_btn.
        /// </summary>
        public GameObject instruction_3V3_btn;
        public GameObject btn_parent;
        public GameObject panel_instruction;
        public GameObject exit_instruction;
        public GameObject know_btn;
        public GameObject boxMoBan;
    }
    [System.Serializable]
    public class RewardHints
    {
        public GameObject panelObj;
        public UILabel count;
    }
    [System.Serializable]
    public class KuaFuBattleData
    {
        public UITable dataParent;
        public UILabel weekIntegral;
        public UILabel integralRank;
        public UILabel enterCount;
        public UILabel winVictoryCount;
        public UILabel winTotalCount;
    }
    [System.Serializable]
    public class KuaFuPrestige
    {
        public UILabel prestige;
        public UILabel title;
    }
    [System.Serializable]
    public class KuaFuBuyCount
    {
        public GameObject panelObj;
        public GameObject closeObj;
        public UILabel desc;
        public UILabel price;
        public GameObject buyObj;
        public GameObject cancelBuyObj;
    }

    [System.Serializable]
    public class KuaFuBattleView
    {
        public GameObject panelObj;

        /// <summary>
        /// Each side pairs a table with a head-count sprite: left_table with my_head_count,
        /// right_table with their_head_count.
        /// </summary>
        public UITable left_table;
        public UISprite my_head_count;
        public UITable right_table;
        public UISprite their_head_count;

        public UISprite live_model;
        public GameObject left_live_count;

        public GameObject exit_btn;
        public GameObject show_dead_icon;
        public UISprite vs_icon;

        public UILabel my_count;
        public UILabel their_count;

        public GameObject check_count_btn;

        /// <summary>
        /// Six slot groups, three per side; each holds the slot object, an icon, an effect and a
        /// table named blood.
        /// </summary>
        public BattleSpriteInfo left1_info;
        public BattleSpriteInfo left2_info;
        public BattleSpriteInfo left3_info;
        public BattleSpriteInfo right1_info;
        public BattleSpriteInfo right2_info;
        public BattleSpriteInfo right3_info;

        public GameObject press_enemy_icon;
        public GameObject press_back_pack;
       
    }
    [System.Serializable]
    public class BattleSpriteInfo
    {
        public GameObject obj;
        public UISprite icon;
        public GameObject eff;
        public UITable blood;
    }

    [System.Serializable]
    public class KuaFuResultView
    {
        public GameObject panelObj;
        public GameObject leavelBtn;
        /// <summary>
        /// Result screen: a leave button, the score info, the six player slots and the win/lose
        /// sprites.
        /// </summary>
        public KuaFuResultInfoView infoView;
        public KuaFuPlayerInfo playerInfo;
        public KuaFuResultSpriteState spriteState;
    }
    [System.Serializable]
    public class KuaFuResultSpriteState
    {
        public GameObject winSprite;
        public GameObject loseSprite;
    }

    [System.Serializable]
    public class KuaFuResultInfoView
    {
        /// <summary>
        /// integral, honor and prestige labels, with separate win and lose objects.
        /// </summary>
        public GameObject resultData;
        public UILabel integral;
        public UILabel honor;
        public UILabel prestige;
        public GameObject winObj;
        public GameObject loseObj;
    }
    [System.Serializable]
    public class KuaFuPlayerInfo
    {
        /// <summary>
        /// Same left/right three-slot layout as KuaFuBattleView; each slot has separate self and
        /// other sprites.
        /// </summary>
        public KuaFuResultPlayerData left1;
        public KuaFuResultPlayerData left2;
        public KuaFuResultPlayerData left3;
        public KuaFuResultPlayerData right1;
        public KuaFuResultPlayerData right2;
        public KuaFuResultPlayerData right3;
    }
    [System.Serializable]
    public class KuaFuResultPlayerData
    {
        public GameObject panelObj;
        public UILabel name;
        public UISprite selfSprite;
        public UISprite otherSprite;
    }

    [System.Serializable]
    public class KuaFuReceiveRewardView
    {
        public GameObject panelObj;
        public GameObject closeObj;
        public UITable table;
        /// <summary>
        /// Rows are listed rather than fixed like the battle slots, so their number is the list's
        /// length.
        /// </summary>
        public List<RewardInfo> rewardList;
    }
    /// <summary>
    /// Same first six fields as KuaFuRewardMod, without stateLbl and bgSpt, and a plain
    /// serializable class rather than a component.
    /// </summary>
    [System.Serializable]
    public class RewardInfo
    {
        public GameObject itemObj;
        public UISprite icon;
        public UISprite vecIcon;
        public UILabel title;
        public UILabel desc;
        public GameObject btnObj;
    }
}
