namespace MelroLix.ARpg.Game
{
    //使用枚举重新组织之前的uiwindow流程
    public enum ResourcesReferenceTypeEnum
    {
        /// <summary>
        /// Only Main is numbered. The others count up from 1 in listed order, so adding entries
        /// anywhere but after LotteryActivity changes the numbers of existing ones.
        /// </summary>
        Main = 0,           //资源引用类型主界面
        Item,               //物品系统界面
        Activity,           //活动报名界面
        DouHun,             //斗魂
        Task,               //任务
	    Skill,              //技能界面 
	    KuaFu,              //跨服任务      
        NaJie,              //那界
        JiaZu,              //家族
        JiaZuFight,         //家族战
        Health,             //健康系统
        Fire,               //洪炎
        Buff,               //buff系统
        Chat,               //聊天
        Equip,              //装备界面
        FengYuBang, //封榜
        FuBenJieSuan,      //副本结算
        PersonalChallenge, //个人挑战
        PaiMai,             //拍卖行
        QiuHun,
        NewEquip, //新装备融合系统
        Mount,  //坐骑相关,
        BackPack, //背包
        Tips,
        Set,
        Good,
        System,
        Team,//组队
        Mail,//邮件
        ThirtyDays,//30日狂欢
        UnlockNewSystemPrompt,//解锁新功能
        ChengHao,//称号
        YunBiao,//运镖
        YunBiaoReward,
        YunBiaoMyCargo,
        LevelAward,//等级奖励
        SevenDay,//七日活动
        QiYu,//奇遇
        FengYunShop,//凤云商店
        FieldFight,//野外战斗
        WorldMap,
        ShowBuff, //buff
        XuanJIInst,//血战家族
        JiaZuBoss,
        QiYuBook,
        BaiKe,
        OfflineIncome,
        ShenWu,
        LoopTask,
        BianQiang,
        LotteryActivity, //嘉年华
    }
}
