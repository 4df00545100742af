using MelroLix.ARpg.Game;
using MelroLix.ARpg.GameInfo;
using MelroLix.ARpg.GameInfo.Table;

namespace MelroLix.ARpg.Net
{
    /// <summary>
    /// Field fight (历劫试炼) replies; the family info it uses (32011) is read by NetJiaZuBack. The
    /// ids are chosen next to UIFieldFightNetLogic's requests (ids chosen: 91008 answers 91007, the
    /// final ranking of the map asked for; 91010 answers 91009, the field fight's state that the
    /// map window asks for on a field fight line; 91002 answers 91001, the same state that the field
    /// fight window asks for). All fill FieldFightCalcWindowManager.fightInfo.
    /// </summary>
    public class NetFieldFightBack : TNetBack
    {
        // The fightState of a fight that is over (chosen): its final ranking opens.
        private const byte FightOver = 2;

        public override int[] RegistMsg()
        {
            return new int[]{
            //最终排名
            91008,
            //野外争夺信息
            91002,
            //野外争夺状态
            91010};
        }

        //最终排名: one map as ReadMapInfo reads it, shown by the open result window
        public void Recevie91008()
        {
            FieldFightMapInfo mapInfo = ReadMapInfo(FieldFightCalcWindowManager.GetInstance().fightInfo);
            Table_MapInfo map = TableManager.GetMapInfo(mapInfo.mapId);
            if (FieldFightCalcWindowManager.GetInstance().IsOpen && map != null)
            {
                FieldFightCalcWindowManager.GetInstance().InitFieldFightCalcUI(map.mapname, mapInfo.rankingList);
            }
        }

        //野外争夺状态: start, remaining and end time (ms), the state, the maps (count, each as
        //ReadMapInfo reads it); a fight that is over opens the result window
        public void Recevie91010()
        {
            FieldFightInfo info = ReadFightInfo();
            if (info.fightState == FightOver && !FieldFightCalcWindowManager.GetInstance().IsOpen)
            {
                FieldFightCalcWindowManager.GetInstance().Open();
            }
        }

        //野外争夺信息: as 91010 reads it, shown by the field fight window
        public void Recevie91002()
        {
            ReadFightInfo();
            FieldFightWindowManager.GetInstance().InitFieldFightUI();
        }

        private FieldFightInfo ReadFightInfo()
        {
            FieldFightInfo info = FieldFightCalcWindowManager.GetInstance().fightInfo;
            info.startTimeMs = this.ReadLong();
            info.reaminTime = this.ReadLong();
            info.endTimeMs = this.ReadLong();
            info.fightState = this.ReadByte();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                ReadMapInfo(info);
            }
            return info;
        }

        //map id, state, area state, the ranking (count, then per row: rank, family, family score,
        //its star member, the member's score, occupation, level)
        private FieldFightMapInfo ReadMapInfo(FieldFightInfo info)
        {
            FieldFightMapInfo mapInfo = new FieldFightMapInfo();
            mapInfo.mapId = this.ReadInt();
            mapInfo.state = this.ReadByte();
            mapInfo.areaState = this.ReadByte();
            int count = this.ReadInt();
            for (int i = 0; i < count; i++)
            {
                FieldFightRankingInfo ranking = new FieldFightRankingInfo();
                ranking.raningId = this.ReadByte();
                ranking.jiaZuName = this.ReadString();
                ranking.jiaZuScore = this.ReadInt();
                ranking.memberName = this.ReadString();
                ranking.memberScore = this.ReadInt();
                ranking.occupation = this.ReadByte();
                ranking.level = this.ReadInt();
                mapInfo.rankingList.Add(ranking);
            }
            info.mapInfoDir[mapInfo.mapId] = mapInfo;
            return mapInfo;
        }
    }
}
