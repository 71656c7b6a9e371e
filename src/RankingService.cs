using System;
using System.Collections.Generic;
using Communications;
using LitJson;

[Serializable]
public class RankingService
{
    // The answer is a JSON array of RankingData, best first; "*" gives an empty ranking.
    public void GetRanking(int rankingId, Action<List<RankingData>> callback)
    {
        PrivateServer.Post(new RankingPostData(rankingId), (string text) =>
        {
            callback(text == null ? new List<RankingData>() : JsonMapper.ToObject<List<RankingData>>(text));
        });
    }
}
