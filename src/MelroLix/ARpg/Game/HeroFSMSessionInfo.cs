/*
 * Holds the hero's current navigation session and auto three-attack session, and lets navigation
 * be paused and resumed by parking a clone of it in the PlayerGameInfo singleton. FrozeNaviSession
 * must run before UnfrozeNaviSession for anything to be restored.
 */
namespace MelroLix.ARpg.Game
{
    using MelroLix.ARpg.GameInfo;
    using UnityEngine;

    public class HeroFSMSessionInfo
    {
        public NaviSession naviSession;
        private NaviSession backupNaviSession;

        public NaviSession newguide_autoGotoMainTask;
        public AutoThreeAttackSession m_a3aSession;

        public HeroFSMSessionInfo()
        {
        }

        public AutoThreeAttackSession a3aSession
        {
            get { return m_a3aSession; }
            set { m_a3aSession = value; }
        }
        
        public void FrozeNaviSession()
        {
            if (naviSession != null)
            {
                // The backup is a clone, so later changes to the live session do not reach it;
                // with no live session, an older backup is kept.
                PlayerGameInfo.GetInst().BackupNaviSession = naviSession.Clone();
            }
            naviSession = null;
        }

        public void UnfrozeNaviSession()
        {
            if (PlayerGameInfo.GetInst().BackupNaviSession != null)
            {
                naviSession = PlayerGameInfo.GetInst().BackupNaviSession.Clone();
            }
            // The backup is consumed, so a second unfreeze restores nothing and leaves the current
            // session as it is.
            PlayerGameInfo.GetInst().BackupNaviSession = null;
        }
    }
}
