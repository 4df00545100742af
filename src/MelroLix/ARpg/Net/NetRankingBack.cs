/*
 * Decodes reply 26001 field by field into a RankingCommandBack, then attaches it to a factory-made
 * command and queues that command, so consumers get the reply only after every row has been read.
 */
using MelroLix.ARpg.Engine;
using MelroLix.ARpg.Game;
using MelroLix.ARpg.Lib;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// The ranking list reply to 26000. The ranking windows listen for it as a RankingBackCommand
    /// on the command manager.
    /// </summary>
    public class NetRankingBack : TNetBack
    {
        public override int[] RegistMsg()
        {
            return new int[]{
            //排行榜
            26001};
        }

        //排行榜: the RankingCommandBack fields in order, then a count and the rows
        public void Recevie26001()
        {
            RankingCommandBack back = new RankingCommandBack();
            back.cmd = 26001;
            // Fields are read back to back with fixed widths (byte, int, short), so changing one
            // width or swapping two reads shifts every later field.
            back.rankingType = this.ReadByte();
            back.fuBenId = this.ReadInt();
            back.myRank = this.ReadShort();
            back.searchPlayerRank = this.ReadShort();
            back.currentPageNum = this.ReadShort();
            back.totalPageCount = this.ReadShort();
            back.totalScore = this.ReadInt();
            back.dailyCurScore = this.ReadInt();
            back.dailyScore = this.ReadInt();
            // A count of zero or less skips the loop, leaving rankingContentList empty while the
            // header fields are still filled.
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                RankingContent content = new RankingContent();
                content.id = this.ReadInt();
                content.roleId = this.ReadInt();
                content.name = this.ReadString();
                content.value = this.ReadInt();
                content.designation = this.ReadInt();
                content.occupation = this.ReadByte();
                back.rankingContentList.Add(content);
            }
            // The cast throws InvalidCastException if the factory returns any other type for this
            // command type.
            RankingBackCommand command = (RankingBackCommand)TEngineFactory.CreateCommand(CommandType.eCmdType_Ranking_Back);
            command.back = back;
            CommandManager.GetIns().VQueueCommand(command);
        }
    }
}
