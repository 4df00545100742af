/*
 * Holds one skill's runtime state and reads its static settings from the skill table on demand, by
 * id and level.
 */
using System;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.GameInfo
{
    /// <summary>
    /// 技能数据单元
    /// </summary>
    public class SkillGui_ID
    {
        public int id; //标识ID
        public Byte Type; //技能类型
        public int skillLevel;//技能等级
        public bool activated; //是否激活
        public Int64 cdtime; //距离可用剩余时长
        public int passiveSkillIdx;
        /// <summary>
        /// 技能UI位置
        /// </summary>
        public Byte UIPosition = 0;

        //公共CD分组Key值
        public int key
        {
            get
            {
                // Returns -1 when the id has no entry in the skill table.
                if (meta != null)
                    return meta.panelGroup;
                return -1;
            }
        }

        /// <summary>
        /// 技能释放距离
        /// </summary>
        public float skillDist
        {
            get
            {
                Table_SkillContent meta = Table.TableManager.GetSkillContent(id);
                if (meta != null)
                    return meta.GetSkillDis(skillLevel);
                // 1 is the fallback range when the id has no table entry.
                return 1f;
            }
        }

        /// <summary>
        /// 相应的技能配置文件
        /// </summary>
        public Table_SkillContent meta
        {
            get
            {
                // Looked up again on every read, so these properties reflect the table as it is at
                // that moment.
                return Table.TableManager.GetSkillContent(id);
            }
        }

        public float SkillCDTime
        {
            get
            {
                // Unlike key and skillDist, this property and GetCanNotMoveTime need a table entry
                // for id, since meta is otherwise null.
                return meta.GetCDTime(skillLevel);
            }
        }

        public int GetCanNotMoveTime
        {
            get
            {
                return meta.GetCanNotMoveTime(skillLevel);
            }
        }
    }
}
