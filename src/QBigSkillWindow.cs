/*
 * Plays the big-skill splash for the current character. Init stores the data component and loads
 * an asset bundle chosen by occupation. The load callback instantiates that bundle under
 * offsetTran and caches its three textures. showQBigSkillAnim then runs a timed sequence of tweens
 * and alpha steps driven by delayed callbacks, and null checks let late callbacks return quietly.
 * The sequence ends by hiding the window during auto-fight or closing it otherwise.
 */
using System.Text;
using UnityEngine;

public class QBigSkillWindow : UIWindow
{
    private QBigSkillWindowData qBigSkillWindowData;

    private UITexture artWordTex;
    private UITexture backgroundTex;
    private UITexture roleTex;

    private static System.Action adu;

    //完成Alpha，Position动画后，需要隐藏处理
    System.Action CloseOrHideWindow = () =>
    {
        //是否在自动战斗中
        if (AutoFightManager.Instance.IsAutoFight)
        {
            MelroLix.ARpg.Game.QBigSkillWindowManager.GetInstance().ShowAndHide(false);
        }
        else
        {
            MelroLix.ARpg.Game.QBigSkillWindowManager.GetInstance().Close();
        }
    };


    public override void Init(Window data)
    {
        base.Init();
        qBigSkillWindowData = (QBigSkillWindowData)data;

        //初始化角色头像
        GetPlayerPref();
    }

    void GetPlayerPref()
    {
        if (qBigSkillWindowData == null)
            return;

        //删除上一个角色创建的头像UI
        for (int i = 0; i < qBigSkillWindowData.offsetTran.transform.childCount; ++i)
        {
            GameObject.Destroy(qBigSkillWindowData.offsetTran.GetChild(i).gameObject);
        }

        qBigSkillWindowData.offsetTran.transform.localPosition = new Vector3(-248, -210, 0);
        StringBuilder strBuild = new StringBuilder("ArtRes\\UIRes\\Public\\Textures\\QSkill\\");
        // Occupations 1 to 4 each pick a prefab; any other value leaves only the folder path as
        // the load key.
        switch (MelroLix.ARpg.GameInfo.PlayerGameInfo.GetInst().Data.Occupation)
        {
            case 1:
                strBuild = strBuild.Append("Q_SkillWindow_Doushi"); break;
            case 2:
                strBuild = strBuild.Append("Q_SkillWindow_Youxia"); break;
            case 3:
                strBuild = strBuild.Append("Q_SkillWindow_Lieshazhe"); break;
            case 4:
                strBuild = strBuild.Append("Q_SkillWindow_YuanSuShi"); break;
            default: break;
        }
        MelroLix.ARpg.Engine.ResourceLoad.Load(strBuild.ToString(), loadQBigSkillOk, null, null, MelroLix.ARpg.Engine.ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
    }

    private void loadQBigSkillOk(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
    {
        // If the load failed or the data is gone, the manager is closed instead of showing an
        // empty window.
        if (obj == null || qBigSkillWindowData == null)
        {
            MelroLix.ARpg.Game.QBigSkillWindowManager.GetInstance().Close();
            return;
        }
        GameObject pClone = GameObject.Instantiate(obj) as GameObject;

        // Resetting the local transform after parenting keeps the prefab at the offsetTran
        // position set in GetPlayerPref.
        pClone.transform.parent = qBigSkillWindowData.offsetTran.transform;
        pClone.transform.localScale = Vector3.one;
        pClone.transform.localPosition = Vector3.zero;
        pClone.transform.localRotation = Quaternion.identity;

        qBigSkillWindowData.artWordObj = pClone.GetChildByName("ArtWord", true);
        qBigSkillWindowData.roleObj = pClone.GetChildByName("Role", true);
        qBigSkillWindowData.backGroundObj = pClone.GetChildByName("Background", true);
        //art字体Alpha动画会使用到
        artWordTex = qBigSkillWindowData.artWordObj.GetComponent<UITexture>();
        roleTex = qBigSkillWindowData.roleObj.GetComponent<UITexture>();
        backgroundTex = qBigSkillWindowData.backGroundObj.GetComponent<UITexture>();
        //载入完成后播放动画
        showQBigSkillAnim();
    }

    public void showQBigSkillAnim()
    {
        if (qBigSkillWindowData == null)
            return;

        //art字体需要渐变
        if (artWordTex != null)
            artWordTex.alpha = 0.0f;
        //背景渐变
        if (backgroundTex != null)
            backgroundTex.alpha = 1.0f;
        //role人物渐变
        if (roleTex != null)
            roleTex.alpha = 1.0f;

        //art字体需要隐藏到左边外面
        if (qBigSkillWindowData.artWordObj != null)
            qBigSkillWindowData.artWordObj.transform.localPosition = new Vector3(-24, 5, 0);
        //背景需要隐藏到左边外面
        if (qBigSkillWindowData.backGroundObj != null)
            qBigSkillWindowData.backGroundObj.transform.localPosition = new Vector3(-1340, 15, 0);
        //role需要隐藏到左边外面
        if (qBigSkillWindowData.roleObj != null)
            qBigSkillWindowData.roleObj.transform.localPosition = new Vector3(-1340, 46, 0);

        // Timeline from this call: the background slides in from 0 to 0.25s and the role from 0.25
        // to 0.5s. The art word fades in from 0.4s, everything fades out from 1.5s, and the window
        // is hidden or closed at 2.5s.
        System.Action roleMove = delegate()
        {
            if (qBigSkillWindowData == null || qBigSkillWindowData.roleObj == null)
                return;

            //先做人物出来的处理
            TweenPosition.Begin(qBigSkillWindowData.roleObj, 0.25f, new Vector3(115, 46, 0));
        };
        ZLib.Tick.AddDelayCallback(roleMove, 0.25f);

        //人物动画开始后字体开始渐变动画
        ZLib.Tick.AddDelayCallback(ShowArtWord, 0.4f);

        if (qBigSkillWindowData.backGroundObj != null)
            TweenPosition.Begin(qBigSkillWindowData.backGroundObj, 0.25f, Vector3.zero);

        ZLib.Tick.AddDelayCallback(StartHideAnim, 1.5f);
        ZLib.Tick.AddDelayCallback(CloseOrHideWindow, 2.5f);

    }

    private void ShowArtWord()
    {
        System.Action artAlpha = delegate()
        {
            if (qBigSkillWindowData == null || artWordTex == null)
                return;

            // Starting from the 0 set in showQBigSkillAnim, ten steps of 0.1 bring the alpha to 1
            // about 0.5s after this begins.
            artWordTex.alpha += 0.1f;
        };
        //每0.05s执行一次字体Alpha动画,一共执行10次
        ZLib.Tick.AddCallback(artAlpha, 0.05f, 10);

    }


    private void StartHideAnim()
    {
        if (artWordTex == null || qBigSkillWindowData == null || roleTex == null)
            return;

        // Forcing full opacity first means the ten 0.1 steps below end near 0 even if the fade-in
        // had not finished; the fade-out takes about 0.3s.
        artWordTex.alpha = 1f;
        //开始渐变隐藏，同时开始消失动画
        System.Action backgroundAlpha = delegate()
        {
            if (qBigSkillWindowData == null)
                return;

            backgroundTex.alpha -= 0.1f;
            artWordTex.alpha -= 0.1f;
            roleTex.alpha -= 0.1f;
        };
        //每0.03s渐变一次,一共执行10次
        ZLib.Tick.AddCallback(backgroundAlpha, 0.03f, 10);
    }
}
