/// <summary>
/// World boss damage ranking row: the family boss row without the reward columns.
/// </summary>
public class PlayerAttackRankingData : BossOverAttackRankingData
{
    public void SetData(int ranking, string playerName, string totalAttackResult, bool isPlayerSelf)
    {
        SetData(ranking, playerName, totalAttackResult, 0, 0f, isPlayerSelf);
    }
}
