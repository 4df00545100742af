/*
 * Defines plain data classes for monster, mount, resource and sound configuration. It also defines
 * a lazily created ResourcesManager singleton that caches monster configs, local resources, tip
 * messages, localized strings, product info and grade consumption by id. Its Add methods overwrite
 * on a duplicate key, except AddResInfo, which appends, and AddTipMsg, which merges. Its Get
 * methods return null or a default when a key is absent. Skill-slot opening data is parsed from
 * the game parameter skillPositionOpenLevel on first use and kept in a cache shared by both
 * skill-slot lookups.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace MelroLix.ARpg.GameInfo
{
    //怪物模型配置信息
    public class MonsterContent
    {
        public int equip;                   //装备类型
        public int head;                    //头部miff 
        public int body;                    //身体miff 
        public int bodysize;                //身体大小 
        public int id;                      //怪物id
        public int firstCamp;               //阵营
        public int quality;                 //品质
        public string speek_content;        //说话聊天内容
        public string name;                 //怪物名 
        public string chenghao;             //称号
        public float douttimeofdeath;       //死亡后朝地面溶解的时间
        public float weight;                //物理阻挡组织人物的“体积”（*键盘模式下,数字越大，物理碰撞效果也就越强）
        public float bAttackActionRate;          //默认的攻击动作概率
    }

    //坐骑模型配置信息
    public class MountContent
    {
        public int tempId;                  //模版ID
        public int modelId;                 //模型ID
        public int iconId;                  //头像
        public string name;                 //名称
        public int ishuanhua;               //是否可以幻化
        public int modelSize;               //坐骑大小
        public int increaseMP;              //增加法力
        public int increaseHP;              //增加生命
        public int increaseAttack;          //增加攻击
        public int increaseDefence;         //增加防御
        public int increaseMoveSpeed;       //增加移动速度
        public int cultureAttack;           //攻击培养
        public int cultureDefence;          //防御培养
        public int cultureHP;               //生命培养
        public int cultureMP;               //法力培养
        public int cultureUseItemId;        //培养消耗道具ID
        public int cultureUseItemSize;      //培养消耗道具数
        public int attackCultureSize;       //攻击培养上限
        public int defenceCultureSize;      //防御培养上限
        public int hpCultureSize;           //生命培养上限
        public int mpCultureSize;           //法力培养上限
        public int advancedUseItemId;      //进阶消耗道具ID
        public int advancedUseItemSize;     //进阶消耗道具数
        public int blessingValue;           //进阶所需祝福值
        public int advSuccessTempId;        //进阶成功后的坐骑ID
    }

    //坐骑实例信息
    public class MountInfo
    {
        public int mountId;
        public int modelId;
        public int blessVelue;
        public int attackCultureNum;
        public int defenceCultureNum;
        public int hpCultureNum;
        public int mpCultureNum;
        /// <summary>
        /// Starts as an empty list, so a new MountInfo never has a null attribute list.
        /// </summary>
        public List<MountAttr> attrList = new List<MountAttr>();
    };

    //坐骑属性
    public class MountAttr
    {
        public int attrKey;
        public int value;
    }

    //本地资源数据配置文件
    public class ResInfo
    {
        public int id;
        public string name;
        public float version;
        public string url;
        public string local;
    }

    //声音数据配置文件
    public class SoundInfo
    {
        public int id;
        public string filename;
        public int istalk; //是否是说话
    }
    //消息与声音对照表（预留表，多声音规则）
    public class MessageSoundInfo
    {
        public int messageid;
        public int soundid;
    }

    //资源管理
    public class ResourcesManager 
    {
        //资源相关
        private Dictionary<int, MonsterContent> MonsterContentList = new Dictionary<int, MonsterContent>();
        protected List<ResInfo> m_ltLocalResourcesList = new List<ResInfo>();//本地资源
        /// <summary>
        /// Tip messages by id. They are filled through AddTipMsg, which merges into an existing
        /// entry instead of replacing it.
        /// </summary>
        public Dictionary<int, TipMsgContent> TipMsgContentList = new Dictionary<int, TipMsgContent>();
        /// <summary>
        /// Cache that maps the first number of each skillPositionOpenLevel pair to the second. It
        /// is filled on first use by either skill-slot lookup and shared between them.
        /// </summary>
        public Dictionary<int, int> skillOpenLimit = new Dictionary<int, int>();

        /// <summary>
        /// Product info by goods id; read by GetProductInfoByProductId and GetGoodsDiamodCount.
        /// </summary>
        public Dictionary<int, ProductInfo> productInfoDic = new Dictionary<int, ProductInfo>();
        public Dictionary<int, GradeConsumeInfo> consumeInfoDic = new Dictionary<int, GradeConsumeInfo>();         // 熔锻消耗动态信息 

        /// <summary>
        /// Localized strings by id. A missing id reads back as null from GetI18Lang, which I18NLang
        /// turns into "???".
        /// </summary>
        private Dictionary<int, string> I18LangList = new Dictionary<int, string>();
 
        public ResourcesManager()
        {
            
        } 

       //////////////////////////////////////////////////////////////////////////
       //
       // 掌控者
       //
        private static ResourcesManager g_ins = null;
        /// <summary>
        /// Creates the single instance on the first call; every later call returns the same object,
        /// so all callers share the same caches.
        /// </summary>
        public static ResourcesManager GetInst()
        {
            if (g_ins == null)
            {
                g_ins = new ResourcesManager();
            }
            return g_ins;
        }

        /// <summary>
        /// 增加资源对象
        /// </summary>
        /// <param name="iInfo">对象</param>
        public void AddResInfo(ResInfo iInfo)
        {
            // No duplicate check: several entries may share an id, and GetResInfo and DelResInfo
            // act only on the first.
            m_ltLocalResourcesList.Add(iInfo);
        }


        /// <summary>
        /// 查找资料
        /// </summary>
        /// <param name="nID">ID</param>
        /// <returns>资源信息</returns>
        public ResInfo GetResInfo(int nID)
        {
            // Linear search in insertion order; returns null when no entry has the id.
            for (int i = 0; i < m_ltLocalResourcesList.Count; i++)
            {
                ResInfo iPSZInfo = (ResInfo)m_ltLocalResourcesList[i];
                if (iPSZInfo.id == nID)
                {
                    return iPSZInfo;
                }
            }
            return null;
        }
 
        /// <summary>
        /// 删除资源 
        /// </summary>
        /// <param name="nID">资料ID</param>
        /// <returns>被删除的资源</returns>
        public ResInfo DelResInfo(int nID)
        {
            for (int i = 0; i < m_ltLocalResourcesList.Count; i++)
            {
                ResInfo iPSZInfo = (ResInfo)m_ltLocalResourcesList[i];
                if (iPSZInfo.id == nID)
                {
                    // Removes only the first match and returns it; returns null when the id is
                    // absent.
                    m_ltLocalResourcesList.Remove(iPSZInfo);
                    return iPSZInfo;
                }
            }
            return null;
        }
         
        public List<ResInfo> LocalResourcesIter
        {
            // Returns the live list, so callers that change it change this manager's data.
            get { return m_ltLocalResourcesList; }
        }

        /// <summary>
        /// 缓存资源
        /// </summary>
        /// <param name="modelId">怪物模型ID</param>
        public void AddMonsterConfig(int modelId, MonsterContent monsterContent)
        {
            // Insert or overwrite: a later config for the same model id replaces the earlier one.
            if (MonsterContentList.ContainsKey(modelId))
            {
                MonsterContentList[modelId] = monsterContent;
            }
            else
            {
                MonsterContentList.Add(modelId, monsterContent);
            }
        }

        /// <summary>
        /// 删除缓存资源
        /// </summary>
        /// <param name="modelId">怪物模型ID</param>
        public MonsterContent DelMonsterConfig(int modelId)
        {
            MonsterContent monsterConfig = null;
            // Returns the removed config, or null if none was cached for the id.
            if (MonsterContentList.TryGetValue(modelId, out monsterConfig))
            {
                MonsterContentList.Remove(modelId);
                return monsterConfig;
            }
            return null;
        }
        public int GetOpenSkillLevelByCount(int count)
        {
            //格子开启需求
            if (skillOpenLimit.Count <= 0)
            {
                // Parsed only while the cache is empty. The parameter is a comma-separated list of
                // colon pairs; a value such as "1:10,2:20" gives the cache {1:10, 2:20}. A pair
                // without a colon, or with a non-numeric part, makes the indexing or int.Parse
                // throw. A null parameter leaves the cache empty, so parsing is tried again on the
                // next call.
                string openSkillPosLevel = MelroLix.ARpg.GameInfo.Table.TableManager.GetGameParamsByKey("skillPositionOpenLevel");
                if (openSkillPosLevel != null)
                {
                    string[] skillLevel = openSkillPosLevel.Split(',');
                    foreach (string temp in skillLevel)
                    {
                        int tempId = int.Parse(temp.Split(':')[0].ToString());
                        int tempLevel = int.Parse(temp.Split(':')[1].ToString());
                        // A repeated key keeps the value from its last pair.
                        if (skillOpenLimit.ContainsKey(tempId))
                        {

                            skillOpenLimit[tempId] = tempLevel;
                        }
                        else
                        {
                            skillOpenLimit.Add(tempId, tempLevel);
                        }
                    }
                }
            }
            // Returns the key whose value equals count, or 0 when none does. With {1:10, 2:20}, a
            // count of 20 gives 2 and a count of 15 gives 0.
            List<int> keyList = new List<int>(skillOpenLimit.Keys);
            for (int i = 0; i < keyList.Count; i++)
            {
                int key = keyList[i];
                int value = skillOpenLimit[key];
                if (count == value)
                {
                    return key;
                }
            }
            return 0;
        }

        public int GetSkillOpenLimitByLevel(int level)
        {
            //格子开启需求
            if (skillOpenLimit.Count <= 0)
            {
                // Same parse as GetOpenSkillLevelByCount, filling the shared cache if it is still
                // empty.
                string openSkillPosLevel = MelroLix.ARpg.GameInfo.Table.TableManager.GetGameParamsByKey("skillPositionOpenLevel");
                if (openSkillPosLevel != null)
                {
                    string[] skillLevel = openSkillPosLevel.Split(',');
                    foreach (string temp in skillLevel)
                    {
                        int tempId = int.Parse(temp.Split(':')[0].ToString());
                        int tempLevel = int.Parse(temp.Split(':')[1].ToString());
                        if (skillOpenLimit.ContainsKey(tempId))
                        {

                            skillOpenLimit[tempId] = tempLevel;
                        }
                        else
                        {
                            skillOpenLimit.Add(tempId, tempLevel);
                        }
                    }
                }
            }

            // Walks the keys in the dictionary's enumeration order. preCount records the value of
            // the latest key that level has reached, and the first key above level after such a
            // key returns its own value. With {1:10, 2:20}, level 1 returns 20; level 2 reaches
            // every key and returns 0; level 0 reaches none and returns 0.
            int preCount=0;
            List<int> keyList = new List<int>(skillOpenLimit.Keys);
            for (int i = 0; i < keyList.Count; i++)
            {
                int key = keyList[i];
                int value = skillOpenLimit[key];
                if (level >= key)
                {
                    preCount = value;
                }
                else
                {
                    if (preCount > 0)
                    {
                        return value;
                    }
                }
            }
            return 0;
        }

        public int GetGoodsDiamodCount(int goodsStrengthGrade)
        {
            Table_StrengthConsumeContent table = Table.TableManager.GetIntensifyConsumeInfo(goodsStrengthGrade);
            if (table != null)
            {
                // The grade's material count times the price of product 700015. That product must
                // already be added through AddProductInfoToDic, because a missing entry comes back
                // as null. With 3 materials at price 50, the result is 150.
                int count = table.needMaterialNum * GetInst().GetProductInfoByProductId(700015).productPrice;
                return count;
            }
            // Returns 0 when the grade has no consumption entry in the table.
            return 0;
        }

        /// <summary>
        /// 多国语言加载缓存
        /// </summary>
        public void AddI18Lang(int id, string str)
        {
            // Insert or overwrite by id, so a later load of the same id replaces the text.
            if (I18LangList.ContainsKey(id))
            {
                I18LangList[id] = str;
            }
            else
            {
                I18LangList.Add(id, str);
            }
        }

        public string GetI18Lang(int id)
        {
            string str = null;
            // Returns null when the id was never added.
            if (I18LangList.TryGetValue(id, out str))
            {
                return str;
            }
            return null;
        }

        public static string getCDGroupName(int groupId)
        {
            // A positive id gives "CD组" followed by the number, so 3 gives "CD组3"; zero or a
            // negative id gives an empty string.
            if (groupId > 0)
            {
                return "CD组" + groupId;
            }
            return string.Empty;
        }

        public string GetPropertyName(int propertyId)
        {
            // Maps attribute ids to display text through StringUtil.GetText. Ids 1, 9 and 40 carry
            // the same meaning as the attribute keys PlayerGameInfoLogic handles: attack, max HP
            // and current HP.
            switch (propertyId)
            {
                case 0:
                    return StringUtil.GetText("浮动攻击");
                case 1:
                    return StringUtil.GetText("攻击");
                case 2:
                    return StringUtil.GetText("防御");
                case 3:
                    return StringUtil.GetText("命中专精");
                case 4:
                    return StringUtil.GetText("闪避专精");
                case 5:
                    return StringUtil.GetText("暴击专精");
                case 6:
                    return StringUtil.GetText("暴击伤害");
                case 7:
                    return StringUtil.GetText("暴击抗性");
                case 8:
                    return StringUtil.GetText("暴击减伤");
                case 9:
                    return StringUtil.GetText("生命上限");
                case 10:
                    return StringUtil.GetText("法力上限");
                case 11:
                    return StringUtil.GetText("怒气上限");
                case 12:
                    return StringUtil.GetText("攻击速度");
                case 13:
                    return StringUtil.GetText("移动速度");
                case 14:
                    return StringUtil.GetText("额外伤害");
                case 15:
                    return StringUtil.GetText("伤害减免");
                case 16:
                    return StringUtil.GetText("命中百分比");
                case 17:
                    return StringUtil.GetText("闪避百分比");
                case 18:
                    return StringUtil.GetText("暴击百分比");
                case 19:
                    return StringUtil.GetText("免暴击百分比");
                case 20:
                    return StringUtil.GetText("力量");
                case 21:
                    return StringUtil.GetText("耐力");
                case 22:
                    return StringUtil.GetText("敏捷");
                case 23:
                    return StringUtil.GetText("智力");
                case 24:
                    return StringUtil.GetText("刃系");
                case 25:
                    return StringUtil.GetText("地系");
                case 26:
                    return StringUtil.GetText("水系");
                case 27:
                    return StringUtil.GetText("火系");
                case 28:
                    return StringUtil.GetText("风系");
                case 29:
                    return StringUtil.GetText("刃系抗性");
                case 30:
                    return StringUtil.GetText("地系抗性");
                case 31:
                    return StringUtil.GetText("水系抗性");
                case 32:
                    return StringUtil.GetText("火系抗性");
                case 33:
                    return StringUtil.GetText("风系抗性");
                case 34:
                    return StringUtil.GetText("潜能点");
                case 35:
                    return StringUtil.GetText("等级");
                case 36:
                    return StringUtil.GetText("经验");
                case 37:
                    return StringUtil.GetText("当前灵力");
                case 38:
                    return StringUtil.GetText("当前活力");
                case 39:
                    return StringUtil.GetText("战场声望");
                case 40:
                    return StringUtil.GetText("当前生命");
                case 41:
                    return StringUtil.GetText("当前法力");
                case 42:
                    return StringUtil.GetText("当前怒气");
                case 45:
                    return StringUtil.GetText("斗气");
                case 46:
                    return StringUtil.GetText("斗气上限");
                case 47:
                    return StringUtil.GetText("斗气获取速度");
                case 48:
                    return StringUtil.GetText("异火附伤");
                case 49:
                    return StringUtil.GetText("异火减伤");
                case 50:
                    return StringUtil.GetText("对怪伤害增益百分比");
                case 51:
                    return StringUtil.GetText("对怪物伤害增加固定值");
                case 52:
                    return StringUtil.GetText("对角色伤害增益百分比");
                case 53:
                    return StringUtil.GetText("对角色伤害增加固定值");
                case 63:
                    return StringUtil.GetText("杀戮专精");
                case 64:
                    return StringUtil.GetText("杀戮抗性");
                case 68:
                    return StringUtil.GetText("忽视防御");
                case 66:
                    return StringUtil.GetText("战斗抗性");
                case 65:
                    return StringUtil.GetText("战斗专精");
                case 70:
                    return StringUtil.GetText("治疗效果");
                case 100:
                    return StringUtil.GetText("活力上限");
                case 101:
                    return StringUtil.GetText("升至下一级所需经验值");
                case 102:
                    return StringUtil.GetText("当前人气");
                case 103:
                    return StringUtil.GetText("当前声望");
                case 200:
                    return StringUtil.GetText("灵魂兽悟性");
                case 220:
                    return StringUtil.GetText("灵魂兽斗力");
                case 221:
                    return StringUtil.GetText("灵魂兽防护");
                case 222:
                    return StringUtil.GetText("灵魂兽体力");
                case 223:
                    return StringUtil.GetText("灵魂兽灵力");
                case 224:
                    return StringUtil.GetText("灵魂兽斗力资质");
                case 225:
                    return StringUtil.GetText("灵魂兽防护资质");
                case 226:
                    return StringUtil.GetText("灵魂兽体力资质");
                case 227:
                    return StringUtil.GetText("灵魂兽灵力资质");
                case 228:
                    return StringUtil.GetText("灵魂兽当前心情");
                case 229:
                    return StringUtil.GetText("灵魂兽饱食度");
                case 232:
                    return StringUtil.GetText("经验加成百分比");
                // Any id without a case, such as 43 or 44, gives an empty string.
                default:
                    return string.Empty;
            }
        }

        public void AddProductInfoToDic(int goodsId, ProductInfo info)
        {
            // Insert or overwrite by goods id.
            if (!productInfoDic.ContainsKey(goodsId))
            {
                productInfoDic.Add(goodsId, info);
            }
            else
            {
                productInfoDic[goodsId] = info;
            }
        }

        public void AddGradeConsumeInfoToDic(int grade, GradeConsumeInfo info)
        {
            // Insert or overwrite by grade.
            if (consumeInfoDic.ContainsKey(grade))
            {
                consumeInfoDic[grade] = info;
            }
            else
            {
                consumeInfoDic.Add(grade, info);
            }

        }

        /// <summary>
        /// 根据道具ID获取动态商品信息
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public ProductInfo GetProductInfoByProductId(int goodsId)
        {
            ProductInfo info = null;
            // TryGetValue leaves info null when the id is absent, so callers get null rather than
            // an exception.
            productInfoDic.TryGetValue(goodsId, out info);
            return info;
        }

        public void AddTipMsg(TipMsgContent tmc)
        {
            // A null entry is ignored.
            if (tmc == null)
            {
                return;
            }
            // An existing entry is merged in place. Each of the two text fields is overwritten
            // only when the new text is non-empty, so a partial update keeps the earlier text.
            if (TipMsgContentList.ContainsKey(tmc.id))
            {
                if (!string.IsNullOrEmpty(tmc.valueI18N))
                {
                    TipMsgContentList[tmc.id].valueI18N = tmc.valueI18N;
                }

                if (!string.IsNullOrEmpty(tmc.value))
                {
                    TipMsgContentList[tmc.id].value = tmc.value;
                }

            }
            else
            {
                // A new id stores the passed object itself.
                TipMsgContentList.Add(tmc.id, tmc);
            }
        }
    }
}
