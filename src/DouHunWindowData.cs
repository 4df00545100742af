using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Widgets of the fighting-soul (斗魂) window: the 3D realm scene, the practice and breach panels,
/// the success panels and the realm pages. DouHunWindow reads them.
/// </summary>
public class DouHunWindowData : Window
{
    /// <summary>
    /// The 3D realm scene: the camera path over the level balls, the shader planes that show the
    /// realm and node pictures, and the materials the balls and lines switch between (index 0 lit,
    /// index 1 dimmed).
    /// </summary>
    [Serializable]
    public class DouHun3D
    {
        public RealmNodePath nodePath;
        public CameraPath pathCamera;
        public ShearShader shearShader;
        public ShearShader jinjieShearShader;
        public ShearShader chongshuShearShader;
        public List<ShearShaderTexture> shearShaderTexture = new List<ShearShaderTexture>();
        public GameObject lineMaterials;
        public GameObject qiuMaterials;
        public GameObject body;
        public GameObject[] selectPlate = new GameObject[0];
    }

    /// <summary>
    /// One mask picture of the shader planes; the index is the node number (1 to 9).
    /// </summary>
    [Serializable]
    public class ShearShaderTexture
    {
        public Texture texture;
    }

    [Serializable]
    public class DouHunPractice
    {
        public GameObject openPracticePanelButton;
        public GameObject practiceButton;
        public GameObject breachButton;
        public UILabel douQiCountText;
        public UISprite douQiSprite;
    }

    [Serializable]
    public class PracticeGetNewSkill
    {
        public GameObject panel;
        public UILabel skillName;
        public UILabel skillDescription;
        /// <summary>
        /// Its name carries the skill id; its child "Icon" is the skill's sprite.
        /// </summary>
        public GameObject skillIcon;
    }

    [Serializable]
    public class PracticeSuccess
    {
        public GameObject panel;
        public GameObject confirmButton;
        public UITable addAttributeTable;
        public UISprite breachRealmIcon;
        public UILabel breachRealmNameLabel;
        public UILabel breachSuccessDescriptionLabel;
    }

    [Serializable]
    public class RealmBreachInfo
    {
        public GameObject panel;
        public UILabel realmNextName;
        public UILabel realmNeedCombatPower;
        public UILabel realmNeedDouQi;
        public UILabel realmDifficulty;
        public UITable addAttributeTable;
    }

    [Serializable]
    public class RealmNodePractice
    {
        public GameObject panel;
        public UILabel nodeName;
        public UILabel nodeNeedDouQi;
        public UILabel nodeDifficulty;
        public UITable addAttributeTable;
        /// <summary>
        /// Has the children "nameLabel" and "icon".
        /// </summary>
        public GameObject addSkill;
        public UILabel skillAchieve;
    }

    /// <summary>
    /// One page of the realm info panel, in the order of the realm table.
    /// </summary>
    [Serializable]
    public class RealmInfo
    {
        public UILabel realmName;
        public UISprite realmIcon;
        public UITable realmSkillTable;
        public UITable realmAddAttributeTable;
        public UILabel realmDescription;
    }

    /// <summary>
    /// The page marker of one realm: locked before the player reaches it, unlocked after.
    /// </summary>
    [Serializable]
    public class RealmPageNodeBackgroundInfo
    {
        public UISprite lockedBackground;
        public UISprite unlockedBackground;
    }

    /// <summary>
    /// One row of the current attribute panel: the attribute key (DouHunPropInfo.key) and the label
    /// of its value.
    /// </summary>
    [Serializable]
    public class DouHunProp
    {
        public int key;
        public UILabel propValue;
    }

    public GameObject closeBtn;
    public GameObject returnBtn;
    public GameObject realmCollider;
    public GameObject openRealmInfoButton;
    public GameObject openPrevPageButton;
    public GameObject openNextPageButton;
    public GameObject skipAnim;
    public GameObject tipInfo;
    public UIToggle autoPractice;
    public UIMix combatText;

    public GameObject initMainUi;
    public GameObject practiceInfoObj;
    public GameObject realmInfoObj;
    public GameObject propObj;

    public GameObject douqiUnenoughTip;
    public GameObject closeBtnOnTip;
    public GameObject okBtnOnTip;

    /// <summary>
    /// Template of the douqi that flies to the node; copies are made beside it, starting at
    /// FlyEffectStartPositionObject, and each carries a CurveFly.
    /// </summary>
    public GameObject FlyEffect;
    public GameObject FlyEffectStartPositionObject;

    public DouHun3D douHun3D;
    public DouHunPractice douHunPractice;
    public PracticeGetNewSkill practiceGetNewSkill;
    public PracticeSuccess practiceSuccess;
    public RealmBreachInfo realmBreachInfo;
    public RealmNodePractice realmNodePractice;

    public UICenterOnChild realmCenter;
    public List<RealmInfo> realmInfo = new List<RealmInfo>();
    public List<RealmPageNodeBackgroundInfo> realmPageNodeList = new List<RealmPageNodeBackgroundInfo>();
    public List<DouHunProp> douhunPropList = new List<DouHunProp>();
}
