/*
 * Keeps the scene quality level in a static field, reached through a lazily created singleton, and
 * pushes it into Unity settings and game objects. SetCurrQualityLevel stores the new level and
 * switches fog on for level 3 and above. When asked to refresh, it sets Unity's quality preset to
 * the same index and then has RefreshQuality run the fog, actor, light and voice steps in that
 * order. Changing the allowed maximum re-applies the current level so the new cap takes effect at
 * once. SetEffectQuality is static and reads the same level to show or hide the children of an
 * effect.
 */
using UnityEngine;
using MelroLix.ARpg.Game;

namespace MelroLix.ARpg.Game
{
    public class TQualitySetting
    {
        private static TQualitySetting instance;

        /// <summary>
        /// Per-instance cap, 4 by default. SetCurrQualityLevel clamps to it only when the current
        /// level has already reached it.
        /// </summary>
        private int m_iMaxQualityLevel = 4;        

        public static TQualitySetting GetInst()
        {
            if (instance == null)
            {
                instance = new TQualitySetting();
            }
            return instance;
        }

        //场景质量
        private static int m_iCurrQualityLevel = 4;

        public static int CurrQualityLevel
        {
            get
            {
                return m_iCurrQualityLevel;
            }
        }

        //调整场景质量
        public void SetCurrQualityLevel(int index, bool immediatelyRefresh = true)
        {
            // Skips everything, including any refresh, when the level is unchanged and below the
            // cap. At or above the cap the same index still runs through and refreshes.
            if (m_iCurrQualityLevel == index && m_iCurrQualityLevel < m_iMaxQualityLevel)
            {
                return;
            }

            // Example: with the current level 4, the cap lowered to 2 and index 4, the index
            // becomes 2 and is stored. Below the cap the index is stored as given.
            if (m_iCurrQualityLevel >= m_iMaxQualityLevel)
            {
                if (index > m_iMaxQualityLevel)
                {
                    index = m_iMaxQualityLevel;
                }
                m_iCurrQualityLevel = index;
            }
            else
            {
                m_iCurrQualityLevel = index;
            }

            // Uses the stored index, so fog is on for levels 3 and 4 and off for 0 to 2.
            RenderSettings.fog = (index >= 3 ? true : false);      
     
            if (immediatelyRefresh)					//如果直接刷新
            {      
                // Unity's preset is picked by the same index as the game level. RefreshQuality
                // then reads the static level already updated above.
                QualitySettings.SetQualityLevel(index);
                RefreshQuality();                       //刷新相应质量设置           
            }           
        }

        private void RefreshFog()
        {
            RenderSettings.fog = (CurrQualityLevel >= 3 ? true : false);
        }

        /// <summary>
        /// 质量名称
        /// </summary>
        /// <returns></returns>
        public string GetCurrQualityName()
        {
            // Returns Unity's current preset index as text, such as "2", not the preset's display
            // name.
            return QualitySettings.GetQualityLevel().ToString();
        }

        //允许的最大质量值
        public int CurrMaxQualityLevel
        {
            get
            {
                return m_iMaxQualityLevel;
            }
            set
            {
                m_iMaxQualityLevel = value;
                // Re-applying the current level lets a lower cap take effect at once: with the
                // level at 4 and the cap set to 2, the level drops to 2 with a refresh. Raising
                // the cap while the level is below it returns early and changes nothing.
                SetCurrQualityLevel(CurrQualityLevel, true);
            }
        }

        //刷新画质
        public void RefreshQuality()  
        {
            RefreshFog();       //设置主城雾开关
            RefreshSprite();    //——精灵
            RefreshLightQuality();  //光照质量
            RefreshVoice();     //是否关闭配音
        }

        //刷新英雄场景对象质量
        private void RefreshSprite()
        {
            // Goes through every actor list in the manager's map. Pawns have their player skin
            // cleared first, then every actor, pawn or not, calls ChangeForm with its
            // MagicAvatarId and -1f.
            SimpleList<ActorList<Actor>> map = ActorsManager.Instance.ActorMap;
            for (int i = 0; i < map.Count; i++)
            {
                ActorList<Actor> actorTempSet = map[i] as ActorList<Actor>;

                for (int j = 0; j < actorTempSet.Count; j++)
                {
                    //是英雄
                    if (actorTempSet[j] is Pawn)
                    {
                        ((Pawn)actorTempSet[j]).ClearPlayerSkin(true);
                    }

                    actorTempSet[j].ChangeForm(actorTempSet[j].Data.MagicAvatarId,-1f);
                }
            }
        }

        //刷新光照质量
        private void RefreshLightQuality()
        {
            // Only level 0 acts here: shadows are turned off on every Light under the land battle
            // scene object and the lightmaps are cleared. Other levels leave lights and lightmaps
            // as they are.
            if (CurrQualityLevel == 0)
            {
                if (LandBattleSceneLogic.GetInst() != null && LandBattleSceneLogic.GetInst().SceneObj != null)
                {
                    Transform sceneTrans = LandBattleSceneLogic.GetInst().SceneObj.transform;
                    if (sceneTrans != null)
                    {
                        Light[] lights = sceneTrans.GetComponentsInChildren<Light>();
                        for (int i = 0; i < lights.Length; i++)
                        {
                            lights[i].shadows = LightShadows.None;
                        }
                        LightmapSettings.lightmaps = null;
                    }
                }
            }
        }

        //根据质量决定声音是否打开
        private void RefreshVoice()
        {
            // Only level 0 calls ChangeVoice(1); other levels leave the voice setting untouched.
            if (CurrQualityLevel == 0)
            {
                SetWindowManager.GetInstance().ChangeVoice(1);
            }
        }

        //根据质量调整特效状态
        public static void SetEffectQuality(Transform trans)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform childTrans = trans.GetChild(i);
                // Names under two characters are skipped, which also keeps the Substring(0, 2)
                // below within range.
                if (childTrans.name.Length < 2) continue;

                // Below level 2 every child is hidden, and those carrying a Delay component are
                // destroyed as well.
                if (CurrQualityLevel < 2)
                {
                    childTrans.gameObject.SetActive(false);
                    if (childTrans.GetComponent<Delay>())
                    {
                        UnityEngine.Object.Destroy(childTrans.gameObject);
                    }
                }
                else if (CurrQualityLevel == 2)
                {
                    // At level 2 only children whose names start with "1@" stay active, so
                    // "1@Glow" is shown and "Smoke" is hidden. Level 3 and above shows all
                    // children.
                    if (childTrans.name.Substring(0, 2) == "1@")
                    {
                        childTrans.gameObject.SetActive(true);
                    }
                    else
                    {
                        childTrans.gameObject.SetActive(false);
                    }
                }
                else
                {
                    childTrans.gameObject.SetActive(true);
                }
            }
        }
    }
}
