/// <summary>
/// Ranking request that carries the id of the ranking to fetch.
/// </summary>
public class RankingPostData : ServicePostData
{
    public int RankingId;

    public RankingPostData(int rankingId)
        : base(Services.Ranking)
    {
        this.RankingId = rankingId;
    }
}
