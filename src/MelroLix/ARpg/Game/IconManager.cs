/*
 * Static helpers that set NGUI sprite icons from the icon table. An icon id gives a path and a
 * color, and SetSprite tints the sprite and splits the path into an atlas folder and a sprite
 * name. It then either switches the sprite inside the atlas it already uses or loads the atlas
 * asset bundle and assigns the sprite in OnAtlasLoadOver. Each bundle load is counted per
 * reference type and path in resourceCountDic, and UnLoadResources issues one unload per counted
 * load for a type. The other setters map skills, items, grades, roles and attribute ids to icon
 * ids before calling SetIcon.
 */
namespace MelroLix.ARpg.Game
{
    using System;
    using MelroLix.ARpg.GameInfo;
    using MelroLix.ARpg.GameInfo.Table;
    using MelroLix.ARpg.Engine;
    using System.Collections.Generic;
    using System.Globalization;
    using UnityEngine;

    /// <summary>
    /// All members are static, so resourceCountDic is shared by every caller.
    /// </summary>
    public class IconManager : TBaseClass
    {
        /// <summary>
        /// Icon ids indexed by item grade in SetQuality, so a grade has to be 0 to 9.
        /// </summary>
        private static int[] GSLevelID = new int[] { 0, 4101, 4102, 4102, 4103, 4103, 4104, 4104, 4105, 4105 };
        /// <summary>
        /// Icon ids indexed by SetRoleIcon's operation argument, so it has to be 0 to 3.
        /// </summary>
        private static int[] roleID = new int[] { 4005, 4009, 4007, 4011 };
        /// <summary>
        /// Per reference type, maps an atlas folder path to the number of bundle loads started for
        /// it.
        /// </summary>
        private static Dictionary<ResourcesReferenceTypeEnum, Dictionary<string, ResourceCount>> resourceCountDic = new Dictionary<ResourcesReferenceTypeEnum, Dictionary<string, ResourceCount>>();

        /// <summary>
        /// An id missing from the table leaves the sprite unchanged.
        /// </summary>
        public static void SetIcon(ResourcesReferenceTypeEnum type, UISprite icon, int iconId, bool setOriginal = false)
        {
            Table_Icon iconInfoById = TableManager.GetIconInfoById(iconId);
            if (iconInfoById != null)
            {
                SetSprite(type, icon, iconInfoById.url, iconId, setOriginal);
            }
        }

        /// <summary>
        /// For a path such as "UI\Atlas\Items\sword.png", path becomes "UI\Atlas\Items", the sprite
        /// name becomes "sword", cut at the last dot, and the atlas name becomes "Items".
        /// </summary>
        public static void SetSprite(ResourcesReferenceTypeEnum type, UISprite icon, string spritePath, int iconId, bool setOriginal = false)
        {
            if (icon == null)
            {
                return;
            }
            // A null or empty path hides the sprite; the -1 cases of SetSkillIcon and SetItemIcon
            // rely on this.
            if (string.IsNullOrEmpty(spritePath))
            {
                icon.enabled = false;
                return;
            }
            // For a positive id, the table color gets an "ff" alpha appended and is parsed as hex
            // RGBA, with white when empty; "ff0000" becomes "ff0000ff", opaque red.
            if (iconId > 0)
            {
                Table_Icon iconInfoById = TableManager.GetIconInfoById(iconId);
                string colorText = string.Format("{0}ff", string.IsNullOrEmpty(iconInfoById.icolor) ? "ffffff" : iconInfoById.icolor);
                int rgba = int.Parse(colorText, NumberStyles.HexNumber);
                icon.color = NGUIMath.IntToColor(rgba);
            }
            int index = spritePath.LastIndexOf('\\');
            // A path without a backslash is logged and ignored.
            if (index == -1)
            {
                Debug.LogError("设置图片错误-->SetSprite is invoked error.params type:" + type + "   iconID:" + iconId);
                return;
            }
            string path = spritePath.Substring(0, index);
            string spriteName = spritePath.Substring(index + 1);
            index = spriteName.LastIndexOf('.');
            spriteName = spriteName.Substring(0, index);
            string atlasName = path.Substring(path.LastIndexOf('\\') + 1);
            // True means the atlas bundle has to be loaded; false means CheckNeedLoadAtals already
            // set the sprite from its current atlas.
            if (CheckNeedLoadAtals(icon, atlasName, spriteName, setOriginal))
            {
                ResourcesInfo info = new ResourcesInfo();
                info.sprite = icon;
                info.iconName = spriteName;
                info.setOriginal = setOriginal;
                // The count goes up before the load starts, so UnLoadResources later issues one
                // unload per load.
                AddResourceReferenceCount(type, path);
                // The ResourcesInfo is passed as the load parameter and comes back in
                // OnAtlasLoadOver.
                ResourceLoad.Load(path, OnAtlasLoadOver, null, info, ResourceLoad.LoadResEnum.ASSETBUNDLE, false, int.MaxValue, true);
            }
            else if (setOriginal)
            {
                icon.MakePixelPerfect();
            }
        }

        /// <summary>
        /// Returns early when the sprite is gone, the asset is not a GameObject, or the sprite's
        /// current atlas already holds the wanted name.
        /// </summary>
        private static void OnAtlasLoadOver(string path, UnityEngine.Object obj, object parameter, bool isPoolRes)
        {
            if (obj == null)
            {
                return;
            }
            ResourcesInfo info = (ResourcesInfo)parameter;
            if (info.sprite == null)
            {
                return;
            }
            GameObject source = obj as GameObject;
            if (source == null)
            {
                return;
            }
            if ((info.sprite.atlas != null) && (info.sprite.atlas.GetSprite(info.iconName) != null))
            {
                return;
            }
            // hasSet on the sprite's UISpriteObject is set before the loaded atlas is checked.
            UISpriteObject component = info.sprite.GetComponent<UISpriteObject>();
            if (component != null)
            {
                component.hasSet = true;
            }
            UIAtlas atlas = source.GetComponent<UIAtlas>();
            UIAtlasObject obj3 = source.GetComponent<UIAtlasObject>();
            // Awake on the loaded UIAtlasObject is called here, before the atlas is read.
            if (obj3 != null)
            {
                obj3.Awake();
            }
            if (atlas != null)
            {
                if (atlas.GetSprites(info.iconName) != null)
                {
                    // The sprite is disabled while its atlas and name change and enabled again
                    // after.
                    info.sprite.enabled = false;
                    info.sprite.atlas = atlas;
                    info.sprite.spriteName = info.iconName;
                    info.sprite.enabled = true;
                    if (info.setOriginal)
                    {
                        info.sprite.MakePixelPerfect();
                    }
                }
                else
                {
                    // The loaded atlas lacks the wanted sprite, so the sprite is hidden.
                    info.sprite.enabled = false;
                }
            }
            else
            {
                info.sprite.enabled = false;
            }
        }

        /// <summary>
        /// Returns false only when the sprite already uses an atlas of the wanted name under a
        /// different sprite name; it then switches the name, or hides the sprite if the atlas lacks
        /// it. If the name is already current, the sprite is re-enabled and true is returned, so a
        /// load still starts. Example: atlas "Items" showing "sword" and asked for "shield" returns
        /// false.
        /// </summary>
        private static bool CheckNeedLoadAtals(UISprite icon, string atlas, string name, bool setOriginal)
        {
            if (((icon != null) && (icon.atlas != null)) && (icon.atlas.name == atlas))
            {
                if (icon.spriteName == name)
                {
                    if (!icon.enabled)
                    {
                        icon.enabled = true;
                    }
                    return true;
                }
                if (icon.atlas.GetSprites(name) != null)
                {
                    icon.spriteName = name;
                    icon.enabled = true;
                    if (setOriginal)
                    {
                        // With setOriginal, the widget takes the width and height of the atlas
                        // entry.
                        icon.width = icon.atlas.GetSprites(name).width;
                        icon.height = icon.atlas.GetSprites(name).height;
                    }
                }
                else
                {
                    icon.enabled = false;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string when the id is not in the table.
        /// </summary>
        public static string GetIconPathByIconId(int iconId)
        {
            Table_Icon iconInfoById = TableManager.GetIconInfoById(iconId);
            if (iconInfoById != null)
            {
                return iconInfoById.url;
            }
            return string.Empty;
        }

        /// <summary>
        /// description: 根据物品模型ID查找icon的图片路径
        /// </summary>
        public static string GetIconFile(int modelID)
        {
            // Two lookups, first the item's icon_id and then that icon's url; a miss at either
            // step gives an empty string.
            Table_ItemContent content = TableManager.GetItemContent(modelID);
            if (content != null)
            {
                Table_Icon iconInfoById = TableManager.GetIconInfoById(content.icon_id);
                if (iconInfoById != null)
                {
                    return iconInfoById.url;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// skillID -1 hides the sprite through SetSprite's empty-path branch; an unknown skill
        /// leaves it unchanged.
        /// </summary>
        public static void SetSkillIcon(ResourcesReferenceTypeEnum type, UISprite icon, int skillID)
        {
            if (icon != null)
            {
                if (skillID == -1)
                {
                    SetSprite(type, icon, null, 0, false);
                }
                else
                {
                    Table_SkillContent skillContent = TableManager.GetSkillContent(skillID);
                    if (skillContent != null)
                    {
                        SetIcon(type, icon, skillContent.iconID, false);
                    }
                }
            }
        }

        /// <summary>
        /// itemMetaID -1 hides the sprite; an unknown item leaves it unchanged.
        /// </summary>
        public static void SetItemIcon(ResourcesReferenceTypeEnum type, UISprite icon, int itemMetaID)
        {
            if (icon != null)
            {
                if (itemMetaID == -1)
                {
                    SetSprite(type, icon, null, 0, false);
                }
                else
                {
                    Table_ItemContent content = TableManager.GetItemContent(itemMetaID);
                    if (content != null)
                    {
                        SetIcon(type, icon, content.icon_id, false);
                    }
                }
            }
        }

        /// <summary>
        /// grade indexes GSLevelID directly, so a value outside 0 to 9 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static void SetQuality(ResourcesReferenceTypeEnum type, UISprite quality, int grade)
        {
            SetIcon(type, quality, GSLevelID[grade], false);
        }

        /// <summary>
        /// An unknown model id leaves the sprite unchanged.
        /// </summary>
        public static void SetItemQuality(ResourcesReferenceTypeEnum type, UISprite quality, int modelId)
        {
            Table_ItemContent itemContent = TableManager.GetItemContent(modelId);
            if (itemContent != null)
            {
                SetQuality(type, quality, itemContent.grade);
            }
        }

        /// <summary>
        /// operation indexes roleID directly, so only 0 to 3 are accepted.
        /// </summary>
        public static void SetRoleIcon(ResourcesReferenceTypeEnum type, UISprite sprite, int operation)
        {
            SetIcon(type, sprite, roleID[operation], false);
        }

        /// <summary>
        /// A new path starts at count 1 through the ResourceCount constructor and each repeat adds
        /// one; three loads of one path under one type give count 3.
        /// </summary>
        private static void AddResourceReferenceCount(ResourcesReferenceTypeEnum type, string url)
        {
            if (resourceCountDic.ContainsKey(type))
            {
                if (resourceCountDic[type].ContainsKey(url))
                {
                    resourceCountDic[type][url].count++;
                }
                else
                {
                    ResourceCount count = new ResourceCount(url);
                    resourceCountDic[type].Add(url, count);
                }
            }
            else
            {
                ResourceCount count2 = new ResourceCount(url);
                Dictionary<string, ResourceCount> dictionary = new Dictionary<string, ResourceCount>();
                dictionary.Add(url, count2);
                resourceCountDic.Add(type, dictionary);
            }
        }

        /// <summary>
        /// The hex cases are decimal 46, 20, 21, 22, 23, 232 and 47; any id without a case keeps
        /// icon 0 and passes it to SetIcon.
        /// </summary>
        public static void SetPropertyIconBy(ResourcesReferenceTypeEnum type, int propertyId, UISprite iconSprite)
        {
            int icon = 0;
            switch (propertyId)
            {
                case 1:
                    icon = AttributeTypeIconIds.ATTACK;
                    break;

                case 2:
                    icon = AttributeTypeIconIds.DEFENSE;
                    break;

                case 3:
                    icon = AttributeTypeIconIds.HIT_SPECIALIZE;
                    break;

                case 4:
                    icon = AttributeTypeIconIds.DODGE_SPECIALIZE;
                    break;

                case 5:
                    icon = AttributeTypeIconIds.CRIT_SPECIALIZE;
                    break;

                case 6:
                    icon = AttributeTypeIconIds.CRIT_DAMAGE;
                    break;

                case 7:
                    icon = AttributeTypeIconIds.CRIT_RES;
                    break;

                case 9:
                    icon = AttributeTypeIconIds.LIFE_MAX;
                    break;

                case 10:
                    icon = AttributeTypeIconIds.MAGIC_MAX;
                    break;

                case 0x2e:
                    icon = AttributeTypeIconIds.DOUQI;
                    break;

                case 0x14:
                    icon = AttributeTypeIconIds.POWER;
                    break;

                case 0x15:
                    icon = AttributeTypeIconIds.STAMINA;
                    break;

                case 0x16:
                    icon = AttributeTypeIconIds.AGILITY;
                    break;

                case 0x17:
                    icon = AttributeTypeIconIds.WIT;
                    break;

                case 0xe8:
                    icon = AttributeTypeIconIds.EXP_ADD;
                    break;

                case 0x2f:
                    icon = AttributeTypeIconIds.DOUQI_ADD;
                    break;

                default:
                    break;
            }
            SetIcon(type, iconSprite, icon, false);
        }

        /// <summary>
        /// Sets only the sprite name, on whatever atlas iconSprite already has; the name is a fixed
        /// prefix plus the text EquipWindowManager returns for the inset type.
        /// </summary>
        public static void SetInsetTypeIconBy(InsetType insetType, UISprite iconSprite)
        {
            string insetTypeTextBy = EquipWindowManager.GetInstance().GetInsetTypeTextBy((int)insetType, true);
            iconSprite.spriteName = string.Format("装备-魔核界面-魔核属性-{0}", insetTypeTextBy);
        }

        /// <summary>
        /// Issues one UnLoadAssetBundle per counted load for each path of the type and then removes
        /// the type, so later loads start counting from one; a path with count 3 gets three unload
        /// calls.
        /// </summary>
        public static void UnLoadResources(ResourcesReferenceTypeEnum type)
        {
            if (resourceCountDic.ContainsKey(type))
            {
                Dictionary<string, ResourceCount> dictionary = resourceCountDic[type];
                if (dictionary != null)
                {
                    // Values are copied into a list before the unload loop runs.
                    List<ResourceCount> list = new List<ResourceCount>(dictionary.Values);
                    for (int i = 0; i < list.Count; i++)
                    {
                        for (int j = 0; j < list[i].count; j++)
                        {
                            ResourceLoad.UnLoadAssetBundle(list[i].url, OnAtlasLoadOver, false);
                        }
                    }
                    list.Clear();
                    list = null;
                }
                resourceCountDic.Remove(type);
            }
        }
    }
}

namespace MelroLix.ARpg.Game
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Carries the target sprite, the wanted sprite name and the sizing flag from SetSprite to
    /// OnAtlasLoadOver.
    /// </summary>
    public class ResourcesInfo
    {
        public UISprite sprite;
        public string iconName;
        public bool setOriginal;
    }

    /// <summary>
    /// Created on the first load of a path, so count starts at 1.
    /// </summary>
    public class ResourceCount
    {
        public string url;
        public int count;

        public ResourceCount(string url)
        {
            this.url = url;
            this.count = 1;
        }
    }
}

/// <summary>
/// Icon table ids per attribute, read by SetPropertyIconBy; JINGBI_DIAOLV and EQUIP_COPY have no
/// case there, and the fields are static but not readonly.
/// </summary>
public class AttributeTypeIconIds
{
    //攻击力 = attack
    public static int ATTACK = 10003;

    //防御力 = deffense
    public static int DEFENSE = 10004;

    //精确值 = hitSpecialize
    public static int HIT_SPECIALIZE = 10009;

    //闪避值 = dodgeSpecialize
    public static int DODGE_SPECIALIZE = 10010;

    //暴击值 = critSpecialize
    public static int CRIT_SPECIALIZE = 10011;

    //暴击防御值 = critRes
    public static int CRIT_RES = 10012;

    //暴击伤害值 = critDamage
    //    name:伤害加深
    public static int CRIT_DAMAGE = 10013;

    //生命 = life
    public static int LIFE_MAX = 10001;

    //魔法 = magic
    public static int MAGIC_MAX = 10002;

    //斗气 = doquek
    public static int DOUQI = 100015;

    //力量 = power
    public static int POWER = 10005;

    //耐力 = stamina
    public static int STAMINA = 10007;

    //敏捷 = agility
    public static int AGILITY = 10006;

    //智力 = wit
    public static int WIT = 10008;

    //基础精币打率(10％) = JingbiDiaolv;基准掉宝率
    public static int JINGBI_DIAOLV = 10016;

    //斗气加成 = DouqiAdd
    public static int DOUQI_ADD = 10017;

    //经验加成 = ExpAdd
    public static int EXP_ADD = 10018;

    //双倍装备物品拾取率
    public static int EQUIP_COPY = 10019;
}
