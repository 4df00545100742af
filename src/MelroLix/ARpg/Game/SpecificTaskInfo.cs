/*
 * Plain data holder for an id, a task id, a map id, an X/Y position and a string flag.
 */
using UnityEngine;

namespace MelroLix.ARpg.Game
{
    public class SpecificTaskInfo
    {
        public int m_Id = 0;

        public int   m_iTaskId = 0;
        public int   m_iMapId = 0;
        public int   m_iPosX = 0;
        public int   m_iPosY = 0;

        public string flag = string.Empty;
    }
}
