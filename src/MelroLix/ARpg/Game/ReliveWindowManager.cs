using UnityEngine;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The revive window shown when the player dies: who killed the player, the item and count a
    /// revival on the spot needs, the revive type and the time before an automatic revival.
    /// With near set, onClose closes the window without reviving; near is then cleared.
    /// </summary>
    public class ReliveWindowManager : BaseUIWindowManager
    {
        private static ReliveWindowManager instance;

        public string killerName;
        public int modelId;
        public int needNum;
        public sbyte reviveType;
        public int reviveTime;
        public bool near;

        public static ReliveWindowManager GetInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReliveWindowManager();
                    instance.VInit();
                }
                return instance;
            }
        }

        public override void VInit()
        {
            base.VInit();
            strWindowName = "UI/FuhuoWindow";
            CanShowFullScreen = true;
        }

        public void show(string killerName, int modelId, int needNum, sbyte reviveType, int reviveTime)
        {
            this.killerName = killerName;
            this.modelId = modelId;
            this.needNum = needNum;
            this.reviveType = reviveType;
            this.reviveTime = reviveTime;
            near = false;
            Open();
        }

        public void onClose()
        {
            Close();
            near = false;
        }
    }
}
