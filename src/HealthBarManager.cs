/*
 * Holds the per-actor health bar and name UI, decides whether it should be visible, and resolves
 * name colours. HealthBar.Initialize binds an actor and a GameObject, then names and parents that
 * object. It must run before FillRef, which looks up child widgets by path according to the tag.
 * CheckCanShowUI hides bars for hidden non-self actors, for dead actors, and for mobs the local
 * pawn has not hurt. NameColor keeps one on/off flag per colour kind, and its GetColor returns the
 * first active colour in a fixed priority, falling back to normal.
 */
using System.Collections.Generic;
using UnityEngine;
using MelroLix.ARpg;
using MelroLix.ARpg.GameInfo.Table;

public class HealthBar
{
    public int indexID;
    public List<Transform> nameChildList = new List<Transform>();
    public Transform spriteCachedTrm;
    public string spriteTag;
    public Vector3 lastScreenPosi;

    // Data Itself.
    public GameObject go;
    public MelroLix.ARpg.Game.Actor sprite;
    public Color color;
    public Transform cachedTrm;
    public NameColor nameColor = new NameColor();
    public string goName;
    public int depth;
    public bool bRemove;

    public UISprite hpBgSpr;
    public UISprite hpFgSpr;
    public UISprite pkIcon;
    public UITable mainTable;
    public UILabel gonghuiLbl;
    public UILabel chenghaoLbl;
    public UISprite chengHaoPic;
    public UILabel partyLabel;
    public GameObject nameTableObj;
    public UILabel nameLbl;
    public UISprite friendSpr;
    public UISprite jiaZuSpr;
    public UISprite redNameSpr;
    public UILabel funcLbl;
    public UILabel typeLbl;

    // 新的斗魂血条
    public GameObject douhunGO;
    public UITable douhunTable;
    public UISprite douhunLevelSpr;
    public UISprite douhunStarSpr;
    public UISprite douhunRealmSpr;
    public UISprite douhunBgSpr;
    public GameObject douhunEff1Go;
    public GameObject douhunEff2Go;

    public int tempRep;

    /// <summary>
    /// Copies the index ID and actor root transform, reparents the object and resets its local
    /// scale to one so the new parent's scale compensation is undone. Example: IndexID 42 with tag
    /// "mob" gives the name "Health_42_mob".
    /// </summary>
    public void Initialize(MelroLix.ARpg.Game.Actor p_sprite, GameObject p_go, Color fontColor, Transform p_parent, string tag)
    {
        sprite = p_sprite;
        go = p_go;
        color = fontColor;
        indexID = sprite.Data.IndexID;
        spriteCachedTrm = sprite.ActorModule.goRoot.root.transform;
        spriteTag = tag;

        cachedTrm = go.transform;
        goName = "Health_" + indexID + "_" + spriteTag;
        cachedTrm.parent = p_parent;
        cachedTrm.localScale = Vector3.one;
        go.SetActive(true);
        go.name = goName;
    }

    /// <summary>
    /// Reads cachedTrm and spriteTag, so Initialize must run first. Each tag fills only its own
    /// subset of fields, and any other tag leaves every widget null. A missing child makes
    /// GetComponent run on null and throw.
    /// </summary>
    public void FillRef()
    {
        switch (spriteTag)
        {
            case "item":
                nameLbl = cachedTrm.FindChild("1lbl_name").GetComponent<UILabel>();
                break;
            case "npc":
            case "flag":
                mainTable = cachedTrm.FindChild("Tabel").GetComponent<UITable>();
                chenghaoLbl = mainTable.transform.FindChild("2lbl_chenghao").GetComponent<UILabel>();
                funcLbl = mainTable.transform.FindChild("lbl_functionname").GetComponent<UILabel>();
                nameLbl = mainTable.transform.FindChild("1lbl_name").GetComponent<UILabel>();
                typeLbl = mainTable.transform.FindChild("lbl_type").GetComponent<UILabel>();
                break;
            case "mob":
            case "collect":
            case "mechanism":
                hpBgSpr = cachedTrm.FindChild("Background").GetComponent<UISprite>();
                hpFgSpr = cachedTrm.FindChild("Foreward").GetComponent<UISprite>();

                mainTable = cachedTrm.FindChild("Tabel").GetComponent<UITable>();
                chenghaoLbl = mainTable.transform.FindChild("2lbl_chenghao").GetComponent<UILabel>();
                nameLbl = mainTable.transform.FindChild("1lbl_name").GetComponent<UILabel>();
                break;
            case "hero":
            case "player":
                hpBgSpr = cachedTrm.FindChild("Background").GetComponent<UISprite>();
                hpFgSpr = cachedTrm.FindChild("Foreward").GetComponent<UISprite>();

                nameTableObj = cachedTrm.FindChild("lbl_name").gameObject;
                mainTable = cachedTrm.FindChild("Tabel").GetComponent<UITable>();
                redNameSpr = nameTableObj.transform.FindChild("1善恶_红名").GetComponent<UISprite>();
                friendSpr = nameTableObj.transform.FindChild("2好友_仇人").GetComponent<UISprite>();
                jiaZuSpr = nameTableObj.transform.FindChild("3家族").GetComponent<UISprite>();
                nameLbl = nameTableObj.transform.FindChild("4name").GetComponent<UILabel>();
                // Cleared first so calling FillRef again does not duplicate entries; the list
                // holds the four name-row children in a fixed order.
                nameChildList.Clear();
                nameChildList.Add(redNameSpr.transform);
                nameChildList.Add(friendSpr.transform);
                nameChildList.Add(jiaZuSpr.transform);
                nameChildList.Add(nameLbl.transform);
                chenghaoLbl = mainTable.transform.FindChild("2lbl_chenghao").GetComponent<UILabel>();
                chengHaoPic = mainTable.transform.Find("2称号图").GetComponent<UISprite>();
                partyLabel = mainTable.transform.FindChild("1家族").GetComponent<UILabel>();
                douhunTable = mainTable.transform.FindChild("3斗魂称号/境界名").GetComponent<UITable>();
                douhunStarSpr = mainTable.transform.FindChild("3斗魂称号/境界名/1星级").GetComponent<UISprite>();
                douhunRealmSpr = mainTable.transform.FindChild("3斗魂称号/境界名/2境界").GetComponent<UISprite>();
                douhunBgSpr = mainTable.transform.FindChild("3斗魂称号/Backround").GetComponent<UISprite>();
                break;
        }
    }

    /// <summary>
    /// Returns false for hidden actors unless they are self, then for dead actors. A mob shows only
    /// when the local pawn exists and lists the mob's IndexID among the actors it hurt; every other
    /// tag shows.
    /// </summary>
    public bool CheckCanShowUI()
    {
        if (!sprite.Data.isSelf && sprite.Data.isHide)
        {
            return false;
        }
        if (sprite.Data.LifeState == ActorLifeSt.DEATH)
        {
            return false;
        }
        if ("mob".Equals(spriteTag))
        {
            MelroLix.ARpg.Game.HumanPawn selfPawn = MelroLix.ARpg.Game.ActorsManager.Instance.SelfPawn;
            if (selfPawn != null && selfPawn.IsInHurtActorList(sprite.Data.IndexID))
            {
                return true;
            }
            return false;
        }
        return true;
    }
}

/// <summary>
/// Per-kind colour flags; normal starts on and the rest start off, so a fresh instance yields
/// normal's white.
/// </summary>
public class NameColor
{
    public NameColorType red;
    public NameColorType team;
    public NameColorType family;
    public NameColorType normal;
    public NameColorType self;

    public NameColor()
    {
        red = new NameColorType(false, Table_TaskContent.GetColor((byte)5));
        team = new NameColorType(false, new Color(0.27f, 0.75f, 1f));
        family = new NameColorType(false, Table_TaskContent.GetColor((byte)1));
        normal = new NameColorType(true, new Color(1f, 1f, 1f, 1f));
        self = new NameColorType(false, Color.yellow);
    }

    /// <summary>
    /// Checks red, team, family, self, then normal. Example: with red and team both on, red's
    /// colour wins. normal.isState is never read here, so normal is the fallback whether or not its
    /// flag is set.
    /// </summary>
    public Color GetColor()
    {
        if (red.isState)
        {
            return red.color;
        }
        if (team.isState)
        {
            return team.color;
        }
        if (family.isState)
        {
            return family.color;
        }
        if (self.isState)
        {
            return self.color;
        }
        return normal.color;
    }

    /// <summary>
    /// Enum values not listed fall to the default branch, which sets the normal flag.
    /// </summary>
    public void SetColorTypeState(NameColorTypeEnum color, bool isState)
    {
        switch (color)
        {
            case NameColorTypeEnum.NAME_COLOR_RED:
                red.isState = isState;
                break;
            case NameColorTypeEnum.NAME_COLOR_TEAM:
                team.isState = isState;
                break;
            case NameColorTypeEnum.NAME_COLOR_FAMILY:
                family.isState = isState;
                break;
            case NameColorTypeEnum.NAME_COLOR_NORMAL:
                normal.isState = isState;
                break;
            case NameColorTypeEnum.NAME_COLOR_SELF:
                self.isState = isState;
                break;
            default:
                normal.isState = isState;
                break;
        }
    }
}

/// <summary>
/// One on/off flag paired with its colour, checked by NameColor.GetColor.
/// </summary>
public class NameColorType
{
    public bool isState;
    public Color color;

    public NameColorType(bool isState, Color color)
    {
        this.isState = isState;
        this.color = color;
    }
}
