using UnityEngine;
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// The revive window shown when the player dies: who killed the player, the item and count a
    /// revival on the spot needs, the revive type and the time before an automatic revival.
    /// Its view (ReliveWindow) sends the revival chosen or, when the time runs out, the automatic
    /// one. With near set, onClose closes the window without reviving; near is then cleared.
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
        private ReliveWindow window;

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

        protected override void LoadResObjOk(string path, Object obj, object parameter, bool isPoolRes)
        {
            base.LoadResObjOk(path, obj, parameter, isPoolRes);
            if (null != m_aObj)
            {
                ReliveWindowData data = UIObject.AddAndCreateConnection<ReliveWindowData>(m_aObj);
                tm = data;
                window = new ReliveWindow();
                window.Init(data);
                AddWindowToList(window);
            }
            OnOpenCallBack();
        }

        public override void Close()
        {
            RemoveWindowFromList(window);
            base.Close();
            window = null;
        }

        /// <summary>
        /// Queues the revive command (DeathReliveNetLogic sends it as 11011): type 2 on the spot,
        /// 1 in town; auto 1 automatic, 0 chosen. Then closes the window.
        /// </summary>
        public void Relive(byte type, byte auto)
        {
            OnSpriteRelive relive = (OnSpriteRelive)TEngineFactory.CreateCommand(CommandType.eCmdType_Relive);
            relive.type = type;
            relive.auto = auto;
            CommandManager.GetIns().VQueueCommand(relive);
            Close();
        }

        public void onClose()
        {
            Close();
            near = false;
        }
    }
}
