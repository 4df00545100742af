using UnityEngine;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Game
{
    /// <summary>
    /// A task dialogue with an NPC: the NPC's and the player's lines take turns, one per click.
    /// After the last line the dialogue is reported for the task and the window closes.
    /// </summary>
    public class NpcTalkWindow : UIWindow
    {
        private NPCTalkWindowData data;
        private TaskTalkInfo talk;
        private int taskId;
        private int lineIndex;

        public override void Init(Window dat)
        {
            data = (NPCTalkWindowData)dat;
            base.Init();
        }

        public override void AddListenerEvent()
        {
            base.AddListenerEvent();
            UIEventListener.Get(data.m_aClickBtn).onClick = OnClickNext;
        }

        public void OpenNpcTalkWin(TaskTalkInfo theTalk, int taskID)
        {
            talk = theTalk;
            taskId = taskID;
            lineIndex = 0;
            data.m_aPlayerLabel.text = PlayerGameInfo.GetInst().Data.Name;
            if (talk != null && TableManager.GetNpcContentList.ContainsKey(talk.talkNpc.NpcId))
            {
                data.m_aNPCLabel.text = TableManager.GetNpcContentList[talk.talkNpc.NpcId].name;
            }
            ShowLine();
        }

        /// <summary>
        /// Line i of the NPC and of the player show together; past the last one the talk ends.
        /// </summary>
        private void ShowLine()
        {
            if (talk == null || (lineIndex >= talk.thenpcDialog.Length && lineIndex >= talk.playerDialog.Length))
            {
                EndTalk();
                return;
            }
            data.m_aNpcTalkLabel.text = lineIndex < talk.thenpcDialog.Length ? talk.thenpcDialog[lineIndex] : string.Empty;
            data.m_aPlayTalkLabel.text = lineIndex < talk.playerDialog.Length ? talk.playerDialog[lineIndex] : string.Empty;
        }

        private void OnClickNext(GameObject go)
        {
            lineIndex++;
            ShowLine();
        }

        private void EndTalk()
        {
            if (talk != null)
            {
                NpcTalkWindowManager.GetInstance().NpcDialogueQuestResp(taskId, talk.talkNpc.NpcId);
            }
            NpcTalkWindowManager.GetInstance().Close();
        }

        public override void Clean()
        {
            base.Clean();
            data = null;
            talk = null;
        }
    }
}
