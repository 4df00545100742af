/*
 * Numbers window sound sources implicitly from KuaFu at 0 to LunPan at 32, so inserting a member
 * shifts every later value.
 */
namespace MelroLix.ARpg.Game
{
    public enum WindowSoundSource
    {
        KuaFu = 0,
        DouHun,
        DouYi,
        YiHuo,
        GetRewardWindow,
        FuBenJieSuan,
        JiaZuWelcome,
        JiaZuWindow,
        MailWindow,
        BeiBao,
        ChatWinodw,
        Daily,
        GoodFriend,
        MountWindow,
        QiuMoXuJing,
        QiYu,
        TipsWinodow,
        TeamWinodw,
        XuanShang,
        ZhuangBei,
        PictureSystem,
        MainWindow,
        Equip,
        WorldBoss,
        UnLockNewSys,
        HongYan,
        NaJie,
        GetNewEquip,
        FieldFight,
        WorldMap,
        YinDao,
        ShowBuff,
        /// <summary>
        /// Last member, value 32; appending after it keeps earlier values stable.
        /// </summary>
        LunPan
    }
}
